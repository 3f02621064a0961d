using System.Collections.Generic;

using FenreLor;
using PririRen;

namespace GarteLio.GallevanDatabase
{
    public partial class Slab
    {
        /// <summary>
        /// The closed outline of a box: its four corners counter-clockwise from the minimum, then
        /// the minimum again.
        /// </summary>
        public static List<ContourPoint> PathArray(BoundingBox box)
        {
            return new List<ContourPoint>
            {
                new ContourPoint(box.min.x, box.min.y),
                new ContourPoint(box.max.x, box.min.y),
                new ContourPoint(box.max.x, box.max.y),
                new ContourPoint(box.min.x, box.max.y),
                new ContourPoint(box.min.x, box.min.y)
            };
        }
    }
}
