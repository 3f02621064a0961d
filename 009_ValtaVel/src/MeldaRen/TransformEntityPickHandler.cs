/*
 * Rotates the single element under the base pick about the centre of its bounds, by the angle of a
 * reference line drawn with two picks. The BASE pick starts a zero-length line and records the
 * target's bounds. Pointer moves then stretch the line and redraw it through DynamicPickGeometry.
 * The PICK0 pick fixes the line's end, rotates the target about the z axis and clears the picks.
 * Targets is evaluated again at each use, and each time it reads pickVectors[0].
 */
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MeldaRen
{
    public class TransformEntityPickHandler : AbstractPickHandler
    {
        /// <summary>
        /// Bounds of the target taken at the BASE pick; their centroid is the pivot of the
        /// rotation.
        /// </summary>
        private BoundingBox _boundingBox;

        /// <summary>
        /// Runs from the base pick to the pointer or to the second pick. Null means no base pick
        /// yet, and PickVectorChange then does nothing.
        /// </summary>
        private BasicLine _referenceLine;

        /// <summary>
        /// A tool on the given model (the graphics view model makes one on its model).
        /// </summary>
        public TransformEntityPickHandler(IGeometricModel model) : base(model) { }

        protected override string[] HelpSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new string[] { "Pick the start of the reference line", "Pick the end of the reference line" }; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterToolMode(bool softEnter = false)
        {
            base.EnterToolMode(softEnter);
            // Without this, a line left from an earlier use would be stretched by pointer moves
            // before any base pick.
            _referenceLine = null;
        }

        public override string CommandName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Transform entity"; }
        }

        public override Type[][] Constraints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return unconstrained; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshPreview()
        {
            // the reference line is drawn while it is picked
            DynamicPickGeometry.Clear();
            if (_referenceLine != null)
                DynamicPickGeometry[modeSelectedColor] = new System.Collections.Generic.List<BasicLine> { _referenceLine };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HandlePick()
        {
            BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            string stepName = pickVector.StepName;
            if (stepName != null)
            {
                if (stepName == "BASE")
                {
                    BasicPoint start = StepPoint(pickVector);
                    // Zero length at first; PickVectorChange moves its end to follow the pointer.
                    _referenceLine = new BasicLine(start, start);
                    _boundingBox = new BoundingBox();
                    // If no element contains the base pick, Targets is empty and the box stays
                    // empty.
                    foreach (AbstractInteractiveGeometryModel element in Targets())
                        element.AddToBounds(_boundingBox);
                    RefreshPreview();
                    return true;
                }
                if (stepName == "PICK0")
                {
                    // The end is taken from the second pick itself, not from the last pointer
                    // position.
                    _referenceLine = new BasicLine(_referenceLine.StartPoint, StepPoint(pickVector));
                    ApplyTransform();
                    HandlePicksCleared();
                    return true;
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
            if (_referenceLine == null)
                return;
            _referenceLine = new BasicLine(_referenceLine.StartPoint, StepPoint(newPickVector));
            RefreshPreview();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
            _referenceLine = null;
            HandlePicksCleared();
            RefreshPreview();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTransform()
        {
            // the element under the base pick turns about the centre of the bounds until its x axis runs along the
            // reference line
            BasicVector along = _referenceLine.EndPoint - _referenceLine.StartPoint;
            // Atan2 gives the line's angle from the x axis, from -180 to 180 once turned into
            // degrees. A line from (0,0) to (1,1) gives 45, and a line from (0,0) to (-1,0) gives
            // 180.
            GarviZo.Unit.Degree angle = new GarviZo.Unit.Degree(Math.Atan2(along.y, along.x) * 180 / Math.PI);
            foreach (AbstractInteractiveGeometryModel element in Targets())
                element.Rotate(_boundingBox.Centroid, BasicVector.UnitZ, angle);
        }

        /// <summary>
        /// What the tool transforms: the element under the base pick.
        /// </summary>
        private System.Collections.Generic.IEnumerable<AbstractInteractiveGeometryModel> Targets()
        {
            // Take(1) keeps only the first element that contains the base pick. The query is lazy,
            // so the same check runs again in HandlePick and in ApplyTransform.
            return model?.Elements == null || pickVectors.Count == 0 ? new AbstractInteractiveGeometryModel[0] : model.Elements.Where(element => element.Contains(pickVectors[0])).Take(1);
        }
    }
}
