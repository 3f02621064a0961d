using System.Windows.Forms;

namespace RenveNex
{
    /// <summary>
    /// Slider control that the print form declares for its crop margin and stone quantity.
    /// </summary>
    public class Slider : UserControl
    {
    }
}
