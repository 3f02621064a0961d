using System;

using GarviZo;
using GarviZo.Unit;
using PririRen;

namespace GarteLio
{
    /// <summary>
    /// Arithmetic of seam parameters on a seam contour: local parameters run 0 to 1 along one
    /// outline geometry, cumulative ones along the whole outline (geometry i covers i to i + 1).
    /// </summary>
    public static class SeamParameterMath
    {
        /// <summary>
        /// Local parameter on the geometry at the given distance along it from its start.
        /// </summary>
        public static TParameter GetT(SeamNestContour contour, IBasicGeometry geometry, double distance)
        {
            return new TParameter(geometry.Length > 0 ? Math.Max(0, Math.Min(1, distance / geometry.Length)) : 0);
        }

        /// <summary>
        /// Cumulative parameter the given distance after p, on the outline geometry nearest to p.
        /// </summary>
        public static TParameter GetStartMarginT(SeamNestContour contour, double distance, BasicPoint p)
        {
            return StepFrom(contour, p, distance);
        }

        /// <summary>
        /// Cumulative parameter the given distance before p, on the outline geometry nearest to p.
        /// </summary>
        public static TParameter GetEndMarginT(SeamNestContour contour, double distance, BasicPoint p)
        {
            return StepFrom(contour, p, -distance);
        }

        /// <summary>
        /// The local parameter on the geometry of a cumulative parameter along the outline.
        /// </summary>
        public static TParameter GetContourLocalT(SeamNestContour contour, IBasicGeometry geometry, double t)
        {
            return new TParameter(t - contour.Geometries.IndexOf(geometry));
        }

        private static TParameter StepFrom(SeamNestContour contour, BasicPoint p, double distance)
        {
            int best = 0;
            double bestT = 0, bestDistance = double.MaxValue;
            for (int i = 0; i < contour.Geometries.Count; i++)
            {
                IBasicGeometry geometry = contour.Geometries[i];
                double t = geometry.GetParameter(p, true);
                double d = geometry.ParametricPoint(new TParameter(t)).DistanceFrom(p);
                if (d < bestDistance)
                {
                    best = i;
                    bestT = t;
                    bestDistance = d;
                }
            }
            double length = contour.Geometries[best].Length;
            return new TParameter(best + Math.Max(0, Math.Min(1, bestT + (length > 0 ? distance / length : 0))));
        }
    }
}
