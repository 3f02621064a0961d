/*
 * Splits a nesting contour into pieces along straight seams and lets the seamed part act like one
 * contour that draws, picks and moves through its pieces. Each seam cuts along the line from the
 * start to the end of its first geometry. Every change to the seam list rebuilds the pieces from
 * scratch: the whole outline is cloned as one piece, then each seam in order splits the first
 * piece whose outline it crosses on two edges. The pieces share the parent's working transform.
 * Seams are stored in XML, while the pieces are always derived from the seams and the outline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;

using GarviZo;
using GarviZo.Unit;
using PririRen;
using ValtaVel;
using CalvoTia;
using System.Runtime.CompilerServices;

namespace GarteLio
{
    /// <summary>
    /// A contour carrying a list of seams and the pieces they cut. While it has no pieces it
    /// behaves as its base outline; once it has pieces, drawing, filling, line tests and texture go
    /// through them instead.
    /// </summary>
    public class SeamNestContour : NestContour
    {
        public bool NoSeamChildren { get; } = true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeamNestContour()
            : base()
        {
            // The pieces follow the seams, also when a seam change is undone or redone.
            seams.ListChanged += () => RebuildSeamChildren(true);
        }
        /// <summary>
        /// The seam list starts empty here, whatever the base constructor copies from the cloned
        /// contour, and it gets the same rebuild hook as the default constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeamNestContour(NestContour cloned)
            : base(cloned)
        {
            seams.ListChanged += () => RebuildSeamChildren(true);
        }

        /// <summary>
        /// The seams in the order they are applied; a seam only cuts pieces made by the seams
        /// before it.
        /// </summary>
        private StateTrackingList<DynamicSeamGeometry> seams = new StateTrackingList<DynamicSeamGeometry>();
        /// <summary>
        /// Derived from the seams by RebuildSeamChildren, which clears and refills this list.
        /// </summary>
        private StateTrackingList<SeamChild> seamChildren = new StateTrackingList<SeamChild>();

        /// <summary>
        /// The line a seam cuts along: the first piece of its geometry, from its start to its end.
        /// </summary>
        private static BasicLine SeamLine(DynamicSeamGeometry seam)
        {
            // Only the first decomposed piece counts, so a seam with several pieces cuts along the
            // chord of its first piece alone.
            IBasicGeometry centre = seam.Decompose()[0];
            return new BasicLine(centre.StartPoint, centre.EndPoint);
        }

        /// <summary>
        /// Where the cut's line crosses the edge (its tessellation), or null.
        /// </summary>
        private static BasicPoint Crossing(IBasicGeometry edge, BasicLine cut)
        {
            BasicTesselation t = new BasicTesselation();
            edge.Tessellate(t);
            // Each consecutive pair of tessellation points is a short segment; the first segment
            // the line meets is the one used.
            for (int i = 0; i + 1 < t.Points.Count; i++)
            {
                BasicLine piece = new BasicLine(t.Points[i], t.Points[i + 1]);
                // The distance check keeps only intersection points that lie on the segment
                // itself, within 1e-9.
                if (piece.Intersect(cut, out BasicPoint p, false) && piece.DistanceTo(p) < 1e-9)
                    return p;
            }
            return null;
        }

        /// <summary>
        /// The edges the seam's line crosses, the two nearest the seam's middle on either side of
        /// it, in order round the outline.
        /// </summary>
        private static List<int> CrossedEdges(NestContour contour, DynamicSeamGeometry seam)
        {
            BasicLine cut = SeamLine(seam);
            BasicPoint middle = cut.PointAt(0.5);
            BasicVector along = cut.Vector;
            int before = -1, after = -1;
            double nearestBefore = double.MaxValue, nearestAfter = double.MaxValue;
            for (int i = 0; i < contour.Geometries.Count; i++)
            {
                BasicPoint p = Crossing(contour.Geometries[i], cut);
                // A crossing at an edge's end point is skipped, except on the last edge, so that a
                // vertex shared by two consecutive edges is counted once, on the edge that starts
                // there.
                if (p == null || (p.DistanceFrom(contour.Geometries[i].EndPoint) < 1e-9 && i + 1 < contour.Geometries.Count))
                    continue;
                // Signed distance of the crossing from the seam's middle, measured along the
                // seam's direction. For a seam from (0,0) to (10,0), the middle is (5,0), so a
                // crossing at (-2,0) gives -7 (before) and one at (12,0) gives 7 (after).
                double side = (p - middle).Dot(along);
                if (side < 0 && -side < nearestBefore) { nearestBefore = -side; before = i; }
                if (side >= 0 && side < nearestAfter) { nearestAfter = side; after = i; }
            }
            List<int> crossed = new List<int>();
            // Fewer than two indices come back when the line misses one side or meets the same
            // edge on both sides; ApplySeam skips such a piece.
            if (before >= 0 && after >= 0 && before != after)
            {
                // Sorting the two indices makes the entry edge the lower one, which is the order
                // SplitChild walks round the outline.
                crossed.Add(Math.Min(before, after));
                crossed.Add(Math.Max(before, after));
            }
            return crossed;
        }

        /// <summary>
        /// The parts of an edge before and after a point on it; null for a part of no length.
        /// </summary>
        private static void SplitEdge(IBasicGeometry edge, BasicPoint at, out IBasicGeometry before, out IBasicGeometry after)
        {
            // A point within 1e-9 of an end leaves that side with no part. The edge is broken only
            // when the point lies strictly inside it.
            before = at.DistanceFrom(edge.StartPoint) < 1e-9 ? null : edge.Clone();
            after = at.DistanceFrom(edge.EndPoint) < 1e-9 ? null : edge.Clone();
            if (before != null && after != null)
            {
                List<IBasicGeometry> parts = edge.Break(new List<BasicPoint> { at });
                before = parts[0];
                // The first and last parts of the break are used, so any middle parts the break
                // returns are dropped.
                after = parts[parts.Count - 1];
            }
        }

        // Used to track which child contours have been removed by a seam for proper undo/redo
        public StateTrackingList<int> DeletedChildren { get; set; } = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AllowInteraction()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static double PickSeamDistance(BasicPickVector pick, bool finalOrientation, DynamicSeamGeometry seam, NestContour contour)
        {
            // The distance from the pick to the nearest piece of the seam, in the contour's final
            // place when asked.
            BasicMatrix m = finalOrientation ? contour.WorkingTransform : null;
            // With no seam pieces the result stays at double.MaxValue.
            double distance = double.MaxValue;
            foreach (IBasicGeometry piece in seam.Decompose())
            {
                IBasicGeometry placed = m == null ? piece : piece.BuildTransformed(m);
                BasicPoint p = new BasicPoint(pick.startingPoint);
                // The distance is measured from the point that GetParameter leaves in p to the
                // original pick point.
                placed.GetParameter(ref p, true);
                distance = Math.Min(distance, p.DistanceFrom(pick.startingPoint));
            }
            return distance;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry PickSeam(BasicPickVector pick, bool finalOrientation, out double distance)
        {
            distance = double.MaxValue;
            IBasicGeometry ret = null;
            // The nearest seam wins; on a tie the earlier seam is kept because the comparison is
            // strict. With no seams it returns null and distance stays at double.MaxValue.
            foreach (DynamicSeamGeometry seam in seams.XMLElements)
            {
                double d = PickSeamDistance(pick, finalOrientation, seam, this);
                if (d < distance)
                {
                    distance = d;
                    ret = seam;
                }
            }
            return ret;
        }

        public override BasicMatrix WorkingTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.WorkingTransform;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The pieces move with the contour they were cut from.
                base.WorkingTransform = value;
                // Pieces get the same transform object as the parent, so they stay on top of it
                // when it is placed.
                foreach (SeamChild child in seamChildren.XMLElements)
                    child.Contour.WorkingTransform = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateNoteWorkingTransforms()
        {
            base.UpdateNoteWorkingTransforms();
            foreach (SeamChild child in seamChildren.XMLElements)
                child.Contour.UpdateNoteWorkingTransforms();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HasChild(int childID)
        {
            // Only pieces count as children here, matched by UniqueID.
            return seamChildren.XMLElements.Exists(child => child.Contour.UniqueID == childID);
        }

        [XmlIgnore]
        public override List<NestContour> Children
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new list on each call, so adding to it does not change the pieces.
                return seamChildren.XMLElements.ConvertAll(child => child.Contour);
            }
        }

        public StateTrackingList<SeamChild> SeamChildren
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return seamChildren;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                seamChildren = value;
            }
        }

        private StateTrackingList<DynamicSeamGeometry> Seams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return seams;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                seams = value;
            }
        }

        [XmlIgnore]
        public List<string> SeamIDs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // One entry per seam, in application order; a seam with a null ID gives a null
                // entry.
                return seams.XMLElements.ConvertAll(seam => seam.SeamID);
            }
        }

        [XmlArray("Seams")]
        public object[] XMLSeams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Written to XML under the element name "Seams"; the pieces themselves are not
                // serialized and are rebuilt on load.
                return seams.ToArray();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null gives an empty list, and any element that is not a DynamicSeamGeometry is
                // dropped by OfType.
                seams.XMLElements = value == null ? new List<DynamicSeamGeometry>() : new List<DynamicSeamGeometry>(System.Linq.Enumerable.OfType<DynamicSeamGeometry>(value));
                // Each loaded seam is re-owned by this contour before the pieces are rebuilt.
                seams.XMLElements.ForEach(seam => ((ObveRex.CompositeGeometry)seam).Owner = this);
                // Rebuilding here does not record the old piece IDs in DeletedChildren.
                RebuildSeamChildren();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RemoveEntities(BasicPlane p)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitEntities(int startIndex, int endIndex, int childIndex, List<IBasicGeometry> entities)
        {
            // The edges of the child from startIndex up to endIndex, going round past the end.
            List<IBasicGeometry> edges = seamChildren[childIndex].Contour.Geometries;
            // Copies edges from startIndex up to but not including endIndex, wrapping past the
            // end. With 5 edges, 3 to 1 copies edges 3, 4 and 0; equal indices copy nothing.
            for (int i = startIndex; i != endIndex; i = (i + 1) % edges.Count)
                entities.Add(edges[i].Clone());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSeam(DynamicSeamGeometry seam)
        {
            ((ObveRex.CompositeGeometry)seam).Owner = this;
            // Adding raises ListChanged, which rebuilds all pieces through the constructor hook.
            seams.Add(seam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ModifySeam(DynamicSeamGeometry before, DynamicSeamGeometry after)
        {
            ((ObveRex.CompositeGeometry)after).Owner = this;
            // Replacing the item in place keeps the seam's position in the application order.
            seams.ModifyItem(before, after);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSeam(DynamicSeamGeometry seam)
        {
            seams.Remove(seam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int NextChildID()
        {
            // The ID is one above the largest of this contour's UniqueID and all piece IDs. For
            // example, own ID 5 with pieces 6 and 9 gives 10, and with no pieces it gives 6.
            int id = UniqueID;
            foreach (SeamChild child in seamChildren.XMLElements)
                id = Math.Max(id, child.Contour.UniqueID);
            return id + 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearSeamChildren()
        {
            seamChildren.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySeam(DynamicSeamGeometry seam)
        {
            // The seam cuts the piece it crosses in two; the whole contour is the first piece.
            if (seamChildren.Count == 0)
            {
                // The starting piece is a clone of the outline edges, so later splits never change
                // this contour's own geometry.
                NestContour whole = new NestContour(Geometries.ConvertAll(g => g.Clone())) { UniqueID = NextChildID() };
                seamChildren.XMLElements.Add(new SeamChild(whole, new Set<string>()));
            }
            for (int i = 0; i < seamChildren.Count; i++)
            {
                NestContour contour = seamChildren[i].Contour;
                List<int> crossed = CrossedEdges(contour, seam);
                if (crossed.Count < 2)
                    continue;
                // Only the first piece the seam crosses is split, and the method returns straight
                // after, so a seam cuts at most one piece.
                SplitChild(contour, seam, crossed[0], crossed[1], out SeamChild first, out SeamChild second);
                // Both halves inherit the parent piece's seam IDs on top of the new seam's own; a
                // piece built without associations is treated as having none.
                foreach (string association in seamChildren[i].SeamAssociations ?? new Set<string>())
                {
                    first.SeamAssociations.Add(association);
                    second.SeamAssociations.Add(association);
                }
                // The first half keeps the split piece's ID. The second half gets a fresh ID,
                // worked out while the old piece is still in the list, so the fresh ID is above it
                // too.
                first.Contour.UniqueID = contour.UniqueID;
                second.Contour.UniqueID = NextChildID();
                // The two halves take the old piece's place, keeping the pieces in order round the
                // cuts.
                seamChildren.XMLElements[i] = first;
                seamChildren.XMLElements.Insert(i + 1, second);
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RebuildSeamChildren(bool saveDeletedChildren = false)
        {
            // The pieces are cut again from the whole contour, one seam after the other.
            if (saveDeletedChildren)
            {
                // The IDs of the pieces about to be discarded are appended, so repeated rebuilds
                // keep adding to the same list.
                DeletedChildren = DeletedChildren ?? new StateTrackingList<int>();
                foreach (SeamChild child in seamChildren.XMLElements)
                    DeletedChildren.Add(child.Contour.UniqueID);
            }
            ClearSeamChildren();
            // Seams are applied in list order, since each one cuts the pieces the earlier ones
            // left.
            foreach (DynamicSeamGeometry seam in seams.XMLElements)
                ApplySeam(seam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void SplitChild(NestContour contour, DynamicSeamGeometry seam, int startIndex, int endIndex, out SeamChild first, out SeamChild second)
        {
            // The seam enters the outline on edge startIndex and leaves it on edge endIndex: the
            // first piece runs from the entry round to the exit, the second from the exit round to
            // the entry, each closed along the seam.
            List<IBasicGeometry> edges = contour.Geometries;
            // Entry and exit are found by the same crossing test that CrossedEdges used to pick
            // these two edges.
            BasicLine cut = SeamLine(seam);
            BasicPoint entry = Crossing(edges[startIndex], cut), exit = Crossing(edges[endIndex], cut);
            // An entry or exit at an edge end leaves an empty part, which is left out below.
            SplitEdge(edges[startIndex], entry, out IBasicGeometry entryBefore, out IBasicGeometry entryAfter);
            SplitEdge(edges[endIndex], exit, out IBasicGeometry exitBefore, out IBasicGeometry exitAfter);

            List<IBasicGeometry> firstEdges = new List<IBasicGeometry>();
            if (entryAfter != null) firstEdges.Add(entryAfter);
            // Edges strictly between the entry and exit edges are cloned; the modulo lets the walk
            // wrap past the last edge.
            for (int i = (startIndex + 1) % edges.Count; i != endIndex; i = (i + 1) % edges.Count)
                firstEdges.Add(edges[i].Clone());
            if (exitBefore != null) firstEdges.Add(exitBefore);
            // Worked case: a square with edges 0 to 3 cut across edges 1 and 3 gives the first
            // piece the tail of 1, edge 2, the head of 3, then the line from the exit back to the
            // entry.
            firstEdges.Add(new BasicLine(exit.Clone(), entry.Clone()));

            List<IBasicGeometry> secondEdges = new List<IBasicGeometry>();
            if (exitAfter != null) secondEdges.Add(exitAfter);
            // For the same square, the second piece takes the tail of 3, edge 0 and the head of 1,
            // then the line from the entry to the exit, so the seam line is shared by both pieces
            // in opposite directions.
            for (int i = (endIndex + 1) % edges.Count; i != startIndex; i = (i + 1) % edges.Count)
                secondEdges.Add(edges[i].Clone());
            if (entryBefore != null) secondEdges.Add(entryBefore);
            secondEdges.Add(new BasicLine(entry.Clone(), exit.Clone()));

            Set<string> associations = new Set<string>();
            // A seam with no ID leaves the new pieces with no association of their own.
            if (seam.SeamID != null)
                associations.Add(seam.SeamID);
            first = new SeamChild(new NestContour(firstEdges), associations);
            second = new SeamChild(new NestContour(secondEdges), new Set<string>(new[] { associations }));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderSeam(IGeometryRenderer renderer, DynamicSeamGeometry seam, bool finalOrientation)
        {
            // The seam is drawn as a transformed copy only when the final orientation is asked for
            // and a transform is set; otherwise it is drawn in place.
            if (finalOrientation && WorkingTransform != null)
                renderer.Render(seam.BuildTransformed(WorkingTransform));
            else
                seam.Render(renderer);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderSeams(IGeometryRenderer renderer, bool finalOrientation)
        {
            foreach (DynamicSeamGeometry seam in seams.XMLElements)
                RenderSeam(renderer, seam, finalOrientation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderTexture(IGeometryRenderer renderer, System.Drawing.Color templateColor, bool skipTop = false)
        {
            // Textures come from the pieces alone; the base outline is not drawn here.
            foreach (SeamChild child in seamChildren.XMLElements)
                child.Contour.RenderTexture(renderer, templateColor, skipTop);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartTransaction(CompositeStateChange changeList)
        {
            // Seam edits join the same change list as the contour, so undoing them changes the
            // seam list and fires the rebuild.
            base.StartTransaction(changeList);
            seams.StartTransaction(changeList);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EndTransaction()
        {
            base.EndTransaction();
            seams.EndTransaction();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenderGhost(IGeometryRenderer renderer)
        {
            // Draws the base outline alone, unselected and without final position or margins;
            // pieces, seams and notes are left out.
            base.Render(renderer, false, false, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(IGeometryRenderer renderer, bool selected, bool finalPosition, bool margins)
        {
            // The pieces are drawn where there are any, then the seams that cut them.
            if (seamChildren.Count == 0)
                base.Render(renderer, selected, finalPosition, margins);
            // When there are pieces, the base outline is left out and the pieces are drawn
            // instead; seams and notes are drawn after them so they sit on top.
            foreach (SeamChild child in seamChildren.XMLElements)
                child.Contour.Render(renderer, selected, finalPosition, margins);
            RenderSeams(renderer, finalPosition);
            RenderNotes(renderer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<GartelioNote> GetNotes()
        {
            // The base notes come first, followed by each piece's notes in piece order.
            List<GartelioNote> notes = base.GetNotes();
            foreach (SeamChild child in seamChildren.XMLElements)
                notes.AddRange(child.Contour.GetNotes());
            return notes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RenderNotes(IGeometryRenderer renderer)
        {
            // Draws every note of the parent and of its pieces, as gathered by GetNotes.
            foreach (GartelioNote note in GetNotes())
                note.Render(renderer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool LineIntersects(BasicInfiniteLine l, bool useFinalOrientation)
        {
            // A seamed part is crossed where one of its pieces is.
            if (seamChildren.Count == 0)
                return base.LineIntersects(l, useFinalOrientation);
            // True when any piece is crossed; the base outline is not tested once pieces exist.
            return seamChildren.XMLElements.Exists(child => child.Contour.LineIntersects(l, useFinalOrientation));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderFill(IGeometryRenderer renderer, Color color, bool finalOrientation)
        {
            // The fill follows the same rule as Render: the base outline only when there are no
            // pieces.
            if (seamChildren.Count == 0)
                base.RenderFill(renderer, color, finalOrientation);
            foreach (SeamChild child in seamChildren.XMLElements)
                child.Contour.RenderFill(renderer, color, finalOrientation);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IBasicGeometry PickEntity(BasicPickVector pick, bool excludeHoles, out double distance, bool noSplitParentPicks)
        {
            // The pieces are picked first; the whole outline only when the parent may be picked.
            distance = double.MaxValue;
            IBasicGeometry ret = null;
            foreach (SeamChild child in seamChildren.XMLElements)
            {
                // Pieces are picked without the split-parent flag. On a tie the earlier candidate
                // wins because the comparison is strict.
                IBasicGeometry picked = child.Contour.PickEntity(pick, excludeHoles, out double d);
                if (picked != null && d < distance) { distance = d; ret = picked; }
            }
            // The base outline can still compete with the pieces unless noSplitParentPicks is set
            // and pieces exist.
            if (!noSplitParentPicks || seamChildren.Count == 0)
            {
                IBasicGeometry picked = base.PickEntity(pick, excludeHoles, out double d);
                if (picked != null && d < distance) { distance = d; ret = picked; }
            }
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GartelioNote PickNote(BasicPickVector pick, out double distance)
        {
            // A note from a piece replaces the base note only when it is strictly nearer.
            GartelioNote ret = base.PickNote(pick, out distance);
            foreach (SeamChild child in seamChildren.XMLElements)
            {
                GartelioNote picked = child.Contour.PickNote(pick, out double d);
                if (picked != null && d < distance) { distance = d; ret = picked; }
            }
            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Contains(GartelioNote note)
        {
            // A note belongs to this contour if the base owns it or any of its pieces does.
            return base.Contains(note) || seamChildren.XMLElements.Exists(child => child.Contour.Contains(note));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConvertInchToMM(double scaleFactor)
        {
            base.ConvertInchToMM(scaleFactor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // For example, "Seamed contour 7: 2 seams, 3 pieces".
            return "Seamed contour " + UniqueID + ": " + seams.Count + " seams, " + seamChildren.Count + " pieces";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlaceClonedSeamChild(DynamicSeamGeometry seam)
        {
            // Cuts one more seam into the current pieces without clearing them first.
            ApplySeam(seam);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSeamChildren(DynamicSeamGeometry seam)
        { RebuildSeamChildren(true); }

        /// <summary>
        /// Cumulative parameters run along the whole outline: geometry i covers i to i + 1, so
        /// the local t of a geometry is added to its index.
        /// </summary>
        public TParameter GetCumulativeT(IBasicGeometry geometry, TParameter t)
        {
            // For example, the geometry at index 2 with a local t of 0.25 gives 2.25.
            return new TParameter(Geometries.IndexOf(geometry) + t);
        }

        /// <summary>
        /// The outline geometry a cumulative parameter falls on (the last one for the very end).
        /// </summary>
        public IBasicGeometry GetBasicGeometryByCumT(TParameter t)
        {
            // The integer part picks the geometry, clamped to the valid range: with 4 geometries,
            // 2.25 gives index 2, 4.0 gives index 3, and any negative value gives 0.
            return Geometries[Math.Max(0, Math.Min(Geometries.Count - 1, (int)Math.Floor((double)t)))];
        }

        /// <summary>
        /// Cumulative parameter where an intersection meets the outline: its start, or its end
        /// when atEnd, on the nearest outline geometry within the tolerance, stepped holeDistance
        /// into the intersection (forward from the start, back from the end). Zero when it meets
        /// no geometry.
        /// </summary>
        public TParameter GetCumulative(ObveRex.CompositeGeometry intersection, bool atEnd, double tolerance, double holeDistance)
        {
            // The point is the start of the intersection's first geometry, or the end of its last
            // geometry when atEnd is set.
            BasicPoint point = atEnd ? intersection[intersection.Count - 1].EndPoint : intersection[0].StartPoint;
            for (int i = 0; i < Geometries.Count; i++)
            {
                IBasicGeometry geometry = Geometries[i];
                double t = geometry.GetParameter(point, true);
                // The first outline geometry whose nearest point lies within the tolerance is
                // used, even if a later one is nearer.
                if (geometry.ParametricPoint(new TParameter(t)).DistanceFrom(point) > tolerance)
                    continue;
                // The step converts holeDistance into a local parameter: a length of 10 with
                // holeDistance 2 gives a step of 0.2, and a zero-length geometry gives no step.
                double step = geometry.Length > 0 ? holeDistance / geometry.Length : 0;
                // The stepped local t is clamped to the range 0 to 1. For geometry 3 with t 0.5
                // and a step of 0.2, this gives 3.7 from the start, or 3.3 when atEnd is set.
                return new TParameter(i + Math.Max(0, Math.Min(1, atEnd ? t - step : t + step)));
            }
            return new TParameter(0);
        }

        /// <summary>
        /// The first piece the seams cut off; its outline stands for the seam's own.
        /// </summary>
        [XmlIgnore]
        public NestContour firstTrueChildContour
        {
            // Null when there are no pieces; otherwise the piece at the front of the list.
            get { return SeamChildren != null && SeamChildren.Count > 0 ? SeamChildren.ToArray()[0].Contour : null; }
        }

        // define a structure to hold our seam children and the list of associations with the dynamic seam geometry object
        public class SeamChild
        {
            /// <summary>
            /// The IDs of the seams that cut this piece, gathered as pieces are split again. This
            /// stays null when the piece is built with the parameterless or single-argument
            /// constructor.
            /// </summary>
            public Set<string> SeamAssociations { get; set; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SeamChild()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SeamChild(NestContour child)
            {
                Contour = child;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SeamChild(NestContour child, Set<string> associations)
            {
                Contour = child;
                SeamAssociations = associations;
            }

            /// <summary>
            /// The piece the seam cut off.
            /// </summary>
            public NestContour Contour { get; set; }
        }
    }
}
