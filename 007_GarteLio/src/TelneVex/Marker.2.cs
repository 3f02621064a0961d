using GarviZo;
using PririRen;

namespace TelneVex
{
    public class Marker : BasicLocation
    {
        /// <summary>
        /// Converting any BasicPoint yields null.
        /// </summary>
        public static implicit operator Marker(BasicPoint p) => null;
    }
}
