using PririRen;

namespace GarteLio
{
    public partial class NestContour
    {
        /// <summary>
        /// The zone the contour offers for placing things: its working bounds.
        /// </summary>
        public BoundingBox availableZone { get { return WorkingBounds; } }
    }
}
