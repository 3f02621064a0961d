/*
 * A Windows Forms Direct3D 11 view that feeds mouse input to a GraphicsViewModel as interaction
 * flags and pick rays. It lets the current pick tool take keys first and redraws whenever the view
 * model reports a change.
 */
using FenreLor;
using System.Windows.Forms;
using ValtaVel;
using PririRen;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MeldaRen
{
    using PririRen;
    using FenreLor;
    using ValtaVel;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class GraphicsView : D3D11View
    {
        protected GraphicsViewModel viewModel;
        protected SharedUnifiedBufferInfo bufferInfo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphicsView()
        {
            // Subscribed for the control's lifetime; with no view model set, the handlers do
            // nothing.
            MouseDown += HandleMouseDown;
            MouseMove += HandleMouseMove;
            MouseUp += HandleMouseUp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
            // Buttons other than left and right are ignored, and a null ResetPicks makes a right
            // click do nothing.
            if (viewModel == null)
                return;
            // a left click enters the pick ray as the tool's next step; a right click drops the steps
            if (e.Button == MouseButtons.Left)
                viewModel.InteractionFlags = InteractionFlags.Selection;
            else if (e.Button == MouseButtons.Right)
                viewModel.ResetPicks?.Execute(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void KeyCommand(Keys code)
        {
            // the current tool takes the key first
            if (viewModel?.CurrentPickMode == null || !viewModel.CurrentPickMode.ProcessKey(code))
                base.KeyCommand(code);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
            // Moving with the left button held replaces the Selection flag with NormalDrag.
            if (viewModel != null && e.Button == MouseButtons.Left)
                viewModel.InteractionFlags = InteractionFlags.NormalDrag;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseUp(object sender, MouseEventArgs e)
        {
            // A release of any button resets the flags to None.
            if (viewModel != null)
                viewModel.InteractionFlags = InteractionFlags.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandlePickRay(BasicInfiniteLine line)
        {
            // The ray becomes a vector from the line's first point to one direction length along
            // it; setting PickVector updates the last ray the pick handler keeps.
            if (viewModel != null)
                viewModel.PickVector = new BasicPickVector(line.FirstPoint, line.FirstPoint + line.Direction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetViewModel(GraphicsViewModel model)
        {
            // The old view model is detached first so it no longer triggers redraws here; passing
            // null only detaches.
            if (viewModel != null)
                viewModel.PropertyChanged -= model_PropertyChanged;
            viewModel = model;
            bufferInfo = model?.BufferInfo;
            if (viewModel != null)
                viewModel.PropertyChanged += model_PropertyChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every change redraws, but only a BufferInfo change also refreshes the cached buffer
            // info.
            if (e.PropertyName == nameof(GraphicsViewModel.BufferInfo))
                bufferInfo = viewModel.BufferInfo;
            Invalidate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Detaching here stops the view model from invalidating a disposed control.
            if (disposing)
                SetViewModel(null);
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GraphicsView() { }
    }
}
