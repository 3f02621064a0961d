using System;
using System.Drawing;

namespace RenveNex
{
    /// <summary>
    /// A colour as hue (0..360 degrees), saturation and luminance (0..1), as the colour picker
    /// edits it.
    /// </summary>
    public class HSLColor
    {
        public double Hue { get; set; }

        public double Saturation { get; set; }

        public double Luminance { get; set; }

        public HSLColor(Color color)
        {
            FromRGB(color);
        }

        public void FromRGB(Color color)
        {
            Hue = color.GetHue();
            Saturation = color.GetSaturation();
            Luminance = color.GetBrightness();
        }

        public Color ToRGB()
        {
            if (Saturation == 0)
            {
                int gray = (int)Math.Round(Luminance * 255);
                return Color.FromArgb(gray, gray, gray);
            }
            double q = Luminance < 0.5 ? Luminance * (1 + Saturation) : Luminance + Saturation - Luminance * Saturation;
            double p = 2 * Luminance - q;
            double h = Hue / 360.0;
            return Color.FromArgb(Channel(p, q, h + 1.0 / 3), Channel(p, q, h), Channel(p, q, h - 1.0 / 3));
        }

        private static int Channel(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            double value = t < 1.0 / 6 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2.0 / 3 ? p + (q - p) * (2.0 / 3 - t) * 6 : p;
            return (int)Math.Round(value * 255);
        }

        public override string ToString()
        {
            return $"H: {Hue:0} S: {Saturation:0.00} L: {Luminance:0.00}";
        }
    }
}
