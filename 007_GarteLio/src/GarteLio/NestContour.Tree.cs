using System.Collections.Generic;
using PririRen;
using GarviZo;
using FenreLor;

namespace GarteLio
{
    /// <summary>
    /// Whether other contours may cross a contour: freely, partly (a crossable cutout) or not at all.
    /// </summary>
    public enum CrossingType
    {
        Unrestricted,
        Crossable,
        Uncrossable,
    }

    /// <summary>
    /// What the editor's contour tree asks of a contour: how it may be crossed, how deep it is nested,
    /// whether it takes part in nesting, and where its edges cross another contour's.
    /// </summary>
    public partial class NestContour
    {
        public CrossingType Crossing { get; set; }

        /// <summary>
        /// 1 for a contour that lies in no other, one more for each contour it lies in.
        /// </summary>
        public int ContourLevel
        {
            get { return parent == null ? 1 : parent.ContourLevel + 1; }
        }

        /// <summary>
        /// A contour with edges that is not the slab's own outline.
        /// </summary>
        public bool IsReadyForNest
        {
            get { return !IsOuterContour && Geometries.Count > 0; }
        }

        /// <summary>
        /// The points where the straight edges of this contour cross those of the other; with
        /// firstOnly, the search stops at the first crossing. Answers the number found.
        /// </summary>
        public int FindIntersections(Contour other, out List<BasicPoint> points, bool firstOnly)
        {
            points = new List<BasicPoint>();
            foreach (IBasicGeometry mine in Geometries)
            {
                if (!(mine is BasicLine line))
                    continue;
                foreach (IBasicGeometry theirs in other.Geometries)
                {
                    if (theirs is BasicLine otherLine && line.Intersect(otherLine, out BasicPoint point, true))
                    {
                        points.Add(point);
                        if (firstOnly)
                            return points.Count;
                    }
                }
            }
            return points.Count;
        }
    }
}
