using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using PririRen;

using GarviZo;

using ObveRex;
using FenreLor;
using ValtaVel;
using CalvoTia;

using PelleVio;

using TelbeRo;


namespace GarteLio
{
    /// <summary>
    /// Reserved region of a slab, as a polygon area that can be marked, drawn, edited
    /// interactively, carry attributes, take part in undo transactions and be captured for tests.
    /// </summary>
    public class ReservedArea : NestContour, ICloneable, IInteractiveGeometry, IRenderableBasicGeometry,
        IGeometryAttributeProvider, ITestableModel, INotifyPropertyChanged, ITestCaptureSupport
    {
        #region Construction and Destruction

        /// <summary>
        /// NoInlining keeps each member as its own stack frame, so stack traces and profiling show
        /// it by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        { return default(string); }

        public bool MarkSlab
        {
            get { return true; }
            set { }
        }

        public BasicL2D Area
        {
            get { return default(BasicL2D); }
            set { }
        }

        /// <summary>
        /// XmlSerializer cannot write System.Drawing.Color, so the display colours are left out of
        /// the XML.
        /// </summary>
        [XmlIgnore]
        public Color BorderColor { get { return default(Color); } }

        [XmlIgnore]
        public Color InteriorColor { get { return default(Color); } }

        public SerializedPoints Polygon
        {
            get { return default(SerializedPoints); }
            set { }
        }

        public bool PolygonClosed { get { return true; } }

        /// <summary>
        /// Index into the polygon of the vertex used as the area's origin.
        /// </summary>
        public int OriginIndex
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Moves the origin to the polygon point with the least X and Y.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOriginAtMinXYPoint()
        { }

        /// <summary>
        /// Editing is interaction state during a session and is left out of the persisted XML.
        /// </summary>
        [XmlIgnore]
        public bool Editing
        {
            get { return true; }
            set { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(ObveRex.Region r)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(ReservedArea ra)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(BasicL2D l2d)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(List<BasicPoint> polygon)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(BasicPoint min, BasicPoint max)
        { }

        /// <summary>
        /// Attributes defaults to null, so callers can build an area from a rectangle without
        /// supplying any.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(BasicRectangle2D rect, Dictionary<string, object> attributes = null)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeArea()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleCommandExecuted(object sender, string command = "", params object[] args)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        { }
        #endregion

        #region Public Properties
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConsistencyCheck()
        { }

        public override string SourceDigitalTemplate { get { return default(string); } set { } }
        #endregion

        #region Public Methods

        /// <summary>
        /// Static, so a BasicL2D can be built from a point list without creating a ReservedArea.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BasicL2D BuildL2DFromPolygon(System.Collections.Generic.List<BasicPoint> polygon)
        { return default(BasicL2D); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(IGeometryRenderer renderer, bool selected, bool finalPosition, bool margins)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderFill(IGeometryRenderer renderer, Color color, bool finalOrientation)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderTexture(IGeometryRenderer renderer, Color templateColor, bool skipTop = false)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(IGeometryRenderer renderer)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MovePickedAnchor(BasicVector deltaVector)
        { }
        #endregion

        #region virtual properties and methods
        public override BoundingBox WorkingBounds { get { return default(BoundingBox); } }

        public override BasicMatrix WorkingTransform { get { return default(BasicMatrix); } set { } }

        /// <summary>
        /// Both outputs are assigned on every path, as the out parameters require.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FindOrigin(out BasicPoint origin, out BasicVector xAxis)
        { origin = default(BasicPoint); xAxis = default(BasicVector); }

        /// <summary>
        /// Info is passed by ref, so the method may add to the caller's dictionary or replace it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetInfo(ref Dictionary<string, object> info)
        { }

        /// <summary>
        /// Virtual, so subclasses can return a copy of their own type through ICloneable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object Clone()
        { return default(object); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHelp(BasicPickVector pickVector, InteractionFlags flags)
        { return default(string); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Pick HitTest(BasicPickVector pickVector)
        { return default(Pick); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Begin(BasicPickVector pickVector, InteractionFlags flags)
        { }

        /// <summary>
        /// Interaction runs in order: Begin, then Interact once per pointer move, then End.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo, InteractionFlags flags,
            double interactionScale)
        { return default(bool); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void End(BasicPickVector pickVector, InteractionFlags flags)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCollisionTest(HasCollision tester)
        { }

        /// <summary>
        /// Changes made between StartTransaction and EndTransaction are collected into the given
        /// composite change for undo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartTransaction(CompositeStateChange changeList)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EndTransaction()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelNullTransactions()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshState()
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Update(AbstractStateChange change)
        { return default(bool); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Revert(AbstractStateChange change)
        { return default(bool); }

        /// <summary>
        /// The change is passed by ref, so repeating it may hand back a different change object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Repeat(ref AbstractStateChange change)
        { return default(bool); }
        #endregion

        #region IRenderableBasicGeometry members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildNormalGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        { return default(RenderedGeometry); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildHoverGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        { return default(RenderedGeometry); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildSelectedGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        { return default(RenderedGeometry); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DestroyRenderedGeometry()
        { }
        #endregion

        #region methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IBasicGeometry> Decompose()
        { return default(List<IBasicGeometry>); }
        #endregion

        #region ITestableModel
        /// <summary>
        /// Indexer over the attributes by key string.
        /// </summary>
        public object this[string key]
        {
            get { return default(object); }
            set { }
        }

        /// <summary>
        /// XmlSerializer cannot write Dictionary, so attributes go to the XML through this
        /// AttributeDictionary under the element name "Attributes".
        /// </summary>
        [XmlElement("Attributes")]
        public AttributeDictionary SerializedAttributes
        {
            get { return default(AttributeDictionary); }
            set { }
        }

        /// <summary>
        /// Working dictionary of attributes, left out of the XML in favour of SerializedAttributes.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, object> Attributes
        {
            get { return default(Dictionary<string, object>); }
            set { }
        }

        public bool EnableTracking
        {
            get { return default(bool); }
            set { }
        }

        public bool SuppressPropertyChangeTracking
        {
            get { return default(bool); }
            set { }
        }

        public event CommandExecutedHandler CommandExecuted;

        /// <summary>
        /// With no command given, CallerMemberName fills in the calling member's name, so a bare
        /// call reports the member that fired it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FireCommandExecuted([CallerMemberName] string command = "", params object[] args)
        { }

        /// <summary>
        /// Runs the action as a unit under the untracked-properties setting this method's name
        /// refers to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActionWithUntrackedProperties(Action action)
        { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters can call this with no
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        { }

        /// <summary>
        /// Overload for raising changes for several properties in one call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(params string[] propertyNames)
        { }
        #endregion

        #region ITestCaptureSupport
        /// <summary>
        /// Builds a new capture object from the reader rather than filling this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITestCaptureSupport CreateFrom(BinaryReader reader)
        { return default(ITestCaptureSupport); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BinarySerializeOut(BinaryWriter writer)
        { }

        /// <summary>
        /// Overload that returns the binary form as a string instead of writing to a stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BinarySerializeOut()
        { return default(string); }

        /// <summary>
        /// Returns the area as constructor source text for use in tests.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        { return default(string); }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToBounds(BoundingBox b)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAttribute(KeyValuePair<string, object> attribute)
        { }
    }
}
