using System.Collections.Generic;
using System.Linq;
using GarviZo.Unit;
using PririRen;
using GarviZo;
using System.Runtime.CompilerServices;
using GarteLio;

namespace TelneVex
{
    public class ContourNode
    {
        public int UniqueID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	// the id of the node's contour; a node without a contour (the root) reports 0
            	return nestContour == null ? 0 : nestContour.UniqueID;
            }
        }

        public string OriginalGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return originalGroup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            	originalGroup = value;
            }
        }

        private string originalGroup;

        public string name;

        public List<ContourNode> children;

        public bool TemplateNode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	            	return templateNode;            	
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { templateNode = value; }
        }

        public NestContour Contour
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return nestContour;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { nestContour = value; }
        }

        /// <summary>
        /// The contour the node holds; the tree reads it directly.
        /// </summary>
        public NestContour nestContour;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Valid()
        {
            return nestContour != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
                        return name ?? (nestContour == null ? string.Empty : nestContour.ToString());
        }

        private bool templateNode;

        /// <summary>
        /// The node this one hangs under; null for the tree's root.
        /// </summary>
        public ContourNode parent;

        public bool isRoot
        {
            get { return parent == null; }
        }

        /// <summary>
        /// The direct child holding the contour of that ID, or null.
        /// </summary>
        public ContourNode FindChild(int uniqueID)
        {
            return children.Find(child => child.UniqueID == uniqueID);
        }

        /// <summary>
        /// Takes out the direct child holding the contour of that ID; true when there was one.
        /// </summary>
        public bool DeleteChild(int uniqueID)
        {
            return children.RemoveAll(child => child.UniqueID == uniqueID) > 0;
        }

        /// <summary>
        /// Puts the replacement in place of the contour when this node holds it.
        /// </summary>
        public bool ReplaceContour(NestContour contour, NestContour replacement)
        {
            if (nestContour != contour)
                return false;
            nestContour = replacement;
            return true;
        }

        /// <summary>
        /// The children other contours can collide with (all but the freely crossed ones).
        /// </summary>
        public List<ContourNode> CollidableChildren()
        {
            return children.Where(child => child.nestContour.Crossing != CrossingType.Unrestricted).ToList();
        }

        /// <summary>
        /// The collidable children at the height of the point.
        /// </summary>
        public List<ContourNode> CollidableChildren(BasicPoint position)
        {
            return CollidableChildren().Where(child => System.Math.Abs(child.nestContour.GetWeightedCenter().Z - position.Z) < 1e-6).ToList();
        }

        /// <summary>
        /// True when the contour is this node's contour's parent or child.
        /// </summary>
        public bool IsInRelationWith(NestContour contour)
        {
            return nestContour.parent == contour || contour.parent == nestContour;
        }

        /// <summary>
        /// The children's contours, leaving out the excluded ones, that pass within tolerance of the
        /// edge's point at the location (measured in the plane of the layout unless use3D).
        /// </summary>
        public List<NestContour> GetContourReferenceChildrenWithEdge(IBasicGeometry edge, bool use3D, TParameter location, double tolerance, List<NestContour> excluded)
        {
            BasicPoint point = edge.ParametricPoint(location);
            List<NestContour> found = new List<NestContour>();
            foreach (ContourNode child in children)
            {
                if (excluded.Contains(child.nestContour))
                    continue;
                BasicPoint closest = child.nestContour.ClosestPointTo(point);
                if (closest == null)
                    continue;
                double distance = use3D ? closest.DistanceTo(point) : new BasicPoint(closest.X, closest.Y).DistanceTo(new BasicPoint(point.X, point.Y));
                if (distance <= tolerance)
                    found.Add(child.nestContour);
            }
            return found;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContourNode()
        {
            children = new List<ContourNode>();
        }
    }
}
