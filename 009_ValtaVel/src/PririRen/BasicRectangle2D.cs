using System;
using GarviZo;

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

        public BasicRectangle2D() { }

        public BasicRectangle2D(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public BasicPoint Min { get { return new BasicPoint(Math.Min(X, X + Width), Math.Min(Y, Y + Height)); } }

        public BasicPoint Max { get { return new BasicPoint(Math.Max(X, X + Width), Math.Max(Y, Y + Height)); } }

        public bool Contains(BasicPoint p)
        {
            BasicPoint min = Min, max = Max;
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
    }
}
