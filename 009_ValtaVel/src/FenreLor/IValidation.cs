namespace FenreLor
{
    /// <summary>
    /// The result of checking a geometry: a message when something is wrong; an optional or silent
    /// result does not block the user.
    /// </summary>
    public interface IValidation
    {
        string Message { get; }
        bool Optional { get; }
        bool Silent { get; }
    }
}
