namespace GalleVan.Data.Common;

/// <summary>Result of a service operation.</summary>
public class ServiceResult
{
    public bool Success { get; init; }
    public string? Error { get; init; }

    /// <summary>
    /// Ok sets no Error; Fail carries the message.
    /// </summary>
    public static ServiceResult Ok() => new() { Success = true };
    public static ServiceResult Fail(string error) => new() { Success = false, Error = error };
}

/// <summary>Result of a service operation that returns a value.</summary>
public class ServiceResult<T> : ServiceResult
{
    /// <summary>
    /// Value may be default when Success is false.
    /// </summary>
    public T? Value { get; init; }

    public static ServiceResult<T> Ok(T value) => new() { Success = true, Value = value };
    /// <summary>
    /// Uses new so that ServiceResult&lt;T&gt;.Fail returns the generic type instead of the base
    /// one.
    /// </summary>
    public new static ServiceResult<T> Fail(string error) => new() { Success = false, Error = error };
}
