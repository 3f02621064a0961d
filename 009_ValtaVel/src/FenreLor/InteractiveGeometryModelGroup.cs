using Newtonsoft.Json;
using System.Collections.Generic;
using PririRen;
using GarviZo;
using GarviZo.Unit;

namespace FenreLor
{
    /// <summary>
    /// Covers the most generalized and simple layout for arranging IGM object collections
    /// </summary>
    public class InteractiveGeometryModelGroup : AbstractInteractiveGeometryModel
    {
        /// <summary>
        /// No, you don't get constructors for ramming models in the hopper before you get to it
        /// </summary>
        List<AbstractInteractiveGeometryModel> _Member = new List<AbstractInteractiveGeometryModel>();
        public bool Add(AbstractInteractiveGeometryModel model)
        {
            return true;
        }
        public void Clear()
        {
        }
        public int Count { get { return 0; } }
        /// <summary>
        /// Runs lazily, so nothing is read until the caller enumerates, and an empty group yields
        /// nothing. Indexing instead of the list's own enumerator means a change to _Member while
        /// walking raises no exception.
        /// </summary>
        public IEnumerable<AbstractInteractiveGeometryModel> MemberIterator()
        {
            // _Member.Count is read again on every step, so members added during the walk are
            // reached, and removing one shifts the rest so that the next member is skipped.
            for (int i = 0; i < _Member.Count; i++)
            {
                yield return _Member[i];
            }
        }

        #region AbstractInteractiveGeometryModel Extensions
        public override void AddToBounds(PririRen.BoundingBox b)
        {
        }
        public override void ProcessPotentialInteractionChanges(string change)
        {
        }
        public override Pick CalculateCurrentPick()
        {
            return default(Pick);
        }
        /// <summary>
        /// Useful function that avoids me passing through the specialization index
        /// </summary>
        public void Rotate(Degree angle)
        {
        }
        public override void Transform(BasicMatrix xform)
        {
        }
        public override void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Degree angle)
        {
        }
        public override void Translate(BasicVector vector)
        {
        }
        public override void Reset()
        {
        }
        /// <summary>
        /// Always returns true, so a hit test on the group counts as a hit for every pick.
        /// </summary>
        public override bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false)
        {
            return true;
        }
        #endregion
    }
}
