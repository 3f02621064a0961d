using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using FenreLor;
using GarviZo;
using GarviZo.Unit;
using PririRen;
using ValtaVel;

namespace ObveRex
{
    /// <summary>
    /// The path as the elements of an interactive shape: picked, dragged, drawn and checked as a whole.
    /// </summary>
    public partial class CompositeGeometry
    {
        /// <summary>
        /// How far from the path (in model units) a pick still hits it.
        /// </summary>
        public double HitTolerance { get; set; } = 5;

        private HasCollision collisionTest;
        private BasicPoint lastPickPoint;

        public string GetHelp(bool hovering, BasicPickVector pickVector, InteractionFlags flags)
        {
            if (!hovering || !HitTest(pickVector).Hit) return null;
            return "Drag to move.";
        }

        /// <summary>
        /// The nearest segment within HitTolerance of the pick's point, or Pick.BadPick.
        /// </summary>
        public Pick HitTest(BasicPickVector pickVector)
        {
            lastPickPoint = pickVector.startingPoint;
            Pick best = Pick.BadPick;
            double bestDistance = HitTolerance;
            foreach (IBasicGeometry g in components)
            {
                BasicPoint p = pickVector.startingPoint;
                TParameter t = g.GetParameter(ref p, true);
                double d = g.ParametricPoint(t).DistanceFrom(pickVector.startingPoint);
                if (d <= bestDistance)
                {
                    bestDistance = d;
                    best = new Pick(g, t, null, pickVector, 0);
                }
            }
            return best;
        }

        public void Begin(BasicPickVector pickVector, InteractionFlags flags) { lastPickPoint = pickVector.startingPoint; }

        /// <summary>
        /// Moves the whole path by the mouse movement, scaled.
        /// </summary>
        public bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo, InteractionFlags flags, double interactionScale = 1)
        {
            BasicVector move = (pickVectorTo.startingPoint - pickVectorFrom.startingPoint) * interactionScale;
            BasicMatrix m = BasicMatrix.MakeTranslation(move);
            Transform(ref m);
            lastPickPoint = pickVectorTo.startingPoint;
            return true;
        }

        public void End(BasicPickVector pickVector, InteractionFlags flags) { lastPickPoint = pickVector.startingPoint; }

        public void SetCollisionTest(HasCollision tester) { collisionTest = tester; }

        /// <summary>
        /// A path over the given list itself (not a copy), so its changes show in the owner's list.
        /// </summary>
        public static CompositeGeometry Over(List<IBasicGeometry> list)
        {
            return new CompositeGeometry { components = list };
        }

        public void Transform(ref BasicMatrix m)
        {
            for (int i = 0; i < components.Count; i++)
                components[i] = components[i].BuildTransformed(m);
        }

        /// <summary>
        /// Appends a segment that starts where the path ends; any other segment is refused.
        /// </summary>
        public bool Combine(IBasicGeometry extendWith)
        {
            if (components.Count > 0 && !components[components.Count - 1].EndPoint.SameAs(extendWith.StartPoint, 1e-6)) return false;
            components.Add(extendWith);
            return true;
        }

        /// <summary>
        /// The path as one polyline: the tessellation of each segment in turn.
        /// </summary>
        public BasicPointList ConvertToPolyLine()
        {
            BasicPointList points = new BasicPointList();
            foreach (IBasicGeometry g in components)
            {
                BasicTesselation t = new BasicTesselation();
                g.Tessellate(t);
                foreach (BasicPoint p in t.Points)
                    if (points.Count == 0 || !points[points.Count - 1].SameAs(p, 0)) points.Add(p);
            }
            return points;
        }

        /// <summary>
        /// Draws the path into the geometry with its current fill brush and pen.
        /// </summary>
        public void Preview(RenderedGeometry target, BasicPickVector pickVector)
        {
            BasicPointList points = ConvertToPolyLine();
            if (points.Count < 2) return;
            using (GraphicsPath p = new GraphicsPath())
            {
                p.AddLines(points.Select(bp => bp.ToPointF()).ToArray());
                if (points[0].SameAs(points[points.Count - 1], 1e-6)) { p.CloseFigure(); target.FillGraphicsPath(p); }
                target.StrokeGraphicsPath(p);
            }
        }

        /// <summary>
        /// An open path is reported; a closed one (or an empty one) is valid and gives null.
        /// </summary>
        public IValidation Validate()
        {
            if (components.Count == 0 || components[0].StartPoint.SameAs(components[components.Count - 1].EndPoint, 1e-6)) return null;
            return new Validation("The outline is not closed.");
        }

        private class Validation : IValidation
        {
            public Validation(string message) { Message = message; }
            public string Message { get; }
            public bool Optional { get { return false; } }
            public bool Silent { get { return false; } }
        }

        /// <summary>
        /// The point in the path's coordinate system; the path keeps its elements in model space.
        /// </summary>
        public BasicPoint TransformPointToCS(BasicPoint p) { return new BasicPoint(p); }

        /// <summary>
        /// Whether the last picked point lies within tolerance of the point (inclusive: on the
        /// boundary counts), after the optional transform.
        /// </summary>
        public bool SafeHitTestPoint(BasicPoint point, BasicPoint modelPoint, bool inclusive, BasicMatrix transform, double tolerance)
        {
            if (lastPickPoint == null || point == null) return false;
            BasicPoint p = transform == null ? point : transform.Transform(point);
            double d = p.DistanceFrom(lastPickPoint);
            return inclusive ? d <= tolerance : d < tolerance;
        }

        /// <summary>
        /// The container the path belongs to.
        /// </summary>
        public object Owner { get; set; }

        public int Capacity { get { return components.Capacity; } set { components.Capacity = value; } }

        public void Transform(BasicMatrix m) { Transform(ref m); }

        /// <summary>
        /// Runs the path the other way: the segments in reverse order, each reversed.
        /// </summary>
        public void Reverse()
        {
            components.Reverse();
            for (int i = 0; i < components.Count; i++)
                components[i] = components[i].BuildReversed();
        }

        public void Add(IBasicGeometry geometry, int index) { components.Insert(index, geometry); }

        public void Clear() { components.Clear(); }
    }
}
