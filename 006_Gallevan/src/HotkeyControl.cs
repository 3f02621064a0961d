using System.Windows.Forms;

namespace Gallevan
{
    /// <summary>
    /// A box in which a hot key is set.
    /// </summary>
    public class HotkeyControl : TextBox
    {
    }
}
