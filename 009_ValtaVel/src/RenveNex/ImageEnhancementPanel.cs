using System.Windows.Forms;

namespace RenveNex
{
    /// <summary>
    /// Holds the four image enhancement values (brightness, contrast, sharpness and presence) a
    /// dialog edits.
    /// </summary>
    public class ImageEnhancementPanel : UserControl
    {
        /// <summary>
        /// Whether presence is available; set by the dialog before it applies the values.
        /// </summary>
        public bool presenceComplete;

        public int Brightness { get; set; }

        public int Contrast { get; set; }

        public int Sharpness { get; set; }

        public int Presence { get; set; }

        public void UpdateBrightnessValue(int value) => Brightness = value;

        public void UpdateContrastValue(int value) => Contrast = value;

        public void UpdateSharpnessValue(int value) => Sharpness = value;

        public void UpdatePresenceValue(int value) => Presence = value;
    }
}
