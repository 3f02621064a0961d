using System.Collections.Generic;
using GarteLio;
using GarviZo;
using PririRen;

namespace Desktop.Tests
{
    /// <summary>
    /// Rectangles for the layout tests.
    /// </summary>
    static class TestShapes
    {
        /// <summary>
        /// The four sides of a rectangle, counter-clockwise from its first corner.
        /// </summary>
        public static List<IBasicGeometry> Sides(double x0, double y0, double x1, double y1)
        {
            return new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(x0, y0), new BasicPoint(x1, y0)),
                new BasicLine(new BasicPoint(x1, y0), new BasicPoint(x1, y1)),
                new BasicLine(new BasicPoint(x1, y1), new BasicPoint(x0, y1)),
                new BasicLine(new BasicPoint(x0, y1), new BasicPoint(x0, y0)),
            };
        }

        /// <summary>
        /// A rectangular part.
        /// </summary>
        public static NestContour Part(double x0, double y0, double x1, double y1)
        {
            return new NestContour(Sides(x0, y0, x1, y1));
        }
    }
}
