using System.Collections.Generic;
using ObveRex;
using GarviZo;
using System.Windows.Forms;
using Unit = GarviZo.Unit;


namespace HistoryTransforms
{
    class HistoryTransformer
    {
        /// <summary>
        /// Starts null, so code reading it must allocate or check first.
        /// </summary>
        List<HistoryCoordinateSystem> historyCoordinateSystems = null; 
        public void Transform(BasicMatrix xform) {}
        public void Translate(BasicVector offset) {}
        /// <summary>
        /// The angle is typed Unit.Degree, so it is in degrees.
        /// </summary>
        public void Rotate(BasicPoint origin, BasicVector axis, Unit.Degree angle) {}
    }
}
