using System;
using System.Collections.Generic;
using System.Drawing;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A marked place: where it is meant to be (Origin) and, once found, where it was measured
    /// (Actual).
    /// </summary>
    [Serializable]
    public partial class BasicLocation
    {
        public BasicPoint Origin { get; set; }

        /// <summary>
        /// Null until the location is measured.
        /// </summary>
        public BasicPoint Actual { get; set; }

        public Color Color { get; set; }

        public BasicLocation() : this(new BasicPoint()) { }

        public BasicLocation(BasicPoint origin) { Origin = origin; }

        public void ClearActual() { Actual = null; }
    }

    public static class BasicLocationExtensions
    {
        /// <summary>
        /// Records the measured points: the i-th location gets the i-th point as its Actual.
        /// </summary>
        public static void SetPositions(this List<BasicLocation> locations, BasicPoint[] measured)
        {
            for (int i = 0; i < locations.Count && i < measured.Length; i++) locations[i].Actual = measured[i];
        }

        /// <summary>
        /// Where center goes when moved by the mean shift (Actual less Origin) of the measured
        /// locations; center itself when none is measured.
        /// </summary>
        public static BasicPoint GetMasterShiftPoint(this List<BasicLocation> locations, BasicPoint center)
        {
            BasicVector sum = BasicVector.Zero;
            int n = 0;
            foreach (BasicLocation l in locations)
            {
                if (l.Actual == null) continue;
                sum = sum + (l.Actual - l.Origin);
                n++;
            }
            return n == 0 ? center.Clone() : center + sum / n;
        }
    }
}
