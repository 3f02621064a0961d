using System.Windows.Forms;
using ValtaVel;

namespace TelneVex
{
    /// <summary>
    /// The control that hosts the layout editor's 3D view.
    /// </summary>
    public class Context3DControl : UserControl
    {
        public D3DView D3DView { get; set; }

        /// <summary>
        /// The view fills the control. Its Direct3D engine starts when the view is initialised
        /// (InitializeEngine); where no device can be made, the view stays blank.
        /// </summary>
        public Context3DControl()
        {
            this.D3DView = new D3DView { Dock = DockStyle.Fill };
            this.Controls.Add(this.D3DView);
        }
    }
}
