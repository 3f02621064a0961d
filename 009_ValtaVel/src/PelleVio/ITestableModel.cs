namespace PelleVio
{
    /// <summary>
    /// A model whose property changes can be tracked by tests, or kept out of the tracking.
    /// </summary>
    public interface ITestableModel
    {
        bool EnableTracking { get; set; }

        bool SuppressPropertyChangeTracking { get; set; }
    }
}
