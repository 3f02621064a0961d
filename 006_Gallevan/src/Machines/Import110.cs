using System.Windows.Forms;

namespace Gallevan
{
    /// <summary>
    /// The window the preferences open to import settings of version 1.10; it opens empty.
    /// </summary>
    public class Import110 : Form
    {
        public Import110()
        {
            this.Text = "Import 1.10";
        }
    }

    /// <summary>
    /// The WPF window that calibrates the DXF resolution; it opens empty (and only where WPF runs).
    /// </summary>
    public class CalibrateDXF : System.Windows.Window
    {
        public CalibrateDXF()
        {
            this.Title = "Calibrate DXF";
        }
    }
}
