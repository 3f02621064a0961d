using System.Windows.Forms;

namespace FloodFill2
{
    /// <summary>
    /// A number box whose value can also be stepped; Preferences reads its Value and ValueChanged.
    /// </summary>
    public class TextBoxSlider : NumericUpDown
    {
    }
}
