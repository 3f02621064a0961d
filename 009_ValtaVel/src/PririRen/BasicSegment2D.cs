using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A frame at a point of a curve: AxisX along the curve, AxisY across it (its normal).
    /// </summary>
    public class BasicSegment2D
    {
        public BasicSegment2D(BasicPoint origin, BasicVector axisX, BasicVector axisY)
        {
            Origin = origin;
            AxisX = axisX;
            AxisY = axisY;
        }

        public BasicPoint Origin { get; }
        public BasicVector AxisX { get; }
        public BasicVector AxisY { get; }
    }
}
