using System.Drawing;

namespace ValtaVel
{
    public static class ColorExtensions
    {
        /// <summary>
        /// False for an empty or fully transparent colour, which draws nothing.
        /// </summary>
        public static bool HasColor(this Color c) { return c.A != 0; }
    }
}
