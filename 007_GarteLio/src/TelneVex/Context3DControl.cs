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
    }
}
