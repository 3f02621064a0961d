namespace PririRen
{
    /// <summary>
    /// Marks a geometry that a container keeps in its lines list.
    /// </summary>
    public interface IGeometry
    {
    }
}
