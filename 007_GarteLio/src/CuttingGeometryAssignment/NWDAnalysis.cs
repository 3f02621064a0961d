namespace ObtaNor.NWDAnalysis
{
    /// <summary>
    /// A saw boundary of the analysed layout; the cutting-geometry tool accepts it as a pick.
    /// </summary>
    public class SawBoundary
    {
    }

    /// <summary>
    /// A counter part of the analysed layout; the cutting-geometry tool accepts it as a pick.
    /// </summary>
    public class Counter
    {
    }
}
