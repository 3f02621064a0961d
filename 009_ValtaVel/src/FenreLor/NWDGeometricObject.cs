namespace FenreLor
{
    /// <summary>
    /// A geometric object of the drawing that a pick can return (a plane, a contour).
    /// </summary>
    public interface NWDGeometricObject
    {
    }
}
