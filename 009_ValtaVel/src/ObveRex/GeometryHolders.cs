namespace ObveRex
{
    /// <summary>
    /// A geometry passed to the Gnomon's transforming handlers.
    /// </summary>
    public class NGeometry
    {
    }

    /// <summary>
    /// The serialized outline points of a region.
    /// </summary>
    public class SerializedPoints
    {
    }

    /// <summary>
    /// The triangles of a text's glyphs.
    /// </summary>
    public class TriangulatedText
    {
    }
}
