/*
 * Keeps the ordered list of picks a tool works with, a stack of earlier lists for saving and
 * restoring them, two spare pick slots and the handler the picks go to. Picks enter through
 * InsertPick, AddPick, AddContour or the LastPick setter and stay in arrival order. All of these
 * except the LastPick setter raise OnPickAdded once per pick, while removals raise nothing.
 * PushAll and PopAll swap the whole list, so a reference taken from Picks before a swap keeps
 * pointing at the old list. The contour methods read and change the owner container carried on
 * each pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;


using PririRen;
using GarviZo;
using GarviZo.Unit;

namespace FenreLor
{
    public partial class PickList
    {
        private List<Pick> _picks;
        private Pick _potentialPick1;
        private Pick _potentialPick2;

        /// <summary>
        /// Each entry is a whole earlier pick list saved by PushAll, with the most recently saved
        /// one on top.
        /// </summary>
        private Stack<List<Pick>> pickStowage;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PickList()
        {
            _picks = new List<Pick>();
            pickStowage = new Stack<List<Pick>>();
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it skip OnPickAdded.
        /// </summary>
        public List<Pick> Picks { [MethodImpl(MethodImplOptions.NoInlining)] get { return _picks; } }

        /// <summary>
        /// The model the picks are made in (set by the view that picks); a tool that removes what
        /// was picked removes it from there.
        /// </summary>
        public object Owner { get; set; }

        /// <summary>
        /// The picked elements in pick order: each pick's object, else its element.
        /// </summary>
        public List<object> PickedElementList { [MethodImpl(MethodImplOptions.NoInlining)] get { return _picks.Select(pick => pick.unknownObject ?? pick.entity).ToList(); } }
        public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return _picks.Count; } }

        /// <summary>
        /// Stored and returned as is. Until set, they hold default(Pick), which has no entity and
        /// view 0, not BadPick.
        /// </summary>
        public Pick PotentialPick1 { [MethodImpl(MethodImplOptions.NoInlining)] get { return (_potentialPick1); } 
            [MethodImpl(MethodImplOptions.NoInlining)] set { _potentialPick1 = value; } }
        public Pick PotentialPick2 { [MethodImpl(MethodImplOptions.NoInlining)] get { return (_potentialPick2); } 
            [MethodImpl(MethodImplOptions.NoInlining)] set { _potentialPick2 = value; } }

        private HandlePick _pickHandler;
        public HandlePick PickHandler { [MethodImpl(MethodImplOptions.NoInlining)] get { return _pickHandler; } 
            [MethodImpl(MethodImplOptions.NoInlining)] set { _pickHandler = value; } }

        public event PickChangedHandler OnPickChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FirePickChanged()
        {
            if (OnPickChanged != null)
            {
                OnPickChanged(this, new EventArgs());
            }
        }

        public event PickAddedHandler OnPickAdded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FirePickAdded(Pick p)
        {
            if (OnPickAdded != null)
            {
                OnPickAdded(p);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InsertPick(Pick pick)
        {
            _picks.RemoveAll(pk => pk.entity == pick.entity && pk.entityT == pick.entityT);
            _picks.Add(pick);
            FirePickAdded(pick);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddPick(Pick pick)
        {
            // Appends even if an equal pick is already present, unlike InsertPick.
            _picks.Add(pick);
            FirePickAdded(pick);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddPick(IBasicGeometry entity, TParameter entityT, ITransformableGeometricContainer parent, BasicPickVector pickVector, int view)
        {
            Pick newPick = new Pick(entity, entityT, parent, pickVector, view);
            _picks.Add(newPick);
            FirePickAdded(newPick);
            return true;
        }

        /// <summary>
        /// An empty list yields BadPick rather than throwing.
        /// </summary>
        public Pick FirstPick { [MethodImpl(MethodImplOptions.NoInlining)] get { return _picks.Count > 0 ? _picks.First() : Pick.BadPick; } }
        public Pick LastPick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _picks.Count > 0 ? _picks.Last() : Pick.BadPick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting appends instead of replacing the last pick, and it raises no
                // OnPickAdded.
                _picks.Add(value);
            }
        }
        /// <summary>
        /// When there are picks but none carries an entity, FindLast returns default(Pick) rather
        /// than BadPick.
        /// </summary>
        public Pick LastEntityPick { [MethodImpl(MethodImplOptions.NoInlining)] get { return _picks.Count > 0 ? _picks.FindLast(pk => pk.entity != null) : Pick.BadPick; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PushAll()
        {
            // The current list object itself is stored and replaced by an empty one, and the
            // handler is reset to the default. PopAll later brings the list back but leaves the
            // handler as it is. Example: with [a, b], PushAll gives [], adding c gives [c], and
            // PopAll gives [a, b], so c is gone.
            pickStowage.Push(Picks);
            _picks = new List<Pick>();
            _pickHandler = SetPickHandler.defaultPickHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PopAll()
        {
            // With nothing saved, the current list stays as it is.
            if (pickStowage.Count > 0)
            {
                _picks = pickStowage.Pop();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            Picks.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearEdgePicks()
        {
            // Removes every pick whose nonEdgePick flag is set; the rest keep their order.
            Picks.RemoveAll(p => p.nonEdgePick);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RejectLastPick()
        {
                        // Drops only the newest pick and leaves an empty list alone.
                        if (Picks.Count > 0)
                Picks.RemoveAt(Picks.Count - 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsContourSelected(ITransformableGeometricContainer item)
        {
            // Compares by reference and also matches picks that carry an entity on that owner, not
            // only those made by AddContour.
            foreach (Pick pick in _picks)
                if (pick.contour == item)
                    return true;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetContourCount()
        {
            // Counts picks, not distinct owners. Two picks on owner A and one on B give 3, while
            // GetContours gives [A, B].
            return _picks.Count(pick => pick.contour != null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ITransformableGeometricContainer> GetContours()
        {
            var items = new List<ITransformableGeometricContainer>();

            foreach (Pick pick in _picks)
            {
                // Contains keeps each owner once, in the order of its first pick.
                if (pick.contour != null && !items.Contains(pick.contour))
                    items.Add(pick.contour);
            }

            return items;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddContour(ITransformableGeometricContainer item)
        {
            // Builds a contour-only pick: a zero-length vector at the origin, selection flags, no
            // view and no entity. This is the shape RemoveContour matches.
            Pick p = new Pick(new BasicPickVector(BasicPoint.ORIGIN, BasicPoint.ORIGIN), InteractionFlags.Selection, InteractionViews.None);
            p.contour = item;
            AddPick(p);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveContour(ITransformableGeometricContainer item)
        {
            // Only picks without an entity are removed, so an entity pick on the same owner stays
            // and IsContourSelected can still report that owner.
            _picks.RemoveAll(pk => pk.entity == null && pk.contour == item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsContour(ITransformableGeometricContainer item)
        {
            var contours = GetContours();
            return contours.Contains(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NeutralizePicks()
        {
            if(Picks==null)
                return;

            bool reconstruct = false;
            foreach(Pick p in Picks)
            {
                // Each owner's markers are reset. Owners are reference objects, so this changes
                // them even though p is a struct copy.
                if(p.contour !=null)
                {
                    reconstruct=true;

                    if (p.entity != null)
                        p.entity.oldMarker = TParameter.NaN;

                    p.contour.oldMarker =
                        BasicPoint.INVALID;

                    p.contour.mouseMarker =
                        BasicPoint.INVALID;

                    p.contour.parameterMarker = TParameter.NaN;

                    if(p.entity!=null)
                    {
                        // The picked entity is detached from its owner. The owner's line list is
                        // then emptied and the owner is marked uncomputed before Recompute
                        // rebuilds it.
                        p.contour.DetachEntity(p.entity);

                        //these 3 lines only apply to GeometricContainer
                        p.contour.lines =
                          new List<IGeometry>();

                        p.contour.SetComputed(false);

                        p.contour.Recompute();
                    }
                }
            }

            // Each pick is re-added in its old order, which raises OnPickAdded for every one, so
            // listeners see the whole list again after the owners changed.
            if(reconstruct)
            {
                Pick[] picks = Picks.ToArray();
                Picks.Clear();
                foreach (Pick p in picks)
                {
                    AddPick(p);
                }
            }
        }
    }
}
