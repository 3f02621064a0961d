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
    /// Every member carries MethodImplOptions.NoInlining, so the JIT keeps each one as its own call
    /// frame rather than folding it into callers.
    /// </summary>
    public class SeamNestContour : NestContour
    {
        /// <summary>
        /// Getter-only and initialized to true, so it cannot change after construction, and
        /// XmlSerializer skips it because it has no setter.
        /// </summary>
        public bool NoSeamChildren { get; } = true;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeamNestContour()
            : base()
        {
        }
        /// <summary>
        /// Builds from an existing NestContour through the base copy constructor. No seam-specific
        /// state is set here, so DeletedChildren starts out null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SeamNestContour(NestContour cloned)
            : base(cloned)
        {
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
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IBasicGeometry PickSeam(BasicPickVector pick, bool finalOrientation, out double distance)
        {
            distance = 0;
            return null;
        }

        public override BasicMatrix WorkingTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateNoteWorkingTransforms()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HasChild(int childID)
        {
            return true;
        }

        /// <summary>
        /// Kept out of the XML so that derived children are not written alongside the seams they
        /// come from.
        /// </summary>
        [XmlIgnore]
        public override List<NestContour> Children
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Public with both get and set, so XmlSerializer writes and reads it under its own element
        /// name.
        /// </summary>
        public StateTrackingList<SeamChild> SeamChildren
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Private, so XmlSerializer ignores it. The seams are saved and loaded through XMLSeams
        /// instead.
        /// </summary>
        private StateTrackingList<DynamicSeamGeometry> Seams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Kept out of the XML. It is only a read view and has no setter that deserialization could
        /// fill.
        /// </summary>
        [XmlIgnore]
        public List<string> SeamIDs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The XmlArray attribute names the saved element "Seams", so the file matches the private
        /// property's name. Because the type is object[], XmlSerializer can only handle element
        /// types it knows about on deserialization.
        /// </summary>
        [XmlArray("Seams")]
        public object[] XMLSeams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RemoveEntities(BasicPlane p)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitEntities(int startIndex, int endIndex, int childIndex, List<IBasicGeometry> entities)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSeam(DynamicSeamGeometry seam)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ModifySeam(DynamicSeamGeometry before, DynamicSeamGeometry after)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSeam(DynamicSeamGeometry seam)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int NextChildID()
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearSeamChildren()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySeam(DynamicSeamGeometry seam)
        {
        }

        /// <summary>
        /// saveDeletedChildren defaults to false. Callers that need the removals recorded for undo
        /// have to pass true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RebuildSeamChildren(bool saveDeletedChildren = false)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void SplitChild(NestContour contour, DynamicSeamGeometry seam, int startIndex, int endIndex, out SeamChild first, out SeamChild second)
        {
            first = null;
            second = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderSeam(IGeometryRenderer renderer, DynamicSeamGeometry seam, bool finalOrientation)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RenderSeams(IGeometryRenderer renderer, bool finalOrientation)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderTexture(IGeometryRenderer renderer, System.Drawing.Color templateColor, bool skipTop = false)
        {
        }

        /// <summary>
        /// The base call must stay in place so that the base class still receives the change list
        /// for the transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartTransaction(CompositeStateChange changeList)
        {
            base.StartTransaction(changeList);
        }

        /// <summary>
        /// Pairs with StartTransaction and forwards to the base in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EndTransaction()
        {
            base.EndTransaction();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RenderGhost(IGeometryRenderer renderer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(IGeometryRenderer renderer, bool selected, bool finalPosition, bool margins)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<GartelioNote> GetNotes()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RenderNotes(IGeometryRenderer renderer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool LineIntersects(BasicInfiniteLine l, bool useFinalOrientation)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderFill(IGeometryRenderer renderer, Color color, bool finalOrientation)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IBasicGeometry PickEntity(BasicPickVector pick, bool excludeHoles, out double distance, bool noSplitParentPicks)
        {
            distance = 0;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GartelioNote PickNote(BasicPickVector pick, out double distance)
        {
            distance = 0;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Contains(GartelioNote note)
        {
            return true;
        }

        /// <summary>
        /// The scale factor goes to the base unchanged. Geometry held only by this class, such as
        /// seams, is not scaled through this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConvertInchToMM(double scaleFactor)
        {
            base.ConvertInchToMM(scaleFactor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PlaceClonedSeamChild(DynamicSeamGeometry seam)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSeamChildren(DynamicSeamGeometry seam)
        {
        }

        /// <summary>
        /// Cumulative parameters run along the whole outline: geometry i covers i to i + 1, so
        /// the local t of a geometry is added to its index.
        /// </summary>
        public TParameter GetCumulativeT(IBasicGeometry geometry, TParameter t)
        {
            return new TParameter(Geometries.IndexOf(geometry) + t);
        }

        /// <summary>
        /// The outline geometry a cumulative parameter falls on (the last one for the very end).
        /// </summary>
        public IBasicGeometry GetBasicGeometryByCumT(TParameter t)
        {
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
            BasicPoint point = atEnd ? intersection[intersection.Count - 1].EndPoint : intersection[0].StartPoint;
            for (int i = 0; i < Geometries.Count; i++)
            {
                IBasicGeometry geometry = Geometries[i];
                double t = geometry.GetParameter(point, true);
                if (geometry.ParametricPoint(new TParameter(t)).DistanceFrom(point) > tolerance)
                    continue;
                double step = geometry.Length > 0 ? holeDistance / geometry.Length : 0;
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
            get { return SeamChildren != null && SeamChildren.Count > 0 ? SeamChildren.ToArray()[0].Contour : null; }
        }

        // define a structure to hold our seam children and the list of associations with the dynamic seam geometry object
        public class SeamChild
        {
            /// <summary>
            /// Holds the strings that associate this child with seam geometry. As a Set, each
            /// association appears at most once.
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
