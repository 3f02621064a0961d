using FenreLor;
using GarviZo;
using PririRen;

namespace GarteLio
{
    public partial class NestContour : NWDGeometricObject
    {
        /// <summary>
        /// The zone the contour offers for placing things: its working bounds.
        /// </summary>
        public BoundingBox availableZone { get { return WorkingBounds; } }

        /// <summary>
        /// The point of the outline nearest to the given one.
        /// </summary>
        public BasicPoint ClosestPointTo(BasicPoint p)
        {
            BasicPoint best = null;
            foreach (IBasicGeometry g in Geometries)
            {
                BasicPoint q = new BasicPoint(p);
                g.GetParameter(ref q, true);
                if (best == null || q.DistanceFrom(p) < best.DistanceFrom(p)) best = q;
            }
            return best;
        }

        /// <summary>
        /// The frame of the outline at a point on it (or, beyond the tolerance, at the nearest
        /// point): AxisX along the outline, AxisY its normal in the XY plane.
        /// </summary>
        public BasicSegment2D NormalAtPoint(BasicPoint p, double tolerance)
        {
            IBasicGeometry on = null;
            double nearest = double.MaxValue;
            foreach (IBasicGeometry g in Geometries)
            {
                BasicPoint q = new BasicPoint(p);
                g.GetParameter(ref q, true);
                double d = q.DistanceFrom(p);
                if (d < nearest) { nearest = d; on = g; }
                if (d <= tolerance) break;
            }
            BasicVector along = on.ParametricVector(on.GetParameter(p, true)).Normalized();
            return new BasicSegment2D(p, along, BasicVector.UnitZ * along);
        }
    }
}
