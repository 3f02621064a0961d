namespace MaterialSelection
{
    /// <summary>
    /// Geometry that carries a material; the only pick the select-material tool accepts.
    /// </summary>
    public interface IMaterial
    {
    }
}
