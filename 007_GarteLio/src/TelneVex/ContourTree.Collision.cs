using System.Collections.Generic;
using System.Linq;
using GarteLio;
using GarviZo;
using GarviZo.Unit;
using PririRen;

namespace TelneVex
{
    /// <summary>
    /// The tree's plain collision test between two contours, its relation branches and the areas
    /// its report subtracts.
    /// </summary>
    public partial class ContourTree
    {
        /// <summary>
        /// Hits closer than this count as a whole pass through the nested contours.
        /// </summary>
        private const double CMP_TOL = 1e-6;

        /// <summary>
        /// Two contours collide when their edges cross or one starts within the other's bounds; the crossings
        /// are given as markers.
        /// </summary>
        private static void CheckCollisionObjectPoly(NestContour a, NestContour b, List<Marker> intersections, out CollisionLevel retVal)
        {
            a.FindIntersections(b, out List<BasicPoint> points, false);
            foreach (BasicPoint point in points)
                intersections.Add(new Marker(point));
            bool inside = a.Geometries.Count > 0 && b.Geometries.Count > 0
                && (b.WorkingBounds.ContainsPoint(a.Geometries[0].StartPoint) || a.WorkingBounds.ContainsPoint(b.Geometries[0].StartPoint));
            retVal = points.Count > 0 || inside ? CollisionLevel.WarningPart : CollisionLevel.None;
        }

        /// <summary>
        /// True when one contour lies in the other's branch of the tree (one is the other's ancestor).
        /// </summary>
        private bool ContainsIdInRelationBranch(int id, int otherID)
        {
            return InBranch(this.FindContour(otherID), id) || InBranch(this.FindContour(id), otherID);
        }

        private static bool InBranch(ContourNode node, int id)
        {
            return node != null && node.children.Any(child => child.UniqueID == id || InBranch(child, id));
        }

        /// <summary>
        /// The area of the slab outline the tree hangs from.
        /// </summary>
        private double SlabArea
        {
            get { return (double)this.root.nestContour.GetArea(); }
        }

        /// <summary>
        /// The area of the reserved areas (remnants) laid directly on the slab.
        /// </summary>
        private double RemnantArea
        {
            get { return this.root.children.Where(child => child.nestContour is ReservedArea).Sum(child => (double)child.nestContour.GetArea()); }
        }
    }
}
