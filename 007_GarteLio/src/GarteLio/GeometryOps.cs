using GarviZo;

namespace GarteLio
{
    /// <summary>
    /// Quick distance estimates used when laying out the check regions of a contour.
    /// </summary>
    public static class GeometryOps
    {
        /// <summary>
        /// Distance of the point from the origin measured along the direction (its projection on
        /// the unit direction); negative when the point lies behind the origin.
        /// </summary>
        public static double EstimateWeightedDistance(BasicPoint point, BasicVector direction)
        {
            return (point - BasicPoint.ORIGIN).Dot(direction.Normalized());
        }
    }
}
