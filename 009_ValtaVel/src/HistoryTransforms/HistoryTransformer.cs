/*
 * Moves a set of coordinate-system frames by one rigid transform. Translate and Rotate only build
 * a matrix and hand it to Transform, which premultiplies each frame in the list.
 */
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
        /// Transform treats a null list as empty, so calls made while this is null change nothing.
        /// </summary>
        List<HistoryCoordinateSystem> historyCoordinateSystems = null; 
        /// <summary>
        /// Applies the transform to every coordinate system kept.
        /// </summary>
        public void Transform(BasicMatrix xform)
        {
            foreach (HistoryCoordinateSystem system in historyCoordinateSystems ?? new List<HistoryCoordinateSystem>())
                system.Frame = xform * system.Frame;
        }
        public void Translate(BasicVector offset) { Transform(BasicMatrix.MakeTranslation(offset)); }
        public void Rotate(BasicPoint origin, BasicVector axis, Unit.Degree angle)
        {
            // Rotates about a point rather than the world origin: move origin to zero, rotate,
            // then move back. The origin itself maps back to the origin, so it stays fixed.
            Transform(BasicMatrix.MakeTranslation(origin.x, origin.y, origin.z) * BasicMatrix.CreateAngleAxis(angle.Datum, axis.x, axis.y, axis.z) * BasicMatrix.MakeTranslation(-origin.x, -origin.y, -origin.z));
        }
    }
}
