using PririRen;
using FenreLor;
using ObveRex;
using ValtaVel;
using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MeldaRen
{
    /// <summary>
    /// Tool that fillets two perimeter lines found inside the pick bounds.
    /// </summary>
    public class FilletPickHandler : AbstractPickHandler
    {
        private BoundingBox _pickBounds;

        /// <summary>
        /// The fillet the pointer is over, drawn while the tool waits for the pick.
        /// </summary>
        private BasicArc _preview;

        /// <summary>
        /// A tool on the given model (the quote window's interaction view model makes one on its model).
        /// </summary>
        public FilletPickHandler(IGeometricModel model) : base(model) { }

        protected override string[] HelpSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new string[] { "Pick the corner between two perimeter lines to round it" }; }
        }

        /// <summary>
        /// The radius is offered as the tool's parameter, so it can be typed in before the pick.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterToolMode(bool softEnter = false)
        {
            base.EnterToolMode(softEnter);
            if (!Parameters.ContainsKey(nameof(Radius)))
                Parameters[nameof(Radius)] = 0.0;
        }

        public override string CommandName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Fillet"; }
        }

        /// <summary>
        /// Always returns true, whatever key or modifier is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AcceptShortcut(Keys key, Keys ModifierKeys)
        {
            return true;
        }

        public override Type[][] Constraints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return unconstrained; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshPreview()
        {
            // the fillet that a pick here would make is drawn as a chain of lines
            DynamicPickGeometry.Clear();
            if (_preview == null)
                return;
            List<BasicPoint> points = _preview.TessellateWithin(_preview.Radius / 100);
            List<BasicLine> lines = new List<BasicLine>();
            for (int i = 1; i < points.Count; i++)
                lines.Add(new BasicLine(points[i - 1], points[i]));
            DynamicPickGeometry[modeSelectedColor] = lines;
        }

        /// <summary>
        /// Radius is read-only from outside the getter.
        /// </summary>
        private double Radius
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Parameters.TryGetValue(nameof(Radius), out object value) && value != null ? Convert.ToDouble(value) : 0; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetParameter(string name, object value)
        {
            base.SetParameter(name, value);
            RefreshPreview();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HandlePick()
        {
            // Uses the newest pick vector, so the list must not be empty.
            BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            string stepName = pickVector.StepName;
            // Only BASE is named here, and every path returns true.
            if (stepName != null && stepName == "BASE")
            {
                SetPickBounds(pickVector);
                if (CanApplyFillet())
                    ApplyFillet();
                HandlePicksCleared();
                _preview = null;
                RefreshPreview();
                return true;
            }

            return true;
        }

        /// <summary>
        /// A fillet needs a radius and two perimeter lines under the pick that it fits between.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanApplyFillet()
        {
            return Radius > 0 && FindFilletGeometry(out _, out _, out _, out _) != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
            SetPickBounds(newPickVector);
            _preview = Radius > 0 ? FindFilletGeometry(out _, out _, out _, out _) : null;
            RefreshPreview();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
            _preview = null;
            HandlePicksCleared();
            RefreshPreview();
        }

        /// <summary>
        /// The pick bounds reach a radius round the point picked on the drawing plane.
        /// </summary>
        private void SetPickBounds(BasicPickVector pickVector)
        {
            BasicPoint p = StepPoint(pickVector);
            double reach = Math.Max(Radius, 0);
            _pickBounds = new BoundingBox(p.x - reach, p.y - reach, p.x + reach, p.y + reach);
        }

        /// <summary>
        /// The drawing's geometries that reach into the bounds.
        /// </summary>
        private List<IBasicGeometry> GeometriesIn(BoundingBox bounds)
        {
            List<IBasicGeometry> found = new List<IBasicGeometry>();
            if (bounds == null || model?.Elements == null)
                return found;
            foreach (IGeometricContainer container in model.Elements.OfType<IGeometricContainer>())
            {
                foreach (IBasicGeometry geometry in container.Elements ?? new List<IBasicGeometry>())
                {
                    BoundingBox box = new BoundingBox();
                    geometry.AddToBounds(box);
                    if (box.Touches(bounds, 0))
                        found.Add(geometry);
                }
            }
            return found;
        }

        /// <summary>
        /// Rounds the corner: the two lines are cut back to the fillet, which goes between them in
        /// the drawing.
        /// </summary>
        private void ApplyFillet()
        {
            BasicArc arc = FindFilletGeometry(out IBasicGeometry bG, out IBasicGeometry fG, out IBasicGeometry cG, out IBasicGeometry aG);
            IGeometricContainer owner = model.Elements.OfType<IGeometricContainer>().FirstOrDefault(c => c.Elements.Contains(bG) && c.Elements.Contains(fG));
            if (arc == null || owner == null)
                return;
            List<IBasicGeometry> elements = owner.Elements;
            int b = elements.IndexOf(bG), f = elements.IndexOf(fG);
            elements[b] = cG;
            elements[f] = aG;
            // the fillet runs from the first line's cut end to the second's, so it follows the
            // order of the two in the drawing
            bool bFirst = (b + 1) % elements.Count == f;
            BasicPoint from = bFirst ? arc.Start : arc.End, to = bFirst ? arc.End : arc.Start;
            BasicArc fillet = new BasicArc(arc.Center, from, to, ((from - arc.Center) * (to - arc.Center)).z >= 0 ? ArcDirection.CounterClockwise : ArcDirection.Clockwise);
            elements.Insert(bFirst ? b + 1 : f + 1, fillet);
            if (owner is AbstractInteractiveGeometryModel changed)
                changed.FireCommandExecuted(CommandName);
        }

        /// <summary>
        /// Returns the fillet arc and sets bG and fG to the two perimeter geometries; cG and aG are
        /// set to the two lines cut back to the fillet's ends, and the arc is null when the two are
        /// not lines that meet at a corner the radius fits in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicArc FindFilletGeometry(out IBasicGeometry bG, out IBasicGeometry fG, out IBasicGeometry cG, out IBasicGeometry aG)
        {
            // All out parameters start at null so every early return leaves them assigned.
            bG = null;
            fG = null;
            cG = null;
            aG = null;
            List<IBasicGeometry> perimeterLines = GeometriesIn(_pickBounds);

            BasicArc basicArc = null;
            // A fillet needs exactly two perimeter lines; any other count returns a null arc
            // and leaves the outputs null.
            if (perimeterLines.Count == 2)
            {
                IBasicGeometry basicGeometry = perimeterLines[0];
                IBasicGeometry basicGeometry2 = perimeterLines[1];
                bG = basicGeometry;
                fG = basicGeometry2;
                // Only two lines that cross (extended if need be) make a corner to round; any
                // other pair is returned unchanged with a null arc.
                if (!(basicGeometry is BasicLine basicLine) || !(basicGeometry2 is BasicLine basicLine2)
                    || !basicLine.Intersect(basicLine2, out BasicPoint corner, false))
                    return basicArc;

                // each line runs from the corner towards its far end
                BasicPoint far = FarEnd(basicLine, corner), far2 = FarEnd(basicLine2, corner);
                BasicVector u = (far - corner).Normalized(), u2 = (far2 - corner).Normalized();
                double half = Math.Acos(Math.Max(-1, Math.Min(1, u.Dot(u2)))) / 2;
                if (half < 1e-9 || Math.PI / 2 - half < 1e-9)
                    return basicArc;
                double along = Radius / Math.Tan(half);
                // the radius must fit on both lines
                if (along > far.DistanceFrom(corner) || along > far2.DistanceFrom(corner))
                    return basicArc;

                BasicPoint tangent = corner + u * along, tangent2 = corner + u2 * along;
                BasicPoint center = corner + (u + u2).Normalized() * (Radius / Math.Sin(half));
                basicArc = new BasicArc(center, tangent, tangent2, ((tangent - center) * (tangent2 - center)).z >= 0 ? ArcDirection.CounterClockwise : ArcDirection.Clockwise);
                cG = Cut(basicLine, far, tangent);
                aG = Cut(basicLine2, far2, tangent2);
            }

            return basicArc;
        }

        /// <summary>
        /// The end of the line further from the point.
        /// </summary>
        private static BasicPoint FarEnd(BasicLine line, BasicPoint point)
        {
            return line.Start.DistanceFrom(point) >= line.End.DistanceFrom(point) ? line.Start : line.End;
        }

        /// <summary>
        /// The line from its far end to the cut, running the way it ran.
        /// </summary>
        private static BasicLine Cut(BasicLine line, BasicPoint far, BasicPoint cut)
        {
            return ReferenceEquals(far, line.Start) ? new BasicLine(line.Start.Clone(), cut) : new BasicLine(cut, line.End.Clone());
        }
    }
}
