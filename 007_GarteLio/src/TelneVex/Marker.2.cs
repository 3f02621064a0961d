using GarviZo;
using PririRen;

namespace TelneVex
{
    public class Marker : BasicLocation
    {
        public Marker()
        {
        }

        public Marker(BasicPoint p) : base(p)
        {
        }

        /// <summary>
        /// A point becomes a marker at that point.
        /// </summary>
        public static implicit operator Marker(BasicPoint p) => new Marker(p);
    }
}
