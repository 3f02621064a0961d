using System;
using System.Drawing;

namespace GarviZo
{
    /// <summary>
    /// Colours made up on the spot, as for marking traces.
    /// </summary>
    public static class RGB
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// A random colour of the light half of each channel, so it shows on dark images.
        /// </summary>
        public static Color RandomLightColor()
        {
            lock (random)
            {
                return Color.FromArgb(random.Next(128, 256), random.Next(128, 256), random.Next(128, 256));
            }
        }
    }
}
