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
        /// <summary>
        /// False for no model, or one already in the group.
        /// </summary>
        public bool Add(AbstractInteractiveGeometryModel model)
        {
            if (model == null || _Member.Contains(model))
                return false;
            _Member.Add(model);
            return true;
        }
        public void Clear()
        {
            _Member.Clear();
        }
        public int Count { get { return _Member.Count; } }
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
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
                member.AddToBounds(b);
        }
        public override void ProcessPotentialInteractionChanges(string change)
        {
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
                member.ProcessPotentialInteractionChanges(change);
        }
        /// <summary>
        /// The first member's pick that hits; a bad pick when none does.
        /// </summary>
        public override Pick CalculateCurrentPick()
        {
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
            {
                Pick pick = member.CalculateCurrentPick();
                if (pick.Valid)
                    return pick;
            }
            return Pick.BadPick;
        }
        /// <summary>
        /// Useful function that avoids me passing through the specialization index
        /// </summary>
        /// <summary>
        /// Turns the whole group in the plane, about the centre of its bounds.
        /// </summary>
        public void Rotate(Degree angle)
        {
            if (_Member.Count == 0)
                return;
            BoundingBox b = new BoundingBox();
            AddToBounds(b);
            Rotate(b.Centroid, BasicVector.UnitZ, angle);
        }
        public override void Transform(BasicMatrix xform)
        {
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
                member.Transform(xform);
        }
        public override void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Degree angle)
        {
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
                member.Rotate(rotationCenter, rotateOn, angle);
        }
        public override void Translate(BasicVector vector)
        {
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
                member.Translate(vector);
        }
        public override void Reset()
        {
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
                member.Reset();
        }
        /// <summary>
        /// A pick hits the group when it hits any member.
        /// </summary>
        public override bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false)
        {
            foreach (AbstractInteractiveGeometryModel member in MemberIterator())
                if (member.Contains(pick, ignoreCoordinateSystem))
                    return true;
            return false;
        }
        #endregion
    }
}
