/*
 * Models a placeable outline that extends Contour with child contours, notes, check regions and
 * geometry that travels with it, plus a preview transform and a working transform kept apart from
 * the stored geometry. A preview transform is built up by SetPreviewTransform and
 * TransformPreview, then baked in by ApplyPreviewTransform through Transform, which moves the note
 * anchors along with the outline. The working transform is baked in by CommitTransform or
 * ApplyWorkingTransform, which then hands the current working transform to every note. Notes live
 * in a state-tracking list, so edits made between StartTransaction and EndTransaction can be
 * undone. Contours order by area, largest first, and compare equal only when they are the same
 * object.
 */
using PririRen;
using GarviZo;
using ObveRex;
using FenreLor;
using ValtaVel;
using CalvoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using GarviZo.Unit;

namespace GarteLio
{
    using Color = System.Drawing.Color;

	[XmlInclude(typeof(Note))]
    [XmlInclude(typeof(GartelioNote))]
    public partial class NestContour : Contour, IComparable
	{
        /// <summary>
        /// Listeners receive the contour whose children changed; FireChildrenModified raises the
        /// event with this contour as sender and does nothing when no handler is attached.
        /// </summary>
        public delegate void OnChildrenModified(NestContour sender);
		public event OnChildrenModified ChildrenModified;
		protected void FireChildrenModified()
		{
			if (ChildrenModified != null)
				ChildrenModified(this);
		}
		#region TEMP SPREADSHEET
		/// <summary>
		/// Returns the largest of the four values, but never less than zero, since max starts at 0:
		/// (-1, -2, 3, 2) gives 3, and four negatives give 0.
		/// </summary>
		private Double FindMaxAssy(Double a, Double b, Double c, Double d)
		{
			Double max = 0;
			if (a > max) max = a;
			if (b > max) max = b;
			if (c > max) max = c;
			if (d > max) max = d;
			return max;
		}
		[XmlIgnore]
		public double OvertravelLength { get; private set; }
		/// <summary>
		/// Builds an entry region behind the centre and an exit region ahead of it, along
		/// travelDirection. Each reaches half the bounding length plus the travel distance plus
		/// half the bounding width plus the tolerance; for example 100, 10, 40 and 1 give 50 + 10 +
		/// 20 + 1 = 81. A region is made only when the weighted distance estimated from the centre
		/// in that direction is at most this reach; otherwise its out parameter stays null.
		/// </summary>
		private static void FindIntersection(BasicVector travelDirection, BasicPoint workingCenter, double boundingLength, double boundingWidth, double travelDistance, double tolerance, out Region entry, out Region exit)
        {
			entry = null;
			exit = null;
			// find entry
			if ((entry == null) && (GeometryOps.EstimateWeightedDistance(workingCenter, travelDirection * -1) - boundingLength / 2 - travelDistance - boundingWidth / 2 - tolerance <= 0))
			{
				// The entry region is built on the reversed direction and takes false as its first
				// argument, where the exit region takes true.
				entry = new Region(false, null, null, travelDirection * -1, workingCenter, boundingLength / 2 + travelDistance + boundingWidth / 2 + tolerance);
			}
			if ((exit == null) && (GeometryOps.EstimateWeightedDistance(workingCenter, travelDirection) - boundingLength / 2 - travelDistance - boundingWidth / 2 - tolerance <= 0))
			{
				exit = new Region(true, null, null, travelDirection, workingCenter, boundingLength / 2 + travelDistance + boundingWidth / 2 + tolerance);
			}
		}
		private void AddCheckRegions(IBasicGeometry entity, Region entry, Region exit, Region left, Region right)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void GetCheckDistances(out double entryLength, out double exitLength, out double leftLength, out double rightLength)
		{
			#region TEMP SPREADSHEET
			entryLength = 0;
			exitLength = 0;
			leftLength = 0;
			rightLength = 0;
			return;
			#endregion
		}
		#endregion
		/// <summary>
		/// Returns the live list, not a copy, so callers that change it change the contour's check
		/// regions.
		/// </summary>
		[XmlIgnore]
		public List<Region> CheckGeometry
		{
			get
			{
				#region TEMP SPREADSHEET
				return checkGeometry;
				#endregion
			}
		}
		public bool CreateCheckGeometryOnCorners()
		{
			#region TEMP SPREADSHEET
			return true;
			#endregion
		}
		/// <summary>
		/// Appends the given elements to the live tag-along list.
		/// </summary>
		public void AddTagalongGeometry(List<IBasicGeometry> geometryList)
		{
			#region TEMP SPREADSHEET
			tagalongGeometry.AddRange(geometryList);
			#endregion
		}
		[XmlIgnore]
		public List<IBasicGeometry> TagalongGeometry
		{
			get
			{
				#region TEMP SPREADSHEET
				return tagalongGeometry;
				#endregion
			}
			set
			{
				#region TEMP SPREADSHEET
				// A null assignment leaves an empty list, so the getter never returns null after
				// this setter runs.
				tagalongGeometry = value ?? new List<IBasicGeometry>();
				#endregion
			}
		}
		/// <summary>
		/// The XML-serialized view of the tag-along geometry: reading gives a snapshot array, and
		/// writing keeps only the elements that implement IBasicGeometry, dropping the rest without
		/// error; null gives an empty list.
		/// </summary>
		[XmlArray("Tagalong")]
		public Object[] XMLTagalongElements
		{
			get
			{
				#region TEMP SPREADSHEET
				return tagalongGeometry.ToArray();
				#endregion
			}
			set
			{
				#region TEMP SPREADSHEET
				tagalongGeometry = value == null ? new List<IBasicGeometry>() : value.OfType<IBasicGeometry>().ToList();
				#endregion
			}
		}
        public virtual string SourceDigitalTemplate { get { return null; } set { } }
		public SawParameters CurrentSaw { get; set; }
        /// <summary>
        /// Matches children by UniqueID, not by reference, so a different object carrying the same
        /// ID also counts.
        /// </summary>
        public virtual bool HasChild(int childID) { return children.Any(child => child.UniqueID == childID); }
        [XmlIgnore]
        public virtual List<NestContour> Children { get { return children; } }
        /// <summary>
        /// Each member's underlying value is the code of its character, so casting a 'F' or 'R'
        /// character to this type gives Finish or Rough.
        /// </summary>
        public enum RoughSurfaceType
        {
            Nothing = ' ',
			Finish = 'F',
            Rough = 'R'

        }
        public RoughSurfaceType RoughSurfaces { get; set; }
        #region Sorting Interaction Handlers
		/// <summary>
		/// Constructs a new Contour
		/// </summary>
		public NestContour() : base()
		{
			// Every constructor sets children, so the Children getter does not return null for a
			// freshly constructed contour.
			children = new List<NestContour>();
		}
        /// <summary>
        /// Constructs a new Contour from a list of geometry
        /// </summary>
        /// <param name="contourElements"></param>
        public NestContour(List<IBasicGeometry> contourElements) : base(contourElements)
		{
			children = new List<NestContour>();
		}

		/// <summary>
		/// Constructs a new Contour from a Basic Contour
		/// </summary>
		/// <param name="cloned"></param>
		public NestContour(NestContour cloned)
			: base(cloned)
		{
			// The clone takes the same children list object as the source, so a child added
			// through either contour shows up in both.
			children = cloned.Children;
		}

		/// <summary>
		/// Constructs a new Contour from a Basic Contour
		/// </summary>
		/// <param name="cloned"></param>
		public NestContour(NestContour cloned, List<IBasicGeometry> contourElements)
			: base(contourElements)
		{
			// Takes its elements from the list given, but shares the children list with the
			// source, as the one-argument copy constructor does.
			children = cloned.Children;
		}

        public virtual bool AllowInteraction() {return true;}

        /// <summary>
        /// On the first read, if NaturalCounterHeight is unset, it is filled from the bounding
        /// width, and that stored value is reused on later reads even after the bounds change. The
        /// 25 mm border is then added: bounds of 600 by 2400 give 600 + 25 = 625 mm.
        /// </summary>
        public Millimeter CurrentCounterHeight
        {
            get
			{
				if (NaturalCounterHeight == null)
					NaturalCounterHeight = GetBoundingWidth();
				return (Millimeter)(NaturalCounterHeight + CounterBorderWidth);
			}
        }
		#endregion

		#region Children
		private void SetOrientationEdge(IBasicLine edge, TParameter edgeT)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		#endregion

		#region Children
		/// <summary>
		/// The operators compare by area alone, so two different contours of equal area are neither
		/// less nor greater than each other.
		/// </summary>
		public static bool operator <(NestContour left, NestContour right)
		{
			return left.Area < right.Area;
		}
		public static bool operator >(NestContour left, NestContour right)
		{
			return left.Area > right.Area;
		}
		/// <summary>
		/// Sorts in descending order of area: with this area 10 and the other 4, th is 6 and the
		/// result is -1, so this contour comes first. obj must be a NestContour, because a failed
		/// as-cast gives null and reading its Area then throws.
		/// </summary>
		public int CompareTo(Object obj)
		{
			NestContour contOther = obj as NestContour;
			double th = this.Area - contOther.Area;
			if (th < 0.0)
				return 1;
			if (th > 0.0)
				return -1;

			return 0;
		}
        #endregion
        /// <summary>
        /// The interface overload sends the call to the three-argument form with forceAdd false.
        /// </summary>
        public override void AddSubcontour(Contour subContour, bool applyCoordinateSystem = false)
        {
            AddSubcontour(subContour, false, applyCoordinateSystem);
        }
		public void AddSubcontour(Contour subContour, bool forceAdd, bool applyCoordinateSystem)
		{
			#region TEMP SPREADSHEET
			base.AddSubcontour(subContour, applyCoordinateSystem);
			#endregion
		}
		#region Hit Testing
		public void GetEntityLocation(BasicPoint target, double tolerance, bool excludeHoles, out IBasicGeometry entity, out TParameter entityT)
		{
			#region TEMP SPREADSHEET
			// The outline element within the tolerance of the target, and where on it the target
			// lies; none when the target is farther off.
			entity = null;
			entityT = null;
			// Starting the running best at the tolerance means only elements within it can be
			// chosen; with tolerance 2 and elements at 1.5 and then 0.8, the second wins. Because
			// the test is <=, a later element at an equal distance replaces an earlier one.
			double nearest = tolerance;
			foreach (IBasicGeometry g in Geometries)
			{
				// GetParameter moves the point passed by ref onto the element, so a fresh copy of
				// the target is used for each element and the target itself stays unchanged for
				// the distance measurement.
				BasicPoint p = new BasicPoint(target);
				TParameter t = g.GetParameter(ref p, true);
				double d = p.DistanceFrom(target);
				if (d <= nearest)
				{
					nearest = d;
					entity = g;
					entityT = t;
				}
			}
			#endregion
		}

		/// <summary>
		/// does a pcik search through this geometric structure
		/// </summary>
		/// <param name="pick">the pickvector</param>
		/// <returns>what was picked or null</returns>
		public virtual IBasicGeometry PickEntity(BasicPickVector pick, bool excludeHoles, out double distance, bool noSplitParentPicks)
		{
			#region TEMP SPREADSHEET
			// Both pick overloads pass the pick vector to the base contour's pick search.
			return base.PickEntity(pick, excludeHoles, out distance);
			#endregion
		}

		public override IBasicGeometry PickEntity(PririRen.BasicPickVector pick, bool excludeHoles, out double distance)
		{
			#region TEMP SPREADSHEET
			return base.PickEntity(pick, excludeHoles, out distance);
			#endregion
		}
		#endregion

		#region Buildups and Backsplash
		private void PrepareBacksplash(NestContour parent)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void PrepareWaterfall(NestContour parent)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void FindParentEdge(NestContour parent, out Double length, out IBasicLine segment, out BasicPoint intersection)
		{
			#region TEMP SPREADSHEET
			length = 0;
			segment = null;
			intersection = default(BasicPoint);
			return;
			#endregion
		}
		public void MakeBuildup(IBasicLine sourceEdge, TParameter sourceEdgeT, NestContour parent,
								IBasicLine parentEdge, TParameter parentEdgeT)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		public void MakeBacksplash(IBasicLine sourceEdge, TParameter sourceEdgeT, NestContour parent,
									IBasicLine parentEdge, TParameter parentEdgeT)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		public void MakeWaterfall(IBasicLine sourceEdge, TParameter sourceEdgeT, NestContour parent,
									IBasicLine parentEdge, TParameter parentEdgeT)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		#endregion

		#region Orient
		public void MakeOriented(IBasicLine sourceEdge, TParameter sourceEdgeT, BasicMatrix targetCoordinateSystem, double xOffset, double yOffset, double zOffset, double xRotate, double yRotate, double zRotate)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
        private static BasicMatrix Orient(IBasicLine sourceEdge, double xOffset, double yOffset, double zRotate)
        {
            #region TEMP SPREADSHEET
            return null;
            #endregion
        }
        #endregion

        #region Flipped Translation
        public BasicMatrix FlippedTranslationCoordinateSystem
		{
            get
            {
                #region TEMP SPREADSHEET
                return null;
                #endregion
            }
            set
            {
                #region TEMP SPREADSHEET
                return;
                #endregion
            }
        }
		public Millimeter Thickness
		{
			#region TEMP SPREADSHEET
			get; set;
            #endregion
		}
		public Millimeter FlippedTranslationOffsetX
		{
            get
            {
                #region TEMP SPREADSHEET
                return null;
                #endregion
            }
            set
            {
                #region TEMP SPREADSHEET
                return;
                #endregion
            }
		}
		public Millimeter FlippedTranslationOffsetY
		{
            get
            {
                #region TEMP SPREADSHEET
                return null;
                #endregion
            }
            set
            {
                #region TEMP SPREADSHEET
                return;
                #endregion
            }
		}
        #endregion

        /// <summary>
        /// Used by HasChild to match children and by ToString to name the contour.
        /// </summary>
        public int UniqueID { get; set; }

        public NestContour TrueContour{ get; set; }

        public string Group { get; set; }

        #region Backsplash
        /// <summary>
        /// Left unset until CurrentCounterHeight first needs it; a caller may set it to override
        /// the bounding width.
        /// </summary>
        public Millimeter NaturalCounterHeight { get; set; }

		public void MakeBacksplash(NestContour parent)
        {
			#region TEMP SPREADSHEET
			return;
			#endregion
        }
        #endregion

        #region Waterfall
        public void MakeWaterfallOnContour(NestContour parent)
        {
            #region TEMP SPREADSHEET
            return;
            #endregion
        }
        #endregion

        #region Collision Detection
        /// <summary>
        /// Serialized as an XML attribute named IsCollisionBoundary, so stored documents use that
        /// name, not the property name.
        /// </summary>
        [XmlAttribute("IsCollisionBoundary")]
		public bool IsSawBoundary { get; set; }
		private bool HasParentContour
		{
			get
			{
				#region TEMP SPREADSHEET
				return parent != null;
				#endregion
			}
		}
		public bool IsBacksplash { get; set; }
		public bool IsBuildup { get; set; }
		public int ParentID { get; set; }
        /// <summary>
        /// Tests whether the infinite line straddles the tessellated outline; with
        /// useFinalOrientation the points are first moved by the working transform.
        /// </summary>
        public virtual bool LineIntersects(BasicInfiniteLine l, bool useFinalOrientation) { return ObveRex.Region.Straddles(OutlinePoints(useFinalOrientation), l); }
		#endregion


		[NonSerialized]
		private List<NestContour> children;

		/// <summary>
		/// The notes on the contour; their adds, removals and changes are undoable.
		/// </summary>
		private StateTrackingList<GartelioNote> notes = new StateTrackingList<GartelioNote>();

		/// <summary>
		/// Holds the slab the Owner property refers to.
		/// </summary>
		private NestSlab owner;

		/// <summary>
		/// The check regions about the contour, and the geometry that moves with it.
		/// </summary>
		private List<Region> checkGeometry = new List<Region>();
		private List<IBasicGeometry> tagalongGeometry = new List<IBasicGeometry>();

		/// <summary>
		/// The points of the outline's tessellation, where the working transform puts them when
		/// asked.
		/// </summary>
		private List<BasicPoint> OutlinePoints(bool useFinalOrientation)
		{
			// Tessellates every outline element into one shared tessellation, so the points follow
			// the order of Geometries.
			BasicTesselation t = new BasicTesselation();
			foreach (IBasicGeometry g in Geometries)
				g.Tessellate(t);
			// The points are transformed only when the caller asks and a working transform exists;
			// otherwise the tessellation's own point list is returned untransformed.
			return useFinalOrientation && WorkingTransform != null ? t.Points.ConvertAll(WorkingTransform.Transform) : t.Points;
		}

		public BasicMatrix SetCounterHieght(Millimeter newHeight)
		{
			#region TEMP SPREADSHEET
			return null;
			#endregion
		}
        #region ICopyable Memebers
        public bool LockPreviewTransform { get; set; }
		public bool LockWorkingTransform { get; set; }

		public BasicMatrix PreviewTransform { get; set; }

		public override BasicMatrix WorkingTransform { get; set; }


		/// <summary>
		/// Replaces any preview already set, where TransformPreview composes with it.
		/// </summary>
		public void SetPreviewTransform(BasicMatrix xform)
		{
			PreviewTransform = xform;
		}

		public void TransformPreview(BasicMatrix xform)
		{
			// The first call, with no preview yet, takes xform as it is; later calls multiply the
			// new xform on the left of the accumulated matrix.
			PreviewTransform = PreviewTransform == null ? xform : xform * PreviewTransform;
		}
		public override void Transform(BasicMatrix xform)
		{
			// The outline moves, and the notes on it with it.
			base.Transform(xform);
			// Anchors that are null are skipped, so a note with only one anchor keeps working.
			foreach (GartelioNote note in notes.XMLElements)
			{
				if (note.TextAnchor != null) note.TextAnchor = xform.Transform(note.TextAnchor);
				if (note.LeaderAnchor != null) note.LeaderAnchor = xform.Transform(note.LeaderAnchor);
			}
		}

		public override void ResetBoundingBox()
		{
			base.ResetBoundingBox();
		}

		/// <summary>
		/// Clearing the preview makes PreviewPlane fall back to the origin and the Z axis.
		/// </summary>
		public void ResetPreviewParams()
		{
			PreviewTransform = null;
		}

		public void ResetWorkingParams()
		{
			WorkingTransform = null;
		}

        public void ToggleRoughness(BasicVector facingDirection)
        {
			#region TEMP SPREADSHEET
			return;
			#endregion
        }

		public BoundingBox WorkingBoundsWithCheckGeometry
		{
			#region TEMP SPREADSHEET
			get { return WorkingBounds; }
			#endregion
		}

        public BoundingBox PreviewBounds
		{
			#region TEMP SPREADSHEET
			get { return WorkingBounds; }
			#endregion
		}
		#endregion

		#region GraphicalManipulation

		#region Rendering
		public override Color Color
		{
			#region TEMP SPREADSHEET
			get { return Color.White; }
			set { return; }
			#endregion
		}
		public Color SpecialFillColor
		{
			#region TEMP SPREADSHEET
			get { return Color.White; }
			set { return; }
			#endregion
		}
		/// <summary>
		/// CounterBorderWidth is the 25 mm margin that CurrentCounterHeight adds to the natural
		/// height.
		/// </summary>
		private static readonly Color darkGrayShade = Color.FromArgb(255, Color.DarkGray);
		private static readonly Color lightGrayShade = Color.FromArgb(255, Color.LightGray);
		public static readonly Color noTextureTop = Color.FromArgb(255, Color.LightCyan);
		private static readonly Millimeter CounterBorderWidth = 25.mm();
		[XmlIgnore]
		public NestSlab Owner
		{
			// Assigning the owner only stores the reference; nothing here adds the contour to the
			// slab or removes it from one.
			get { return owner; }
			set
			{
				owner = value;
			}
		}
		[XmlIgnore]
		public LargeTexture SurfaceTexture
		{
			#region TEMP SPREADSHEET
			get { return null; }
			set {}
			#endregion
		}

        #region Color
        private void BuildShading()
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private BasicPoint[] GetRotationPoints(BasicPoint workingCenter, double workingBoundingLength, double radius = 0)
		{
			#region TEMP SPREADSHEET
			return null;
			#endregion
		}
		private List<List<BasicTriangle>> GetRotationTriangles(BasicPoint workingCenter, double workingBoundingLength)
		{
			#region TEMP SPREADSHEET
			return null;
			#endregion
		}
		public void GetIntersections(bool inFinal, BasicPlane rotationPlane, out List<IBasicGeometry> entities, out List<TParameter> locations)
		{
			#region TEMP SPREADSHEET
			entities = null;
			locations = null;
			return;
			#endregion
		}
		/// <summary>
		/// Uses the untransformed outline points, so the result ignores any preview or working
		/// transform.
		/// </summary>
		public BasicPoint GetWeightedCenter()
		{
			return CalcWeightedCenter();
		}
		private BasicPoint CalcWeightedCenter()
		{
			// The centroid of the outline's area (shoelace weights); the bounds' centre for an
			// outline of no area.
			List<BasicPoint> pts = OutlinePoints(false);
			// a builds up twice the signed area, which is why the centroid divides by 3a rather
			// than 6A; the sign cancels, so either winding gives the same point.
			double a = 0, cx = 0, cy = 0;
			for (int i = 0; i < pts.Count; i++)
			{
				// The modulo wraps the last point back to the first, closing the polygon.
				BasicPoint p = pts[i], q = pts[(i + 1) % pts.Count];
				double cross = p.x * q.y - q.x * p.y;
				a += cross;
				cx += (p.x + q.x) * cross;
				cy += (p.y + q.y) * cross;
			}
			// Also covers an empty tessellation, where the loop never runs and a stays 0.
			if (Math.Abs(a) < 1e-12)
				return WorkingBounds.Centroid;
			// For the square (0,0), (2,0), (2,2), (0,2), the crosses are 0, 4, 4, 0, so a = 8, cx
			// = 4·4 + 2·4 = 24 and cy = 2·4 + 4·4 = 24, which gives (24/24, 24/24) = (1, 1).
			return new BasicPoint(cx / (3 * a), cy / (3 * a));
		}
		#endregion

		#region TEMP SPREADSHEET
		private void OnElementChanged(IBasicGeometry child)
		{
			return;
		}
		private void OnNoteAdded(GartelioNote note)
		{
			return;
		}
		private void OnCheckRegionAdded(Region region)
		{
			return;
		}
		private void OnNoteRemoved(GartelioNote note)
		{
			return;
		}
		private void OnCheckRegionRemoved(Region region)
		{
			return;
		}
		#endregion

		#region Rendering
		public override void RenderFill(IGeometryRenderer renderer, Color color)
		{
			base.RenderFill(renderer, color);
		}
		/// <summary>
		/// Sends the call to the two-argument fill.
		/// </summary>
		public virtual void RenderFill(IGeometryRenderer renderer, Color color, bool finalOrientation)
		{
			RenderFill(renderer, color);
		}
        private void RenderOutline(IGeometryRenderer renderer, Color color)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
        private void RenderEdges(IGeometryRenderer renderer, Color color)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		/// <summary>
		/// Draws each note in list order, so later notes are drawn over earlier ones.
		/// </summary>
		protected virtual void RenderNotes(IGeometryRenderer renderer)
		{
			foreach (GartelioNote note in notes.XMLElements)
				note.Render(renderer);
		}

		protected void RenderMarkup(IGeometryRenderer renderer)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}

		public override void Render(IGeometryRenderer renderer, bool selected, bool finalPosition, bool margins)
		{
			// The outline is drawn first and the notes after it, so the notes appear on top.
			base.Render(renderer, selected, finalPosition, margins);
			RenderNotes(renderer);
		}
		private void RenderOverlay(IGeometryRenderer renderer)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void RenderHighlight(IGeometryRenderer renderer)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void RenderLabels(IGeometryRenderer renderer)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		#endregion
		public List<ColoredTriangle> GetCalibrationQualityShading()
		{
			#region TEMP SPREADSHEET
			return null;
			#endregion
		}
		#region Texture Mapping
		public void SetTextureShift(BasicVector delta, bool reset = false)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}

		#region Render Texture
		public virtual void RenderTexture(IGeometryRenderer renderer, Color templateColor, bool skipTop = false)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void RenderTextureTop(IGeometryRenderer renderer)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void RenderTextureTriangles(IGeometryRenderer renderer, List<BasicTriangle> triangles, bool finalOrientation)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private void RenderColoredTriangles(IGeometryRenderer renderer, List<BasicTriangle> triangles, bool finalOrientation, Color color)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private List<List<TexturedTriangle>> BuildTexturedTriangles(List<BasicTriangle> triangles, bool finalOrientation)
		{
			#region TEMP SPREADSHEET
			return null;
			#endregion
		}
		private void RenderTriangles(IGeometryRenderer renderer, List<BasicTriangle> triangles, bool finalOrientation, bool textured, Color color)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		#endregion
		#endregion
		#endregion
		#endregion

		#region Lock Position
		private void UpdateCounterHeight(Millimeter height)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		private static void AddBox(List<ColoredTriangle> triangles, double x1, double y1, double z1, double x2, double y2, double z2, Color color)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
        private void RenderLockSymbol(IGeometryRenderer renderer, BasicPoint center, double width, double height, double depth, bool finalOrientation)
        {
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		public void RenderLock(IGeometryRenderer renderer, bool finalOrientation)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		#endregion

		#region Orientation
		public void RenderOrientation(IGeometryRenderer renderer, bool finalOrientation)
		{
			#region TEMP SPREADSHEET
			return;
			#endregion
		}
		#endregion

		#region Transactions
		/// <summary>
		/// Opens an undo transaction on the note list; note edits made before EndTransaction are
		/// recorded into changeList.
		/// </summary>
		public override void StartTransaction(CompositeStateChange changeList)
		{
			notes.StartTransaction(changeList);
		}

		public override void EndTransaction()
		{
			notes.EndTransaction();
		}

		/// <summary>
		/// Bakes the working transform into the geometry and then passes the current working
		/// transform on to the notes, through ApplyWorkingTransform.
		/// </summary>
		public override void CommitTransform()
		{
			ApplyWorkingTransform();
		}

		public override void UndoTransform()
		{
			// Dropping the working transform leaves the stored geometry where it was before the
			// transform was set.
			WorkingTransform = null;
		}

		/// <summary>
		/// Gives every note the contour's current working transform, which may be null.
		/// </summary>
		public virtual void UpdateNoteWorkingTransforms()
		{
			foreach (GartelioNote note in notes.XMLElements)
				note.SetWorkingTransform(WorkingTransform);
		}

		public override void ApplyWorkingTransform()
		{
			// The base contour applies the transform first; the notes are updated only after that.
			base.ApplyWorkingTransform();
			UpdateNoteWorkingTransforms();
		}

		public void ApplyPreviewTransform()
		{
			// Bakes the preview in through Transform, which also moves the note anchors, and then
			// clears it, so a second call does not apply it twice.
			if (PreviewTransform != null)
				Transform(PreviewTransform);
			PreviewTransform = null;
		}

		public override bool Update(AbstractStateChange change)
		{
			#region TEMP SPREADSHEET
			return false;
			#endregion
		}

		public override bool Revert(AbstractStateChange change)
		{
			#region TEMP SPREADSHEET
			return false;
			#endregion
		}
        #endregion

        #region Geometric Process Data
        public override UnitArea<Millimeter> GetArea(bool includeHoleArea = false)
        {
            return base.GetArea(includeHoleArea);
        }

		/// <summary>
		/// Length and width depend on which side is longer, not on axis: bounds of 2400 by 600 give
		/// length 2400 and width 600 however the contour is turned.
		/// </summary>
		public Millimeter GetBoundingLength()
        {
			// The longer side of the bounds is the length, the shorter the width.
			BoundingBox b = WorkingBounds;
			return new Millimeter(Math.Max(b.Width, b.Height));
		}

		public Millimeter GetBoundingWidth()
        {
			BoundingBox b = WorkingBounds;
			return new Millimeter(Math.Min(b.Width, b.Height));
		}

        /// <summary>
        /// The vector from one corner of the working bounds to the opposite corner, lying flat in
        /// Z.
        /// </summary>
        private BasicVector GetBoundingDiagonal()
        {
            BoundingBox b = WorkingBounds;
            return new BasicVector(b.Width, b.Height, 0);
        }

        public BasicPlane WorkingPlane
		{
			#region TEMP SPREADSHEET
			// With no working transform the plane is the XY plane through the origin; otherwise it
			// passes through the transform's position with the transformed Z axis as its normal.
			get { return new BasicPlane(WorkingTransform == null ? BasicPoint.Origin : WorkingTransform.position, WorkingTransform == null ? BasicVector.UnitZ : WorkingTransform.Transform(BasicVector.UnitZ)); }
			#endregion
		}
		public BasicPlane PreviewPlane
		{
			#region TEMP SPREADSHEET
			// Built the same way as WorkingPlane, but from the preview transform.
			get { return new BasicPlane(PreviewTransform == null ? BasicPoint.Origin : PreviewTransform.position, PreviewTransform == null ? BasicVector.UnitZ : PreviewTransform.Transform(BasicVector.UnitZ)); }
			#endregion
		}
        #endregion

        #region Annotation
        public virtual List<GartelioNote> GetNotes()
        { return notes.ToArray().ToList(); }
		public int NoteCount { get { return notes.Count; } }

		[XmlArray("Notes")]
		public Object[] XMLNotes
		{
			get
			{
                return notes.ToArray();
            }
			set
			{
                // Assigns the tracked elements directly, so OnNoteAdded is not called for notes
                // loaded this way; items that are not GartelioNote are dropped, and null gives no
                // notes.
                notes.XMLElements = value == null ? new List<GartelioNote>() : value.OfType<GartelioNote>().ToList();
            }
		}

		public virtual bool Contains(GartelioNote note)
		{
			return notes.Contains(note);
		}

        /// <summary>
        /// Same answer as Contains, including any override of Contains in a derived class.
        /// </summary>
        public bool HasNote(GartelioNote note)
        {
            return Contains(note);
        }

		public void AddNote(GartelioNote note)
		{
			// The note goes into the tracked list first, so the added hook sees it already
			// present.
			notes.Add(note);
			OnNoteAdded(note);
		}

		public void RemoveNote(GartelioNote note)
		{
			notes.Remove(note);
			OnNoteRemoved(note);
		}

		public void RemoveNote(int index)
		{
			RemoveNote(notes[index]);
		}

		public void RemoveAllNotes()
		{
			// Removes from the end, so each index stays valid as the list shrinks, and every note
			// passes through RemoveNote and its hook.
			while (notes.Count > 0)
				RemoveNote(notes.Count - 1);
		}

		public void ModifyNote(GartelioNote before, GartelioNote after)
		{
			// The change goes into the open transaction, so undo brings the earlier note back.
			notes.ModifyItem(before, after);
		}
		#endregion
		#region Picking
		protected static void PickNoteInCoordinateSystem(BasicPickVector pick, ref double distance, ref GartelioNote ret, GartelioNote note, BasicMatrix localCoordinateSystem)
		{
			// The pick is taken into the note's coordinate system; the nearest note picked wins.
			BasicPickVector local = localCoordinateSystem == null ? pick : new BasicPickVector(localCoordinateSystem.Inverse().Transform(pick.startingPoint), localCoordinateSystem.Inverse().Transform(pick.endPoint));
			// distance is carried in and out by ref across calls, so only a note strictly nearer
			// than the best so far replaces ret; on a tie the earlier note stays.
			if (note.Pick(out double d, local) && d < distance)
			{
				distance = d;
				ret = note;
			}
		}
		public virtual GartelioNote PickNote(BasicPickVector pick, out double distance)
		{
			// With no note picked, the method returns null and distance stays at double.MaxValue.
			distance = double.MaxValue;
			GartelioNote ret = null;
			foreach (GartelioNote note in notes.XMLElements)
				PickNoteInCoordinateSystem(pick, ref distance, ref ret, note, null);
			return ret;
		}
		#endregion
		#region MetricChange
		/// <summary>
		/// Clears the editing flag on every note.
		/// </summary>
		public void ClearNoteEditing()
		{
			foreach (GartelioNote note in notes.XMLElements)
				note.Editing = false;
		}

		public virtual void ConvertInchToMM(double scaleFactor)
		{
			// Scales uniformly about the origin through Transform, so note anchors scale with the
			// outline; a factor of 25.4 turns inch values into millimetres.
			Transform(BasicMatrix.MakeScale(scaleFactor));
		}
        #endregion


        #region Properties

        public override void GetInfo(ref Dictionary<string, object> info)
		{
			base.GetInfo(ref info);
			// Adds the note count under the key "Notes", overwriting any value the base stored
			// there.
			info["Notes"] = NoteCount;
		}

		public override string ToString()
		{
			// Gives, for example, "NestContour 7 (A)" with a group, or "NestContour 7" without
			// one.
			return "NestContour " + UniqueID + (Group == null ? "" : " (" + Group + ")");
		}

		public override bool Equals(Object obj)
		{
			// Equality is object identity, so two contours with the same UniqueID and geometry are
			// still different keys.
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			// Matches reference equality by using the runtime's identity hash, which ignores any
			// GetHashCode override.
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		#endregion

		#region Bounds

		public void GetBounds(BasicVector axis, out BasicLine main, out BasicLine perpendicular, bool preview)
        {
            #region TEMP SPREADSHEET
            main = null;
			perpendicular = null;
			return;
			#endregion
		}

		protected override void CalcBounds()
        {
            base.CalcBounds();
        }

		#endregion

		#region ICopyable Memebers
		public override Contour DeepCopy()
		{
			// Goes through the copy constructor, so the copy shares this contour's children list.
			return new NestContour(this);
		}
		#endregion
	}
}
