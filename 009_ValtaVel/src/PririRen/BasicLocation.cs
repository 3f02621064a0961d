using System;
using System.Drawing;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// A marked place: where it is meant to be (Origin) and, once found, where it was measured
    /// (Actual).
    /// </summary>
    [Serializable]
    public class BasicLocation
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
}
