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
        public SerializedPoints() { }

        public SerializedPoints(System.Collections.Generic.IEnumerable<GarviZo.BasicPoint> points)
        {
            Points = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(points, p => new GarviZo.BasicPointSerialized(p)));
        }

        /// <summary>
        /// The outline's vertices in order, the first not repeated at the end.
        /// </summary>
        public System.Collections.Generic.List<GarviZo.BasicPointSerialized> Points { get; set; } = new System.Collections.Generic.List<GarviZo.BasicPointSerialized>();

        public System.Collections.Generic.List<GarviZo.BasicPoint> ToPoints()
        {
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(Points, p => p.P));
        }
    }

    /// <summary>
    /// The triangles of a text's glyphs.
    /// </summary>
    public class TriangulatedText
    {
    }
}
