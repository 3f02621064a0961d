using System;
using System.Drawing;
using Imaging;

namespace GarteLio
{
    /// <summary>
    /// What the check of a target found: whether the target is where it was expected, where it is,
    /// and how strongly it stands out from its background (grey levels).
    /// </summary>
    public struct TargetConfirmationReport
    {
        public bool Successful { get; set; }
        public PointF FoundLocation { get; set; }
        public int Contrast { get; set; }
    }

    /// <summary>
    /// Finds calibration targets (dark marks on a light background) in an image.
    /// </summary>
    public static class TargetHelper
    {
        /// <summary>
        /// The least difference in grey level between a target and its background.
        /// </summary>
        public const int MinimumContrast = 64;

        /// <summary>
        /// The square of the given size centred on the point, cut to the image; clipped tells
        /// whether it had to be cut.
        /// </summary>
        public static Rectangle GetTarget(EditableBitmap image, Point center, out bool clipped, int size = 100)
        {
            Rectangle full = new Rectangle(center.X - size / 2, center.Y - size / 2, size, size);
            Rectangle area = Rectangle.Intersect(full, new Rectangle(0, 0, image.WidthPixels, image.HeightPixels));
            clipped = area != full;
            return area;
        }

        /// <summary>
        /// Looks for the target in a window around the location: the pixels darker than halfway
        /// between the darkest and the lightest are the target, and their centre is where it is. The
        /// target is confirmed when it stands out by MinimumContrast and its centre lies within a
        /// quarter of the window from the location.
        /// </summary>
        public static TargetConfirmationReport ConfirmTargetLocation(EditableBitmap image, CalibrationData2.CalibrationTarget target, PointF location, out PointF found, int window = 100)
        {
            found = location;
            Rectangle area = GetTarget(image, Point.Round(location), out _, window);
            if (area.Width <= 0 || area.Height <= 0)
            {
                return new TargetConfirmationReport { FoundLocation = location };
            }
            int[,] grey = new int[area.Width, area.Height];
            int min = 255, max = 0;
            for (int y = 0; y < area.Height; y++)
            {
                for (int x = 0; x < area.Width; x++)
                {
                    Color c = image.GetPixel(area.X + x, area.Y + y);
                    int g = (c.R * 299 + c.G * 587 + c.B * 114) / 1000;
                    grey[x, y] = g;
                    min = Math.Min(min, g);
                    max = Math.Max(max, g);
                }
            }
            int threshold = (min + max) / 2;
            double sumX = 0, sumY = 0;
            int count = 0;
            for (int y = 0; y < area.Height; y++)
            {
                for (int x = 0; x < area.Width; x++)
                {
                    if (grey[x, y] < threshold)
                    {
                        sumX += x;
                        sumY += y;
                        count++;
                    }
                }
            }
            if (count > 0)
            {
                found = new PointF(area.X + (float)(sumX / count), area.Y + (float)(sumY / count));
            }
            double distance = Math.Sqrt((found.X - location.X) * (found.X - location.X) + (found.Y - location.Y) * (found.Y - location.Y));
            return new TargetConfirmationReport
            {
                Successful = count > 0 && max - min >= MinimumContrast && distance <= window / 4.0,
                FoundLocation = found,
                Contrast = max - min
            };
        }
    }
}
