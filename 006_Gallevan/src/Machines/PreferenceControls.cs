using System.Windows.Forms;

namespace RenveNex.Gallevan
{
    /// <summary>
    /// A button of the preferences' machine chooser; its Tag holds the machine it stands for.
    /// </summary>
    public class MenuButton : Button
    {
    }

    /// <summary>
    /// A box that takes a key combination (the hotkeys of the machine move and the spacebar start cut).
    /// </summary>
    public class HotkeyControl : TextBox
    {
        public Keys Hotkey { get; set; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.Hotkey = e.KeyData;
            this.Text = new KeysConverter().ConvertToString(e.KeyData);
            e.SuppressKeyPress = true;
            base.OnKeyDown(e);
        }
    }
}

namespace FloodFill2
{
    /// <summary>
    /// A number box with up and down arrows (the DXF resolution).
    /// </summary>
    public class TextBoxSlider : NumericUpDown
    {
    }
}
