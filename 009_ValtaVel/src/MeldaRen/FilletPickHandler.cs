using PririRen;
using FenreLor;
using ObveRex;
using ValtaVel;
using System;
using System.Collections.Generic;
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

        protected override string[] HelpSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterToolMode(bool softEnter = false)
        {
        }

        public override string CommandName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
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
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshPreview()
        {
        }

        /// <summary>
        /// Radius is read-only from outside the getter.
        /// </summary>
        private double Radius
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetParameter(string name, object value)
        {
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
                return true;
            }

            return true;
        }

        /// <summary>
        /// Always returns true as shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanApplyFillet()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
        }

        /// <summary>
        /// Returns the fillet arc and sets bG and fG to the two perimeter geometries; cG and aG are
        /// set only for a line and circle that meet outside the circle's angle range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private BasicArc FindFilletGeometry(out IBasicGeometry bG, out IBasicGeometry fG, out IBasicGeometry cG, out IBasicGeometry aG)
        {
            // The sorter is disposed on every return path because of the using block.
            using (LinesSorter linesSorter = new LinesSorter(boundingBox))
            {
                // All out parameters start at null so every early return leaves them assigned.
                bG = null;
                fG = null;
                cG = null;
                aG = null;
                foreach (IBasicGeometry geometry in drawing.Partition.GetGeometries(boundingBox))
                {
                    linesSorter.AddLine(geometry);
                }

                // Every perimeter line is marked as selected before sorting.
                foreach (ILinearProfileSelect linearProfileSelect in linesSorter.PerimeterLines)
                {
                    linearProfileSelect.Selected = true;
                }

                BasicArc basicArc = null;
                linesSorter.SortPerimeterLines(false);
                // A fillet needs exactly two perimeter lines; any other count returns a null arc
                // and leaves the outputs null.
                if (linesSorter.PerimeterLines.Count == 2)
                {
                    IBasicGeometry basicGeometry = ((ILinearProfileSelect)linesSorter.PerimeterLines[0]).BasicGeometry;
                    IBasicGeometry basicGeometry2 = ((ILinearProfileSelect)linesSorter.PerimeterLines[1]).BasicGeometry;
                    // Both source geometries are made unpickable while the fillet is being built.
                    basicGeometry.PickableGeometry = false;
                    basicGeometry2.PickableGeometry = false;
                    Point intersectionPoint = basicGeometry.GetIntersectionPoint(basicGeometry2);
                    // The line-and-circle case applies only when the two geometries intersect.
                    if (intersectionPoint != null && ((basicGeometry is BasicLine && basicGeometry2 is BasicCircle) || (basicGeometry is BasicCircle && basicGeometry2 is BasicLine)))
                    {
                        BasicLine basicLine = basicGeometry as BasicLine;
                        BasicCircle basicCircle = basicGeometry2 as BasicCircle;
                        // The geometries can come in either order; if the first is not the line,
                        // the roles are swapped.
                        if (basicLine == null)
                        {
                            basicLine = basicGeometry2 as BasicLine;
                            basicCircle = basicGeometry as BasicCircle;
                        }

                        Point intersectionPoint2 = basicCircle.GetIntersectionPoint(basicLine);
                        double radialPosition = basicCircle.GetRadialPosition(intersectionPoint2);
                        // An intersection inside the circle's angle range, from 0 up to the path
                        // length, returns with a null arc.
                        if (0.0 <= radialPosition && radialPosition <= basicCircle.AngleRange.PathLength)
                        {
                            bG = basicLine;
                            fG = basicCircle;
                            return basicArc;
                        }

                        intersectionPoint2 = basicCircle.GetIntersectionPoint(basicLine);
                        basicArc = new BasicArc(NWDSNamer.NextSerialNumber, radialPosition: basicCircle.GetRadialPosition(intersectionPoint2), layer: basicLine.Layer, pen: basicLine.MajorPen);
                        // cG is always null at this point, so both helper lines are always
                        // created.
                        if (cG == null)
                        {
                            // Helper lines join default(Location) and the intersection point, and
                            // are made unpickable.
                            cG = new BasicLine(NWDSNamer.NextSerialNumber, default(Location), intersectionPoint2, basicLine.Layer, basicLine.MajorPen);
                            cG.PickableGeometry = false;
                            aG = new BasicLine(NWDSNamer.NextSerialNumber, intersectionPoint2, default(Location), basicLine.Layer, basicLine.MajorPen);
                            aG.PickableGeometry = false;
                        }

                        bG = basicLine;
                        fG = basicCircle;
                        return basicArc;
                    }

                    // Any other pair of geometries is returned unchanged with a null arc.
                    bG = basicGeometry;
                    fG = basicGeometry2;
                    return basicArc;
                }

                return basicArc;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Body FindPerimeterBody()
        {
            // Collects geometry from the bounding box and sorts it into perimeter lines.
            using (LinesSorter linesSorter = new LinesSorter(boundingBox))
            {
                foreach (IBasicGeometry geometry in drawing.Partition.GetGeometries(boundingBox))
                {
                    linesSorter.AddLine(geometry);
                }

                linesSorter.SortPerimeterLines(false);
                foreach (IBasicGeometry geometry2 in linesSorter.Geometries)
                {
                    if (geometry2 is ILinearProfileSelect linearProfileSelect)
                    {
                        // A profile line is selected only when its geometry is visible; anything
                        // else is deselected.
                        linearProfileSelect.Selected = !linearProfileSelect.BasicGeometry.Invisible;
                    }
                    else
                    {
                        geometry2.Selected = false;
                    }
                }

                // The filtered bodies are computed, but the method still returns null.
                IList<Body> list = new Bodies(linesSorter, false).FilterPerimeterBodies();

                return null;
            }
        }
    }
}
