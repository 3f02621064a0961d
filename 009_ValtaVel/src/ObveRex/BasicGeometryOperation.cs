using PririRen;
using GarviZo;
using GarviZo.Unit;

namespace ObveRex
{
    /// <summary>
    /// Operations on geometries as a whole: joining edges into a path and finding where a point
    /// meets a geometry.
    /// </summary>
    public static class BasicGeometryOperation
    {
        /// <summary>
        /// The edges joined into one path in their order; an edge that meets the path so far with
        /// its end rather than its start is turned round.
        /// </summary>
        public static CompositeGeometry UnionAlong(CompositeGeometry edges)
        {
            CompositeGeometry path = new CompositeGeometry();
            for (int i = 0; i < edges.Count; i++)
            {
                IBasicGeometry edge = edges[i];
                if (path.Count > 0 && edge.EndPoint.DistanceFrom(path[path.Count - 1].EndPoint) < edge.StartPoint.DistanceFrom(path[path.Count - 1].EndPoint))
                {
                    edge = edge.BuildReversed();
                }
                path.AddGeometry(edge);
            }
            return path;
        }

        /// <summary>
        /// Whether p lies on the geometry within tolerance. intersection holds the point of the
        /// geometry nearest to p; t is its parameter on the geometry, or null when p misses.
        /// </summary>
        public static bool IntersectsWithPoint(this IBasicGeometry geometry, BasicPoint p, out CompositeGeometry intersection, out TParameter t, double tolerance)
        {
            t = geometry.GetParameter(p, true);
            BasicPoint nearest = geometry.ParametricPoint(t);
            intersection = new CompositeGeometry();
            intersection.AddGeometry(new BasicLocation(nearest));
            if (nearest.DistanceFrom(p) > tolerance)
            {
                t = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// t is the parameter on the geometry where the point lies on it, or null when it does not.
        /// </summary>
        public static bool IntersectsWithPoint(this BasicPoint p, IBasicGeometry geometry, out TParameter t)
        {
            CompositeGeometry intersection;
            return geometry.IntersectsWithPoint(p, out intersection, out t, 1e-6);
        }
    }
}
