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
        public override string CommandName => null;
        public override string CommandNamePublic => null;
        protected override string[] HelpSteps => null;
        public override Type[][] Constraints => null;
        public MoveSlabPickHandler() { }
        public override void CheckForPreselect(PickList pickList) { }
        public override void EnterToolMode(bool softEnter = false) { }
        public override void ExitToolMode() { }
        public override bool MouseUp(PickList pickList, D3DView obj, bool rightMouseButton) { return true; }
        public NestSlab GetDraggedSlab() => null;
        public void SetDraggedSlab(NestSlab slab) { }
        public override bool MouseMove(PickList pickList, D3DView obj, BasicVector deltaVector) { return true; }
        public override bool HandlePick(PickList pickList, bool keepSelection = false) { return true; }
        public bool IsDragging() => true;
        public void SetDragging(bool dragging) { }
        public override void DrawHoverAction(PickList pickList, Pick hoverPick, D3DView obj, Camera camera, float renderTolerance) { }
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
