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

    /// <summary>
    /// Drawing view bound to a GraphicsViewModel; mouse, key and pick-ray input all arrive through
    /// the handlers below, so changes to input flow belong here.
    /// </summary>
    public class GraphicsView : D3D11View
    {
        /// <summary>
        /// Held per view rather than shared; SetViewModel is virtual, so subclasses that swap the
        /// model must keep this field consistent.
        /// </summary>
        protected GraphicsViewModel viewModel;
        /// <summary>
        /// Buffer description kept alongside the view model's BufferInfo property; both name the
        /// same type, so a replacement on one side needs the other updated.
        /// </summary>
        protected SharedUnifiedBufferInfo bufferInfo;

        /// <summary>
        /// NoInlining on every member keeps each one a separate stack frame, which matters when
        /// reading traces from input and render callbacks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GraphicsView() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseDown(object sender, MouseEventArgs e) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void KeyCommand(Keys code) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseMove(object sender, MouseEventArgs e) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleMouseUp(object sender, MouseEventArgs e) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandlePickRay(BasicInfiniteLine line) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetViewModel(GraphicsViewModel model) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void model_PropertyChanged(object sender, PropertyChangedEventArgs e) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static GraphicsView() { }
    }
}
