using GarteLio;

namespace TelneVex
{
    /// <summary>
    /// The cut class of a contour: an inner cut (a cutout) lies in another contour.
    /// </summary>
    internal static class CutClassHelper
    {
        public static bool IsInnerCut(NestContour contour)
        {
            return contour.parent != null;
        }

        /// <summary>
        /// Switches whether other contours may cross the contour's kerf: an uncrossable contour
        /// becomes crossable and a crossable or free one uncrossable.
        /// </summary>
        public static void ToggleKerf(NestContour contour)
        {
            contour.Crossing = contour.Crossing == CrossingType.Uncrossable ? CrossingType.Crossable : CrossingType.Uncrossable;
        }
    }
}
