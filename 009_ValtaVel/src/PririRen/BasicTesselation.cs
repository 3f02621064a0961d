using System;
using System.Collections.Generic;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// What a geometry gives when it is approximated for drawing: the points of its polylines,
    /// one list per run, and any triangles of its faces.
    /// </summary>
    [Serializable]
    public class BasicTesselation
    {
        /// <summary>
        /// The largest distance the approximation may stray from the true geometry.
        /// </summary>
        public double Tolerance = 0.1;

        public List<List<BasicPoint>> Polylines = new List<List<BasicPoint>>();

        public List<BasicTriangle> Triangles = new List<BasicTriangle>();

        public BasicTesselation() { }

        public BasicTesselation(double tolerance) { Tolerance = tolerance; }

        /// <summary>
        /// Adds a point to the current run; a point that ends where the run already is, is dropped.
        /// </summary>
        public void AddPoint(BasicPoint p)
        {
            if (Polylines.Count == 0) Polylines.Add(new List<BasicPoint>());
            List<BasicPoint> run = Polylines[Polylines.Count - 1];
            if (run.Count > 0 && run[run.Count - 1].SameAs(p, 0)) return;
            run.Add(p);
        }

        /// <summary>
        /// Starts a new run, so the next point is not joined to the last one.
        /// </summary>
        public void Break()
        {
            if (Polylines.Count == 0 || Polylines[Polylines.Count - 1].Count > 0) Polylines.Add(new List<BasicPoint>());
        }

        public void AddTriangle(BasicTriangle t) { Triangles.Add(t); }

        public void Clear()
        {
            Polylines.Clear();
            Triangles.Clear();
        }
    }
}
