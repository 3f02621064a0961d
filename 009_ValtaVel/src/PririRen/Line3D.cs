using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A line in space, as a toolpath draws it: from its start to its end.
    /// </summary>
    public class Line3D : BasicLine
    {
        public Line3D(BasicPoint start, BasicPoint end) : base(start, end) { }

        /// <summary>
        /// The unit direction the tool travels along the line.
        /// </summary>
        public BasicVector DrawingDirection => Direction;
    }

    /// <summary>
    /// The extent of a geometry: its bounds' corners, and whether it is too short to count.
    /// </summary>
    public static class BasicGeometryExtent
    {
        /// <summary>
        /// Elements whose bounds span less than this (in millimetres) are short.
        /// </summary>
        public const double ShortLength = 0.00001;

        extension(IBasicGeometry geometry)
        {
            public BasicPoint Min => Bounds(geometry).min;

            public BasicPoint Max => Bounds(geometry).max;

            public bool Short => Bounds(geometry).min.DistanceFrom(Bounds(geometry).max) < ShortLength;
        }

        static BoundingBox Bounds(IBasicGeometry geometry)
        {
            var bounds = new BoundingBox();
            geometry.AddToBounds(bounds);
            return bounds;
        }
    }
}
