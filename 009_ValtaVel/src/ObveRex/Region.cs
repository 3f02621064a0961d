using PririRen;
using GarviZo;
using GarviZo.Unit;

using FenreLor;
using ValtaVel;
using CalvoTia;

using PelleVio;
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Xml.Serialization;

namespace ObveRex
{
    /// <summary>
    /// A closed planar area built from a polygon, rectangle, outline or corner points, optionally
    /// tied to an external element list. It combines picking, anchor dragging, rendering, undoable
    /// state changes, containment and distance tests, and binary capture for tests.
    /// </summary>
    public class Region : AbstractGeometryAttributeProvider, ITransformableGeometricContainer, IGeometricContainer, ICloneable, IInteractiveGeometry, IRenderableBasicGeometry, IAbstractStateChangeOriginator, ICompositeGeometry, ITestableModel, INotifyPropertyChanged, ITestCaptureSupport
    {

        private bool enableTracking = false;
        /// <summary>
        /// This text matches the EnableTracking property name, so keep the two in step if either is
        /// renamed.
        /// </summary>
        private readonly string PROP_EnableTracking = "EnableTracking";
        /// <summary>
        /// This text matches the SuppressPropertyChangeTracking property name, so keep the two in
        /// step if either is renamed.
        /// </summary>
        private readonly string PROP_SuppressPropertyChangeTracking = "SuppressPropertyChangeTracking";

        private readonly string PROP_Context_Command = "Context Command";
        private readonly string PROP_Additional;

        /// <summary>
        /// The extrusion starts at zero millimeters, so a new region is flat until a value is
        /// assigned.
        /// </summary>
        private Millimeter extrusion = new Millimeter(0);

        /// <summary>
        /// A list of the elements that make up this region.
        /// </summary>
        protected System.Collections.Generic.List<PririRen.IBasicGeometry> naturalElements = null;

        /// <summary>
        /// This flag starts false, so a freshly built region is not in edit mode.
        /// </summary>
        private bool editing = false;

        /// <summary>
        /// This is the outline the region is built from, whether it came from an outline, a
        /// rectangle or a point list.
        /// </summary>
        private BasicL2D l2d;

        /// <summary>
        /// This holds the vertex list in a form that can be written out, next to the outline
        /// itself.
        /// </summary>
        private SerializedPoints polygon;

        /// <summary>
        /// These triangles split the polygon so that single vertices can be moved through midpoint
        /// anchors, and they are rebuilt when the shape changes.
        /// </summary>
        private System.Collections.Generic.List<BasicTriangle> triangleList;

        /// <summary>
        /// a reference count of the children information we gather.
        /// </summary>
        private int ChildrenInfoReferenceCount = 0;

        /// <summary>
        /// These fields hold the border, interior and background colors. The public color
        /// properties are marked XmlIgnore, so XML serialization leaves them out.
        /// </summary>
        private Color itemcolor, interior, backgroundColor;

        // note these bounding boxes are not participants of the state change mechanism -- they
        // are to be completely regenerated if a transform is done.
        // Also - when these get recalculated, the geometry containing these boxes must fire off a property changed event.
        // these are used a local storage for collision detection and maanipulation
        /// <summary>
        /// Your "units box" but defined to be the CompositeGeometry aggregated bounds.
        /// </summary>
        protected BoundingBox workingBounds;

        // these next are used to store temporary workign data for the transforms.  They are not aggegated.  They get assigned to elements as needed.
        // These need to be public for the maths libraries we are using.
        /// <summary>
        /// Your "unit space" transformation (as matrix) used for manipulations.
        /// usually at the composite curve level, these types of matrices should be concatenated...
        /// but only reflect local changes in origin / angle for this vector.
        /// </summary>
        private BasicMatrix workingTransform;

        /// <summary>
        /// holders for the top and bottom Picks -- so we don't have to derive them on each pick event.
        /// if we are looking at bottom, it makes remembering the "top" problemmatic.
        /// </summary>
        private BasicL2D.L2DHit topHit, bottomHit;

        /// <summary>
        /// the pick causing the interaction to be taken.
        /// not used?  maybe as a cached value to determine lastPick going forward
        /// after a mouse move event happens for a single entity target.
        /// </summary>
        private Pick interactionPick;

        // these next variables are local copies that must affect the "stateChange mechanism"
        // anything that rides here must be local.
        private BasicMatrix oldTM; // because we use this for end point prediction.

        /// <summary>
        /// design pattern object -- the class using this to achieve transaction management.
        /// </summary>
        private BasicL2D initialL2d; // the class using this to achieve transaction management.  Better than matrix tracking due to Anchor like manipulations.

        /// <summary>
        /// A way to parameterize the use of the interaction bools...
        /// is the first part of an interaction to some location we don't like?
        /// </summary>
        private HasCollision tester;

        /// <summary>
        /// A reference to a state change object.  Passed in from an outside source -->
        /// when using an instance of DesignerModel (the ViewModel MVVM).
        /// </summary>
        protected CompositeStateChange changeList;

        // some indicators to achieve deferred changeList management
        // to turn a command back into an undo...
        /// <summary>
        /// Don't change this.
        /// </summary>
        private bool inBeginEnd = false;
        /// <summary>
        /// Together with inBeginEnd, this flag tracks whether a transaction was opened
        /// automatically, so that the end of the interaction can close it.
        /// </summary>
        private bool inTransaction = false; // auto end transaction

        /// <summary>
        /// A flag to indicate if this Area has been "edited" or if it
        /// is "new".  All new Areas need some origin change prior
        /// to being located elswhere.
        /// </summary>
        private bool dirty = false;

        /// <summary>
        /// Set, the region keeps the origin it has.
        /// </summary>
        private bool disableSetOrigin = false;

        /// <summary>
        /// This is the backing delegate for the CommandExecuted event accessors.
        /// </summary>
        private CommandExecutedHandler commandExecutedDelegate;

        public BasicL2D Area
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return l2d;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                l2d = value;
                polygon = new SerializedPoints(l2d.UsableAreas.Count > 0 ? l2d.UsableAreas[0] : new System.Collections.Generic.List<BasicPoint>());
                ResetCachedData();
                RaisePropertyChanged();
            }
        }
        [XmlIgnore]
        public System.Drawing.Color BorderColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return itemcolor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                itemcolor = value;
            }
        }
        [XmlIgnore]
        public System.Drawing.Color InteriorColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return interior;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                interior = value;
            }
        }

        public SerializedPoints Polygon
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return polygon;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                Area = BuildL2DFromPolygon(value.ToPoints());
            }
        }

        public bool PolygonClosed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        public bool DisableSetOrigin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return disableSetOrigin;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                disableSetOrigin = value;
            }
        }

        public bool ExtraEdge
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }

        }
        public int OriginIndex
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The origin is kept as the polygon's first vertex.
                return 0;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // The polygon is turned so that the chosen vertex comes first.
                System.Collections.Generic.List<BasicPoint> points = polygon.ToPoints();
                if (value <= 0 || value >= points.Count)
                    return;
                Polygon = new SerializedPoints(points.Skip(value).Concat(points.Take(value)));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetOriginAtMinXYPoint()
        {
            if (disableSetOrigin)
                return;
            System.Collections.Generic.List<BasicPoint> points = polygon.ToPoints();
            int best = 0;
            for (int i = 1; i < points.Count; i++)
                if (points[i].x + points[i].y < points[best].x + points[best].y)
                    best = i;
            OriginIndex = best;
        }

        [XmlIgnore]
        public bool Editing
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return editing;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                editing = value;
                RaisePropertyChanged();
            }
        }

        [XmlIgnore]
        public System.Drawing.Color DefaultFillColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return backgroundColor;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { backgroundColor = value; }
        }

        // --------------------------------------------------------------------------
        //  Construction
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region()
        {
            InitializeDefaults();
            SetExternalElementList(null);
            Area = new BasicL2D();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Elements));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(System.Collections.Generic.List<IBasicGeometry> externalElementList)
        {
            InitializeDefaults();
            SetExternalElementList(externalElementList);
            Area = new BasicL2D();
        }

        /// <summary>
        /// This constructor builds a new region from an existing one. The element list is optional
        /// and may be null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(Region ra, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
            InitializeDefaults();
            itemcolor = ra.itemcolor;
            interior = ra.interior;
            backgroundColor = ra.backgroundColor;
            extrusion = ra.extrusion;
            Attributes = ra.Attributes;
            SetExternalElementList(externalElementList);
            Area = new BasicL2D(ra.l2d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(BasicL2D l2d, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
            InitializeDefaults();
            SetExternalElementList(externalElementList);
            Area = new BasicL2D(l2d);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(BasicRectangle2D rect, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
            InitializeDefaults();
            SetExternalElementList(externalElementList);
            Area = new BasicL2D(new BasicPoint(rect.X, rect.Y), new BasicVector(rect.Width, rect.Height, 0));
        }

        /// <summary>
        /// The polygon is a list of points, and the region is always treated as closed, so the last
        /// point does not need to repeat the first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(System.Collections.Generic.List<BasicPoint> polygon, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
            InitializeDefaults();
            SetExternalElementList(externalElementList);
            Area = BuildL2DFromPolygon(polygon);
        }

        /// <summary>
        /// This constructor builds an axis-aligned region from two opposite corners.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(BasicPoint min, BasicPoint max, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
            InitializeDefaults();
            SetExternalElementList(externalElementList);
            Area = new BasicL2D(min, new BasicVector(max.x - min.x, max.y - min.y, 0));
        }

        /// <summary>
        /// Builds a check region that reaches from the origin along the direction for the given
        /// length; isExit tells the exit side (along the travel) from the entry side.
        /// </summary>
        public Region(bool isExit, System.Collections.Generic.List<IBasicGeometry> externalElementList, Region parent, BasicVector direction, BasicPoint origin, double reach)
            : this(new System.Collections.Generic.List<BasicPoint> { origin, origin + direction.Normalized() * reach }, externalElementList)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeDefaults()
        {
            itemcolor = Color.Black;
            interior = Color.FromArgb(64, Color.Gray);
            backgroundColor = Color.Transparent;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetCachedData()
        {
            workingBounds = null;
            triangleList = null;
            UpdateElements();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ConsistencyCheck()
        {
            System.Diagnostics.Debug.Assert(l2d.UsableAreas.Count == 0 || polygon.Points.Count == l2d.UsableAreas[0].Count, "The region's polygon and outline differ");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetExternalElementList(System.Collections.Generic.List<IBasicGeometry> externalElementList)
        {
            naturalElements?.RemoveAll(IsNaturalElement);
            naturalElements = externalElementList ?? new System.Collections.Generic.List<IBasicGeometry>();
            if (l2d != null)
                UpdateElements();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ForEachLine(System.Action<BasicLine> action, bool includeAll)
        {
            foreach (System.Collections.Generic.List<BasicPoint> area in includeAll ? l2d.UsableAreas : l2d.UsableAreas.Take(1))
                for (int i = 0; i < area.Count; i++)
                    action(new BasicLine(area[i], area[(i + 1) % area.Count]));
        }

        // --------------------------------------------------------------------------
        //  Static methods
        // --------------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BasicL2D BuildL2DFromPolygon(List<BasicPoint> polygon)
        {
            // This static helper builds an outline from a list of points without needing a Region
            // instance.
            return new BasicL2D(new List<List<BasicPoint>> { polygon.Select(p => p.Clone()).ToList() });
        }

        // --------------------------------------------------------------------------
        //  Render's
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RenderFill(ValtaVel.IGeometryRenderer renderer)
        {
            renderer.SetColor(InteriorColor);
            foreach (System.Collections.Generic.List<BasicPoint> area in l2d.UsableAreas)
                renderer.Render(area);
        }

        /// <summary>
        /// Both flags default to false, so a plain call draws only the outline, without fill or
        /// extra stroke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Render(ValtaVel.IGeometryRenderer renderer, bool renderFill = false, bool extraStroke = false)
        {
            if (renderFill)
                RenderFill(renderer);
            renderer.SetColor(BorderColor);
            float thickness = renderer.DrawThickness;
            if (extraStroke)
                renderer.DrawThickness = thickness * 2;
            ForEachLine(line => RenderLine(renderer, line), true);
            renderer.DrawThickness = thickness;
            if (editing)
                RenderAnchors(renderer);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenderAnchors(ValtaVel.IGeometryRenderer renderer)
        {
            ForEachLine(line => RenderAnchor(renderer, line.Start, line.Vector), true);
        }

        // --------------------------------------------------------------------------
        //  Interact's
        // --------------------------------------------------------------------------

        /// <summary>
        /// To give us the ability to move anchors.
        /// </summary>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MovePickedAnchor(BasicVector deltaVector)
        {
            // With no vertex picked the whole area moves.
            foreach (System.Collections.Generic.List<BasicPoint> area in l2d.UsableAreas)
                for (int i = 0; i < area.Count; i++)
                    if (topHit == null || (l2d.UsableAreas[topHit.area] == area && topHit.vertex == i))
                        area[i] = area[i] + deltaVector;
            dirty = true;
            Area = l2d;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RebuildTriangles()
        {
            triangleList = BuildTriangles();
        }

        /// <summary>
        /// Have to put this burden onto the collection here.  We can't expect the element to change itself...
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateElements()
        {
            naturalElements.RemoveAll(IsNaturalElement);
            naturalElements.AddRange(Decompose());
        }

        /// <summary>
        /// We turn the polygon into a pseudo triangularization of the area.
        /// If each segment has an anchor on its midpoint, then we can move
        /// an individual vertices.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<BasicTriangle> BuildTriangles()
        {
            System.Collections.Generic.List<BasicTriangle> triangles = new System.Collections.Generic.List<BasicTriangle>();
            foreach (System.Collections.Generic.List<BasicPoint> area in l2d.UsableAreas)
                for (int i = 1; i + 1 < area.Count; i++)
                    triangles.Add(new BasicTriangle(area[0], area[i], area[i + 1]));
            return triangles;
        }

        /// <summary>
        /// Two different ways to pick one of our natural elements.
        /// The first one is a total rect pick.  If need arises
        /// a higher order pick might be useful.
        /// </summary>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IBasicGeometry PickEntity(BasicPickVector pick, bool excludeHoles, out double distance)
        {
            // An out parameter must be assigned on every path, so distance is set before the
            // return.
            distance = double.MaxValue;
            IBasicGeometry best = null;
            foreach (IBasicGeometry line in Decompose())
            {
                double d = ((BasicLine)line).DistanceTo(pick.startingPoint);
                if (d < distance) { distance = d; best = line; }
            }
            return best;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Pick GetPick(BasicPickVector pickVector)
        {
            return HitTest(pickVector);
        }

        /// <summary>
        /// the composite curve is the aggregation of all natural elements bounds: the Working bounds is a unit space
        /// for manipulations / maniuplations and the bounds is the aggregation of the total.
        /// </summary>
        public BoundingBox WorkingBounds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (workingBounds == null)
                    CalcBounds();
                return workingBounds;
            }
        }

        public BoundingBox Bounds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return WorkingBounds; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void CalcBounds()
        { workingBounds = l2d.BoundingBox; }

        public BasicPoint oldMarker { get; set; }

        public BasicPoint mouseMarker { get; set; }

        public TParameter parameterMarker { get; set; }

        public System.Collections.Generic.List<IGeometry> lines { get; set; }

        private bool computed;

        public void DetachEntity(IBasicGeometry entity)
        {
            Elements?.Remove(entity);
        }

        public void SetComputed(bool computed)
        {
            this.computed = computed;
        }

        /// <summary>
        /// The region keeps no derived geometry beyond its elements, so recomputing marks it up to
        /// date.
        /// </summary>
        public void Recompute()
        {
            SetComputed(true);
        }

        /// <summary>
        /// Just returns the unit space Transformation matrix
        /// of the LGO.
        /// </summary>

        public BasicMatrix WorkingTransform
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return workingTransform;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                workingTransform = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FindOrigin(out BasicPoint origin, out BasicVector xAxis)
        {
            // Both out parameters must be assigned before returning. The fallback is the world
            // origin with the X unit vector as the axis.
            origin = BasicPoint.Origin;
            xAxis = BasicVector.UnitX;
            System.Collections.Generic.List<BasicPoint> points = polygon.ToPoints();
            if (points.Count < 2)
                return;
            origin = points[0];
            xAxis = (points[1] - points[0]).Normalized();
        }

        // --------------------------------------------------------------------------
        //  ITestableModel
        // --------------------------------------------------------------------------

        /// <summary>
        /// Interface to IGeometricContainer
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool LineIntersects(BasicInfiniteLine il)
        {
            return Straddles(l2d.UsableAreas.SelectMany(a => a), il);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Contains(BasicPoint p)
        {
            return l2d.PointInPolygon(p);
        }

        /// <summary>
        /// IWDException: This routine should be expanded to look for subcases, notably
        /// where some of the items are point (IdealItem based) targets and when we
        /// actually return an intersection of the intersections.
        /// </summary>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Contains(IGeometricContainer item)
        {
            return ContainerPoints(item).All(p => l2d.PointIsInside(1e-9, p)) && !ContainerLines(item).Any(other => Decompose().Cast<BasicLine>().Any(line => Crosses(line, other)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Intersects(IGeometricContainer item)
        {
            return ContainerPoints(item).Any(Contains) || (item is Region r && polygon.ToPoints().Any(r.Contains))
                || ContainerLines(item).Any(other => Decompose().Cast<BasicLine>().Any(line => line.Intersect(other, out BasicPoint _)));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance2D(IGeometricContainer test, System.Collections.Generic.List<BasicPoint> intersections)
        {
            return Distance(test, true, intersections);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance(IGeometricContainer test, System.Collections.Generic.List<BasicPoint> intersections)
        {
            return Distance(test, false, intersections);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance2D(IGeometricContainer test)
        {
            return Distance(test, true, null);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance(IGeometricContainer test)
        {
            return Distance(test, false, null);
        }

        /// <summary>
        /// The flat argument chooses between planar and full distance. The other overloads cover
        /// the same cases with fewer arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance(IGeometricContainer test, bool flat, System.Collections.Generic.List<BasicPoint> intersections)
        {
            // Overlapping areas are no distance apart; the crossings of their outlines are handed
            // back.
            System.Collections.Generic.List<BasicLine> mine = Decompose().Cast<BasicLine>().ToList(), others = ContainerLines(test);
            foreach (BasicLine line in mine)
                foreach (BasicLine other in others)
                    if (line.Intersect(other, out BasicPoint crossing))
                        intersections?.Add(crossing);
            if (Intersects(test))
                return 0;
            System.Func<BasicPoint, BasicPoint> flatten = p => flat ? new BasicPoint(p.x, p.y) : p;
            double distance = double.MaxValue;
            foreach (BasicLine line in mine.Select(l => new BasicLine(flatten(l.Start), flatten(l.End))))
                foreach (BasicPoint p in ContainerPoints(test))
                    distance = Math.Min(distance, line.DistanceTo(flatten(p)));
            foreach (BasicLine other in others.Select(l => new BasicLine(flatten(l.Start), flatten(l.End))))
                foreach (BasicPoint p in polygon.ToPoints())
                    distance = Math.Min(distance, other.DistanceTo(flatten(p)));
            return distance;
        }

        // --------------------------------------------------------------------------
        //  IGeometricContainer interface
        // --------------------------------------------------------------------------

        [XmlIgnore]
        public System.Collections.Generic.List<IBasicGeometry> Elements
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return naturalElements;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetInfo(ref System.Collections.Generic.Dictionary<string, object> info)
        {
            info["Area"] = l2d.Area;
            info["Vertices"] = polygon.Points.Count;
            foreach (KeyValuePair<string, object> attribute in Attributes)
                info[attribute.Key] = attribute.Value;
        }

        // --------------------------------------------------------------------------
        //  ICloneable interface
        // --------------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            return new Region(this);
        }

        // --------------------------------------------------------------------------
        //  IInteractiveGeometry interface
        // --------------------------------------------------------------------------

        /// <summary>
        /// normal info provider for the PickExchange mechanisms.
        /// Supports the ability to change what is going on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetHelp(BasicPickVector pickVector, InteractionFlags flags)
        {
            if (HitTest(pickVector).pickVector.isValid == false)
                return null;
            return topHit != null ? "Drag the corner to reshape the area." : "Drag to move the area.";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Pick HitTest(BasicPickVector pickVector)
        {
            // A vertex within an anchor's reach is picked; else a pick inside the area takes the
            // whole area.
            BasicPoint p = pickVector.startingPoint;
            topHit = null;
            for (int a = 0; a < l2d.UsableAreas.Count && topHit == null; a++)
                for (int i = 0; i < l2d.UsableAreas[a].Count; i++)
                    if (l2d.UsableAreas[a][i].DistanceFrom(new BasicPoint(p.x, p.y, l2d.UsableAreas[a][i].z)) <= AnchorReach)
                    {
                        topHit = new BasicL2D.L2DHit { area = a, vertex = i };
                        break;
                    }
            if (topHit == null && !Contains(p))
                return Pick.BadPick;
            return new Pick(this, topHit == null ? -1 : topHit.vertex, pickVector, 0);
        }

        public BasicL2D.L2DHit InteractionHandle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return topHit; }
        }

        /// <summary>
        /// Begin, Interact and End form one drag. Begin fixes the pick and the starting state, and
        /// UndoInteraction rolls the region back to that state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Begin(BasicPickVector pickVector, InteractionFlags flags)
        {
            interactionPick = HitTest(pickVector);
            initialL2d = new BasicL2D(l2d);
            oldTM = workingTransform;
            inBeginEnd = true;
        }

        /// <summary>
        /// Versions we can call on an RC2D and return the second hit two -- for specific cases.
        /// </summary>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int FindSecondHitIndex(BasicPoint point, BasicL2D.L2DHit hit)
        {
            // The neighbour of the hit vertex nearer to the point: the ends of the picked edge.
            System.Collections.Generic.List<BasicPoint> area = l2d.UsableAreas[hit.area];
            int next = (hit.vertex + 1) % area.Count, previous = (hit.vertex + area.Count - 1) % area.Count;
            return area[next].DistanceFrom(point) <= area[previous].DistanceFrom(point) ? next : previous;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UndoInteraction()
        {
            if (initialL2d != null)
                Area = new BasicL2D(initialL2d);
            workingTransform = oldTM;
        }

        /// <summary>
        /// The interactionScale argument turns the pointer movement into model distance between the
        /// from-vector and the to-vector.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo, InteractionFlags flags, double interactionScale)
        {
            BasicVector delta = (pickVectorTo.startingPoint - pickVectorFrom.startingPoint) * interactionScale;
            MovePickedAnchor(new BasicVector(delta.x, delta.y, 0));
            // A move into a place the collision test refuses is taken back.
            if (tester != null && tester(this))
            {
                MovePickedAnchor(new BasicVector(-delta.x, -delta.y, 0));
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void End(BasicPickVector pickVector, InteractionFlags flags)
        {
            inBeginEnd = false;
            if (initialL2d != null && initialL2d.Belongs != l2d.Belongs)
                Update(new PropertyStateChange(this, nameof(Area), initialL2d, new BasicL2D(l2d)));
            initialL2d = null;
            topHit = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCollisionTest(HasCollision tester)
        {
            this.tester = tester;
        }

        /// <summary>
        /// Helper function -- we have to change the middle of an entity if the user has clicked on its midpoint.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void MoveMidpoint()
        {
        }

        // --------------------------------------------------------------------------
        //  IStateChangeOriginator interface
        // --------------------------------------------------------------------------

        /// <summary>
        /// StateChange info creator
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Update(AbstractStateChange change)
        {
            change.target = this;
            if (!Apply(change, false))
                return false;
            changeList?.Add(change);
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Revert(AbstractStateChange change)
        {
            return Apply(change, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Repeat(ref AbstractStateChange change)
        {
            return Apply(change, false);
        }

        // --------------------------------------------------------------------------
        //  IRenderableGeometry interface
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ValtaVel.IRenderableBasicGeometry.Render(ValtaVel.IGeometryRenderer renderer)
        {
            Render(renderer, true);
        }

        /// <summary>
        /// For framework destructor
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DestroyRenderedGeometry()
        {
        }

        /// <summary>
        /// Highlight modes and context.  Used for hover and set indications.
        /// </summary>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildNormalGeometry(BasicPickVector pickVector, ValtaVel.IGeometryRenderer renderer)
        {
            renderer.BeginBuildRenderedGeometry();
            Render(renderer, true);
            return renderer.EndBuildRenderedGeometry();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RenderArrow(ValtaVel.IGeometryRenderer renderer, BasicPoint point, BasicVector direction)
        {
            renderer.Render(point, direction);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenderLine(ValtaVel.IGeometryRenderer renderer, BasicLine line)
        {
            renderer.Render(line);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenderAnchor(ValtaVel.IGeometryRenderer renderer, BasicPoint point, BasicVector direction)
        {
            renderer.Render(point, (float)AnchorReach, ValtaVel.Styles.PointStyle.Square);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildHoverGeometry(BasicPickVector pickVector, ValtaVel.IGeometryRenderer renderer)
        {
            renderer.BeginBuildRenderedGeometry();
            Render(renderer, true, true);
            return renderer.EndBuildRenderedGeometry();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildSelectedGeometry(BasicPickVector pickVector, ValtaVel.IGeometryRenderer renderer)
        {
            renderer.BeginBuildRenderedGeometry();
            Render(renderer, true, true);
            RenderAnchors(renderer);
            return renderer.EndBuildRenderedGeometry();
        }

        /// <summary>
        /// ICompositeGeometry withOut the state change --> reset.  This
        /// is really for temporary operations (thread based) and should never
        /// be assigned to the underlying UI etc.
        /// </summary>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region BuildTransformed(BasicMatrix m)
        {
            return new Region(new BasicL2D(l2d.UsableAreas.Select(a => a.Select(p => m.Transform(p)).ToList()).ToList()));
        }

        /// <summary>
        /// Simple aggregated start point - simpleClosedPoligon -- just return the StartPoint of first line.
        /// </summary>
        private BasicPoint StartPoint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return l2d.UsableAreas[0][0];
            }
        }

        // --------------------------------------------------------------------------
        //  ICompositeGeometry interface
        // --------------------------------------------------------------------------

        /// <summary>
        /// StateChange info creator.  You can't actually make changes until
        /// you start the transaction otherwise you will get unaccounted for changes
        /// and the system will break.  Using Command() and Execute() prrovides
        /// consistent results and automatically handles transactions.
        /// So use StartTransaction and EndTransaction in code you control
        /// and Command() and Execute() in code the user controls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void StartTransaction(CompositeStateChange changeList)
        {
            this.changeList = changeList;
            inTransaction = !inBeginEnd;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CancelNullTransactions()
        {
            if (changeList != null && changeList.NoChange)
                EndTransaction();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void EndTransaction()
        {
            changeList = null;
            inTransaction = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool InTransaction()
        {
            return changeList != null;
        }

        /// <summary>
        /// Telerik wants their own list to manage this stuff - so we just return a list of the IBasicGeometries
        /// they want to create an add / delete mechanism for
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<IBasicGeometry> Decompose()
        {
            System.Collections.Generic.List<IBasicGeometry> lines = new System.Collections.Generic.List<IBasicGeometry>();
            ForEachLine(line => lines.Add(line), true);
            return lines;
        }

        public bool EnableTracking
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return enableTracking;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                enableTracking = value;
                RaisePropertyChanged(PROP_EnableTracking);
            }
        }

        public bool SuppressPropertyChangeTracking
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return !enableTracking;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                enableTracking = !value;
                RaisePropertyChanged(PROP_SuppressPropertyChangeTracking);
            }
        }

        // --------------------------------------------------------------------------
        //  implementation "events": change stuff etc.
        // --------------------------------------------------------------------------

        public event CommandExecutedHandler CommandExecuted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
                commandExecutedDelegate += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
                commandExecutedDelegate -= value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void FireCommandExecuted([CallerMemberName] string command = "", params object[] args)
        {
            commandExecutedDelegate?.Invoke(this, new CommandExecutedArgs { Command = command, Args = args });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActionWithUntrackedProperties(Action action)
        {
            ActionWithUntrackedProperties(() => { action(); return true; });
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public T ActionWithUntrackedProperties<T>(Func<T> func)
        {
            bool tracking = enableTracking;
            enableTracking = false;
            try
            {
                return func();
            }
            finally
            {
                enableTracking = tracking;
            }
        }

        // --------------------------------------------------------------------------
        //  ITestCaptureSupport
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PelleVio.ITestCaptureSupport CreateFrom(System.IO.BinaryReader reader)
        {
            int count = reader.ReadInt32();
            System.Collections.Generic.List<BasicPoint> points = new System.Collections.Generic.List<BasicPoint>();
            for (int i = 0; i < count; i++)
                points.Add(BasicPoint.CreateFrom(reader));
            return new Region(points);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BinarySerializeOut(System.IO.BinaryWriter writer)
        {
            System.Collections.Generic.List<BasicPoint> points = polygon.ToPoints();
            writer.Write(points.Count);
            foreach (BasicPoint p in points)
                p.BinarySerializeOut(writer);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string BinarySerializeOut()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                    BinarySerializeOut(writer);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        {
            return "new Region(new List<BasicPoint> { " + string.Join(", ", polygon.ToPoints().Select(p => $"new BasicPoint({p.X}, {p.Y}, {p.Z})")) + " })";
        }

        /// <summary>
        /// Pre: The entity in wc is in units space
        /// Post: If the bounds are outside the Bounds model system, then they are changed and an event is fired
        /// not going to ever happen unless the user goes outside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToBounds(BoundingBox b)
        { b.ExpandToInclude(Bounds); }

        /// <summary>
        /// True when the points do not all lie on one side of the line (in the XY plane): an
        /// outline through them is crossed by it.
        /// </summary>
        public static bool Straddles(IEnumerable<BasicPoint> points, BasicInfiniteLine il)
        {
            bool left = false, right = false;
            foreach (BasicPoint p in points)
            {
                BasicVector d = p - il.FirstPoint;
                double side = il.Direction.x * d.y - il.Direction.y * d.x;
                left |= side >= 0;
                right |= side <= 0;
            }
            return left && right;
        }

        /// <summary>
        /// How near a pick must come to a vertex to take it: a fiftieth of the area's larger side.
        /// </summary>
        private double AnchorReach
        {
            get { return Math.Max(Bounds.Width, Bounds.Height) / 50; }
        }

        /// <summary>
        /// Writes the old (revert) or new value of a property change to this region.
        /// </summary>
        private bool Apply(AbstractStateChange change, bool revert)
        {
            // The outline is handed over as a copy, so later anchor moves leave the change as
            // it was.
            PropertyStateChange propertyChange = change as PropertyStateChange;
            if (propertyChange == null)
                return false;
            PropertyStateChange copy = new PropertyStateChange(this, propertyChange.PropertyName,
                propertyChange.before is BasicL2D before ? new BasicL2D(before) : propertyChange.before,
                propertyChange.after is BasicL2D after ? new BasicL2D(after) : propertyChange.after);
            return copy.ApplyTo(this, revert);
        }

        /// <summary>
        /// The vertices of a container: a region's polygon, else the corners of its bounds.
        /// </summary>
        private static System.Collections.Generic.List<BasicPoint> ContainerPoints(IGeometricContainer item)
        {
            if (item is Region r)
                return r.l2d.UsableAreas.SelectMany(a => a).ToList();
            BoundingBox b = item.Bounds;
            return new System.Collections.Generic.List<BasicPoint> { new BasicPoint(b.MinX, b.MinY), new BasicPoint(b.MaxX, b.MinY), new BasicPoint(b.MaxX, b.MaxY), new BasicPoint(b.MinX, b.MaxY) };
        }

        private static System.Collections.Generic.List<BasicLine> ContainerLines(IGeometricContainer item)
        {
            System.Collections.Generic.List<BasicPoint> points = ContainerPoints(item);
            if (item is Region r)
                return r.Decompose().Cast<BasicLine>().ToList();
            return Enumerable.Range(0, points.Count).Select(i => new BasicLine(points[i], points[(i + 1) % points.Count])).ToList();
        }

        /// <summary>
        /// True when two segments cross inside both, not only touching at an end.
        /// </summary>
        private static bool Crosses(BasicLine a, BasicLine b)
        {
            return a.Intersect(b, out BasicPoint p) && new[] { a.Start, a.End, b.Start, b.End }.All(end => end.DistanceFrom(p) > 1e-9);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsNaturalElement(IBasicGeometry element)
        {
            // The region's own elements are the lines of its outline.
            return element is BasicLine;
        }
    }

}
