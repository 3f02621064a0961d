using System.Drawing;

namespace Imaging
{
    /// <summary>
    /// Colour arithmetic, channel by channel.
    /// </summary>
    public static class Operations
    {
        /// <summary>
        /// The pixel moved by the difference between color and reference in every channel,
        /// clamped to 0..255; with Color.Empty as reference, color is simply added.
        /// </summary>
        public static Color SingleSetColorDifferenceAdd(Color pixel, Color color, Color reference)
        {
            return Color.FromArgb(Clamp(pixel.A + color.A - reference.A), Clamp(pixel.R + color.R - reference.R),
                Clamp(pixel.G + color.G - reference.G), Clamp(pixel.B + color.B - reference.B));
        }

        private static int Clamp(int value)
        {
            return value < 0 ? 0 : value > 255 ? 255 : value;
        }
    }
}
