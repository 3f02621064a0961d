using System;
using System.Collections.Generic;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// What a geometry gives when it is approximated for drawing: the points of a polyline that
    /// strays no further than Tolerance from it.
    /// </summary>
    [Serializable]
    public class BasicTesselation
    {
        public double Tolerance = 0.1;

        public List<BasicPoint> Points = new List<BasicPoint>();

        public BasicTesselation() { }

        public BasicTesselation(double tolerance) { Tolerance = tolerance; }

        /// <summary>
        /// Adds a point to the polyline; a point that ends where it already is, is dropped.
        /// </summary>
        public void AddPoint(BasicPoint p)
        {
            if (Points.Count > 0 && Points[Points.Count - 1].SameAs(p, 0)) return;
            Points.Add(p);
        }

        /// <summary>
        /// The direction the tessellation is viewed from.
        /// </summary>
        public BasicVector Facing;

        public BasicTesselation(BasicVector facing) { Facing = facing; }

        /// <summary>
        /// Filled polygons: the outline pieces and the inner cells, each with its fill colour.
        /// </summary>
        public List<BasicPointList> Border = new List<BasicPointList>();
        public List<BasicPointList> Cells = new List<BasicPointList>();
    }
}
