using System;

namespace PririRen
{
    /// <summary>
    /// An axis-aligned rectangle in the XY plane: corner (X, Y) and its Width and Height.
    /// </summary>
    [Serializable]
    public class BasicRectangle2D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }
}
