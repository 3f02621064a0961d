namespace FenreLor
{
    /// <summary>
    /// A single drawn geometric element (an edge or a point), as opposed to a whole contour.
    /// </summary>
    public interface IEntity : IDisplayable
    {
    }
}
