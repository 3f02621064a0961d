using System.Collections.Generic;
using System.Drawing;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A polyline or polygon of points, with the colour it is filled in when drawn.
    /// </summary>
    public class BasicPointList : List<BasicPoint>
    {
        public Color FillColor { get; set; }

        public BasicPointList() { }

        public BasicPointList(IEnumerable<BasicPoint> points) : base(points) { }
    }
}
