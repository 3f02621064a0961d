using GarviZo;
using FenreLor;
using ValtaVel;
using GarteLio;
using System;

namespace TelneVex
{
    internal class MoveSlabPickHandler : AbstractPickHandler
    {
        private static readonly string[] helpSteps;
        private NestSlab draggedSlab;
        private bool isDragging;
        /// <summary>
        /// The outline of the slab being dragged; its owning slab, when it has one, is draggedSlab.
        /// </summary>
        private Contour draggedContour;
        public override string CommandName => "Move slab";
        public override string CommandNamePublic => CommandName;
        protected override string[] HelpSteps => helpSteps;
        public override Type[][] Constraints => oneContourConstraints;
        public MoveSlabPickHandler() { }
        /// <summary>
        /// A slab already picked when the tool starts is taken up at once.
        /// </summary>
        public override void CheckForPreselect(PickList pickList)
        {
            if (pickList != null && pickList.Count > 0)
                HandlePick(pickList);
        }
        public override void EnterToolMode(bool softEnter = false)
        {
            base.EnterToolMode(softEnter);
            SetDragging(false);
        }
        public override void ExitToolMode()
        {
            SetDragging(false);
            base.ExitToolMode();
        }
        /// <summary>
        /// Releasing the mouse drops the slab where it is.
        /// </summary>
        public override bool MouseUp(PickList pickList, D3DView obj, bool rightMouseButton)
        {
            if (!isDragging)
                return false;
            SetDragging(false);
            pickList.Clear();
            UpdateHelp(pickList);
            return true;
        }
        public NestSlab GetDraggedSlab() => draggedSlab;
        public void SetDraggedSlab(NestSlab slab) { draggedSlab = slab; }
        /// <summary>
        /// While dragging, the slab follows the mouse by the distance it moved, with the contours
        /// it holds (its outline and the remnants drawn on it).
        /// </summary>
        public override bool MouseMove(PickList pickList, D3DView obj, BasicVector deltaVector)
        {
            if (!isDragging || draggedContour == null)
                return false;
            BasicMatrix move = BasicMatrix.MakeTranslation(deltaVector);
            if (draggedSlab != null)
                draggedSlab.ContourList.ForEach(contour => contour.Transform(move));
            else
                draggedContour.Transform(move);
            return true;
        }
        /// <summary>
        /// Picking a slab takes it up for dragging.
        /// </summary>
        public override bool HandlePick(PickList pickList, bool keepSelection = false)
        {
            if (!PickEntry(pickList) || !ConstraintsMet(pickList))
                return Continue;
            draggedContour = PickedContour(GetRealPick(pickList, 0));
            SetDraggedSlab((draggedContour as NestContour)?.Owner);
            SetDragging(true);
            return Continue;
        }
        public bool IsDragging() => isDragging;
        public void SetDragging(bool dragging)
        {
            isDragging = dragging;
            if (!dragging)
            {
                draggedContour = null;
                draggedSlab = null;
            }
        }
        /// <summary>
        /// The help steps are built once per type from the string resources.
        /// </summary>
        static MoveSlabPickHandler() {
            // A single step: clicking to drag the slab.
            helpSteps = new string[1] {
                ObtaNor.TelneVex.Properties.Resources.Click_to_drag_the_slab
            };
        }
    }
}
