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
        /// This is the backing delegate for the CommandExecuted event accessors.
        /// </summary>
        private CommandExecutedHandler commandExecutedDelegate;

        public BasicL2D Area
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicL2D);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }

        }
        [XmlIgnore]
        public System.Drawing.Color BorderColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(System.Drawing.Color);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }

        }
        [XmlIgnore]
        public System.Drawing.Color InteriorColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(System.Drawing.Color);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
            }
        }

        public SerializedPoints Polygon
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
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
                return true;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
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
                return default(int);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetOriginAtMinXYPoint()
        {
        }

        [XmlIgnore]
        public bool Editing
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

        [XmlIgnore]
        public System.Drawing.Color DefaultFillColor
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(System.Drawing.Color);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { }
        }

        // --------------------------------------------------------------------------
        //  Construction
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(System.Collections.Generic.List<IBasicGeometry> externalElementList)
        {
        }

        /// <summary>
        /// This constructor builds a new region from an existing one. The element list is optional
        /// and may be null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(Region ra, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(BasicL2D l2d, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(BasicRectangle2D rect, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
        }

        /// <summary>
        /// The polygon is a list of points, and the region is always treated as closed, so the last
        /// point does not need to repeat the first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(System.Collections.Generic.List<BasicPoint> polygon, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
        }

        /// <summary>
        /// This constructor builds an axis-aligned region from two opposite corners.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region(BasicPoint min, BasicPoint max, System.Collections.Generic.List<IBasicGeometry> externalElementList = null)
        {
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
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetCachedData()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ConsistencyCheck()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetExternalElementList(System.Collections.Generic.List<IBasicGeometry> externalElementList)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ForEachLine(System.Action<BasicLine> action, bool includeAll)
        {
        }

        // --------------------------------------------------------------------------
        //  Static methods
        // --------------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BasicL2D BuildL2DFromPolygon(List<BasicPoint> polygon)
        {
            // This static helper builds an outline from a list of points without needing a Region
            // instance.
            return default(BasicL2D);
        }

        // --------------------------------------------------------------------------
        //  Render's
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RenderFill(ValtaVel.IGeometryRenderer renderer)
        {
        }

        /// <summary>
        /// Both flags default to false, so a plain call draws only the outline, without fill or
        /// extra stroke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Render(ValtaVel.IGeometryRenderer renderer, bool renderFill = false, bool extraStroke = false)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenderAnchors(ValtaVel.IGeometryRenderer renderer)
        {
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
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RebuildTriangles()
        {
        }

        /// <summary>
        /// Have to put this burden onto the collection here.  We can't expect the element to change itself...
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateElements()
        {
        }

        /// <summary>
        /// We turn the polygon into a pseudo triangularization of the area.
        /// If each segment has an anchor on its midpoint, then we can move
        /// an individual vertices.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Collections.Generic.List<BasicTriangle> BuildTriangles()
        {
            return default(System.Collections.Generic.List<BasicTriangle>);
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
            distance = 0;
            return default(IBasicGeometry);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Pick GetPick(BasicPickVector pickVector)
        {
            return default(Pick);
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
                return null;
            }
        }

        public BoundingBox Bounds
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return null; }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void CalcBounds()
        {
        }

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
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FindOrigin(out BasicPoint origin, out BasicVector xAxis)
        {
            // Both out parameters must be assigned before returning. The fallback is the world
            // origin with the X unit vector as the axis.
            origin = BasicPoint.Origin;
            xAxis = BasicVector.UnitX;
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
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Contains(BasicPoint p)
        {
            return true;

        }

        /// <summary>
        /// IWDException: This routine should be expanded to look for subcases, notably
        /// where some of the items are point (IdealItem based) targets and when we
        /// actually return an intersection of the intersections.
        /// </summary>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Contains(IGeometricContainer item)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Intersects(IGeometricContainer item)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance2D(IGeometricContainer test, System.Collections.Generic.List<BasicPoint> intersections)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance(IGeometricContainer test, System.Collections.Generic.List<BasicPoint> intersections)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance2D(IGeometricContainer test)
        {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance(IGeometricContainer test)
        {
            return 0;
        }

        /// <summary>
        /// The flat argument chooses between planar and full distance. The other overloads cover
        /// the same cases with fewer arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public double Distance(IGeometricContainer test, bool flat, System.Collections.Generic.List<BasicPoint> intersections)
        {
            return 0;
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
                return default(System.Collections.Generic.List<IBasicGeometry>);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetInfo(ref System.Collections.Generic.Dictionary<string, object> info)
        {
        }

        // --------------------------------------------------------------------------
        //  ICloneable interface
        // --------------------------------------------------------------------------

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            return null;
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
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Pick HitTest(BasicPickVector pickVector)
        {
            return default(Pick);
        }

        public BasicL2D.L2DHit InteractionHandle
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return default(BasicL2D.L2DHit); }
        }

        /// <summary>
        /// Begin, Interact and End form one drag. Begin fixes the pick and the starting state, and
        /// UndoInteraction rolls the region back to that state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Begin(BasicPickVector pickVector, InteractionFlags flags)
        {
        }

        /// <summary>
        /// Versions we can call on an RC2D and return the second hit two -- for specific cases.
        /// </summary>
        /// 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int FindSecondHitIndex(BasicPoint point, BasicL2D.L2DHit hit)
        {
            return default(int);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UndoInteraction()
        {
        }

        /// <summary>
        /// The interactionScale argument turns the pointer movement into model distance between the
        /// from-vector and the to-vector.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo, InteractionFlags flags, double interactionScale)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void End(BasicPickVector pickVector, InteractionFlags flags)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCollisionTest(HasCollision tester)
        {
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
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Revert(AbstractStateChange change)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Repeat(ref AbstractStateChange change)
        {
            return true;
        }

        // --------------------------------------------------------------------------
        //  IRenderableGeometry interface
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ValtaVel.IRenderableBasicGeometry.Render(ValtaVel.IGeometryRenderer renderer)
        {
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
            return default(RenderedGeometry);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RenderArrow(ValtaVel.IGeometryRenderer renderer, BasicPoint point, BasicVector direction)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenderLine(ValtaVel.IGeometryRenderer renderer, BasicLine line)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RenderAnchor(ValtaVel.IGeometryRenderer renderer, BasicPoint point, BasicVector direction)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildHoverGeometry(BasicPickVector pickVector, ValtaVel.IGeometryRenderer renderer)
        {
            return default(RenderedGeometry);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildSelectedGeometry(BasicPickVector pickVector, ValtaVel.IGeometryRenderer renderer)
        {
            return default(RenderedGeometry);
        }

        /// <summary>
        /// ICompositeGeometry withOut the state change --> reset.  This
        /// is really for temporary operations (thread based) and should never
        /// be assigned to the underlying UI etc.
        /// </summary>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Region BuildTransformed(BasicMatrix m)
        {
            return default(Region);
        }

        /// <summary>
        /// Simple aggregated start point - simpleClosedPoligon -- just return the StartPoint of first line.
        /// </summary>
        private BasicPoint StartPoint
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return default(BasicPoint);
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
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CancelNullTransactions()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void EndTransaction()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool InTransaction()
        {
            return true;
        }

        /// <summary>
        /// Telerik wants their own list to manage this stuff - so we just return a list of the IBasicGeometries
        /// they want to create an add / delete mechanism for
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<IBasicGeometry> Decompose()
        {
            return default(System.Collections.Generic.List<IBasicGeometry>);
        }

        public bool EnableTracking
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

        public bool SuppressPropertyChangeTracking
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

        // --------------------------------------------------------------------------
        //  implementation "events": change stuff etc.
        // --------------------------------------------------------------------------

        public event CommandExecutedHandler CommandExecuted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void FireCommandExecuted([CallerMemberName] string command = "", params object[] args)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ActionWithUntrackedProperties(Action action)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public T ActionWithUntrackedProperties<T>(Func<T> func)
        {
            return default(T);
        }

        // --------------------------------------------------------------------------
        //  ITestCaptureSupport
        // --------------------------------------------------------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PelleVio.ITestCaptureSupport CreateFrom(System.IO.BinaryReader reader)
        {
            return default(ITestCaptureSupport);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void BinarySerializeOut(System.IO.BinaryWriter writer)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string BinarySerializeOut()
        {
            return default(string);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        {
            return default(string);
        }

        /// <summary>
        /// Pre: The entity in wc is in units space
        /// Post: If the bounds are outside the Bounds model system, then they are changed and an event is fired
        /// not going to ever happen unless the user goes outside.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToBounds(BoundingBox b)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsNaturalElement(IBasicGeometry element)
        {
            return true;
        }
    }

}
