/*
 * A reserved area is a nest contour that keeps its outline, rules, editing, undo, attributes and
 * binary form in a private ObveRex.Region, with nearly every member passing straight through to
 * it. Each constructor builds or copies that region and then calls InitializeArea, which
 * subscribes to the region's events and fills the inherited Geometries from the region's
 * decomposition. When the region reports a change to Area, Geometries is rebuilt before the change
 * is raised again on this object. Region commands are raised again as this object's
 * CommandExecuted. Only MarkSlab and SourceDigitalTemplate are stored here.
 */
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
    /// The region field is assigned in every constructor before InitializeArea runs, so members
    /// that pass through to it can rely on it being set.
    /// </summary>
    public class ReservedArea : NestContour, ICloneable, IInteractiveGeometry, IRenderableBasicGeometry,
        IGeometryAttributeProvider, ITestableModel, INotifyPropertyChanged, ITestCaptureSupport
    {
        /// <summary>
        /// The area's outline and its rules (anchors, containment, undo) are those of a region.
        /// </summary>
        private ObveRex.Region region;
        /// <summary>
        /// Kept outside the region: Render passes it to the region's drawing, GetInfo reports it,
        /// and the copy constructor copies it, but the region never sees a change to it.
        /// </summary>
        private bool markSlab;
        /// <summary>
        /// Stored only here, with no change notification; the binary form and CreateFrom do not
        /// carry it.
        /// </summary>
        private string sourceDigitalTemplate;

        #region Construction and Destruction

        /// <summary>
        /// The text combines the region's point count and area, as "Reserved area, 4 points, area "
        /// followed by the area value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        { return "Reserved area, " + region.Polygon.Points.Count + " points, area " + region.Area.Area; }

        public bool MarkSlab
        {
            get { return markSlab; }
            // The event is raised on every set, even when the value does not change.
            set { markSlab = value; RaisePropertyChanged(); }
        }

        /// <summary>
        /// If the region raises PropertyChanged named "Area" after this setter runs,
        /// HandlePropertyChanged rebuilds Geometries.
        /// </summary>
        public BasicL2D Area
        {
            get { return region.Area; }
            set { region.Area = value; }
        }

        [XmlIgnore]
        public Color BorderColor { get { return region.BorderColor; } }

        [XmlIgnore]
        public Color InteriorColor { get { return region.InteriorColor; } }

        public SerializedPoints Polygon
        {
            get { return region.Polygon; }
            set { region.Polygon = value; }
        }

        public bool PolygonClosed { get { return region.PolygonClosed; } }

        public int OriginIndex
        {
            get { return region.OriginIndex; }
            set { region.OriginIndex = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOriginAtMinXYPoint()
        { region.SetOriginAtMinXYPoint(); }

        [XmlIgnore]
        public bool Editing
        {
            get { return region.Editing; }
            set { region.Editing = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea()
        { region = new ObveRex.Region(); InitializeArea(); }

        /// <summary>
        /// Builds a new region from r and subscribes to that one, so the events of r itself are not
        /// handled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(ObveRex.Region r)
        { region = new ObveRex.Region(r); InitializeArea(); }

        /// <summary>
        /// Only the region, the mark flag and the template name are taken from ra; handlers on ra's
        /// events are not copied, and new subscriptions are made on the new region.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(ReservedArea ra)
        {
            region = new ObveRex.Region(ra.region);
            markSlab = ra.markSlab;
            sourceDigitalTemplate = ra.sourceDigitalTemplate;
            InitializeArea();
}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(BasicL2D l2d)
        { region = new ObveRex.Region(l2d); InitializeArea(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(List<BasicPoint> polygon)
        { region = new ObveRex.Region(polygon); InitializeArea(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(BasicPoint min, BasicPoint max)
        { region = new ObveRex.Region(min, max); InitializeArea(); }

        /// <summary>
        /// Attributes are applied after InitializeArea, so each one goes through the region's
        /// indexer while this object is already listening to the region; null means no attributes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReservedArea(BasicRectangle2D rect, Dictionary<string, object> attributes = null)
        {
            region = new ObveRex.Region(rect);
            InitializeArea();
            if (attributes != null)
                foreach (KeyValuePair<string, object> attribute in attributes)
                    ApplyAttribute(attribute);
}

        /// <summary>
        /// Must run once, after the region is set; calling it again would subscribe the handlers a
        /// second time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeArea()
        {
            // The area's rules live in its region; the contour's outline follows the region.
            region.PropertyChanged += HandlePropertyChanged;
            // The lambda unpacks the region's command arguments so they can be raised again on
            // this object.
            region.CommandExecuted += (sender, e) => HandleCommandExecuted(sender, e.Command, e.Args);
            RefreshState();
}

        /// <summary>
        /// The region's sender is dropped; FireCommandExecuted raises the event with this area as
        /// its sender.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleCommandExecuted(object sender, string command = "", params object[] args)
        { FireCommandExecuted(command, args); }

        /// <summary>
        /// The refresh comes before the event is raised again, so listeners that read Geometries on
        /// an Area change see the new decomposition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Area))
                RefreshState();
            RaisePropertyChanged(e.PropertyName);
}
        #endregion

        #region Public Properties
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConsistencyCheck()
        { region.ConsistencyCheck(); }

        /// <summary>
        /// Overrides the contour's template name with the value held in the field.
        /// </summary>
        public override string SourceDigitalTemplate {
            get { return sourceDigitalTemplate; }
            set { sourceDigitalTemplate = value; }
}
        #endregion

        #region Public Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BasicL2D BuildL2DFromPolygon(System.Collections.Generic.List<BasicPoint> polygon)
        { return ObveRex.Region.BuildL2DFromPolygon(polygon); }

        /// <summary>
        /// finalPosition and margins are ignored; the region draws with this area's MarkSlab flag
        /// and the selected state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(IGeometryRenderer renderer, bool selected, bool finalPosition, bool margins)
        { region.Render(renderer, MarkSlab, selected); }

        /// <summary>
        /// The color is set once, then each usable area of the region is drawn as one point list;
        /// if there are no usable areas, nothing is drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderFill(IGeometryRenderer renderer, Color color, bool finalOrientation)
        {
            renderer.SetColor(color);
            foreach (List<BasicPoint> area in region.Area.UsableAreas)
                renderer.Render(area);
}

        /// <summary>
        /// Texture drawing falls back to a plain fill in the template color; skipTop has no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RenderTexture(IGeometryRenderer renderer, Color templateColor, bool skipTop = false)
        { RenderFill(renderer, templateColor, true); }

        /// <summary>
        /// The cast selects the region's IRenderableBasicGeometry Render, not its three-argument
        /// overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(IGeometryRenderer renderer)
        { ((IRenderableBasicGeometry)region).Render(renderer); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MovePickedAnchor(BasicVector deltaVector)
        { region.MovePickedAnchor(deltaVector); }
        #endregion

        #region virtual properties and methods
        public override BoundingBox WorkingBounds { get { return region.WorkingBounds; } }

        public override BasicMatrix WorkingTransform {
            get { return region.WorkingTransform; }
            set { region.WorkingTransform = value; }
}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FindOrigin(out BasicPoint origin, out BasicVector xAxis)
        { region.FindOrigin(out origin, out xAxis); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GetInfo(ref Dictionary<string, object> info)
        {
            region.GetInfo(ref info);
            info[nameof(MarkSlab)] = markSlab;
}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object Clone()
        { return new ReservedArea(this); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHelp(BasicPickVector pickVector, InteractionFlags flags)
        { return region.GetHelp(pickVector, flags); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Pick HitTest(BasicPickVector pickVector)
        { return region.HitTest(pickVector); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Begin(BasicPickVector pickVector, InteractionFlags flags)
        { region.Begin(pickVector, flags); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Interact(BasicPickVector pickVectorFrom, BasicPickVector pickVectorTo, InteractionFlags flags,
            double interactionScale)
        { return region.Interact(pickVectorFrom, pickVectorTo, flags, interactionScale); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void End(BasicPickVector pickVector, InteractionFlags flags)
        { region.End(pickVector, flags); }

        /// <summary>
        /// The region's own geometry argument is discarded, so the tester is always called with
        /// this area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCollisionTest(HasCollision tester)
        { region.SetCollisionTest(geometry => tester(this)); }

        /// <summary>
        /// Transactions open and close on the region, so changes made through the region are
        /// grouped into changeList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartTransaction(CompositeStateChange changeList)
        { region.StartTransaction(changeList); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EndTransaction()
        { region.EndTransaction(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CancelNullTransactions()
        { region.CancelNullTransactions(); }

        /// <summary>
        /// Replaces the inherited Geometries with the region's current decomposition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshState()
        { Geometries = region.Decompose(); }

        /// <summary>
        /// Update, Revert and Repeat act on the region alone, so MarkSlab and the template name are
        /// outside what they change.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Update(AbstractStateChange change)
        { return region.Update(change); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Revert(AbstractStateChange change)
        { return region.Revert(change); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Repeat(ref AbstractStateChange change)
        { return region.Repeat(ref change); }
        #endregion

        #region IRenderableBasicGeometry members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildNormalGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        { return region.BuildNormalGeometry(pickVector, renderer); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildHoverGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        { return region.BuildHoverGeometry(pickVector, renderer); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RenderedGeometry BuildSelectedGeometry(BasicPickVector pickVector, IGeometryRenderer renderer)
        { return region.BuildSelectedGeometry(pickVector, renderer); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DestroyRenderedGeometry()
        { region.DestroyRenderedGeometry(); }
        #endregion

        #region methods
        /// <summary>
        /// Returns a new decomposition each call without storing it; RefreshState is the path that
        /// stores one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IBasicGeometry> Decompose()
        { return region.Decompose(); }
        #endregion

        #region ITestableModel
        /// <summary>
        /// Reads and writes go straight to the region's attribute store, the same path
        /// ApplyAttribute uses.
        /// </summary>
        public object this[string key]
        {
            get { return region[key]; }
            set { region[key] = value; }
        }

        /// <summary>
        /// Attributes are written to XML once, under the "Attributes" element, because the
        /// dictionary view below is ignored by XML serialization.
        /// </summary>
        [XmlElement("Attributes")]
        public AttributeDictionary SerializedAttributes
        {
            get { return region.SerializedAttributes; }
            set { region.SerializedAttributes = value; }
        }

        [XmlIgnore]
        public Dictionary<string, object> Attributes
        {
            get { return region.Attributes; }
            set { region.Attributes = value; }
        }

        public bool EnableTracking
        {
            get { return region.EnableTracking; }
            set { region.EnableTracking = value; }
        }

        public bool SuppressPropertyChangeTracking
        {
            get { return region.SuppressPropertyChangeTracking; }
            set { region.SuppressPropertyChangeTracking = value; }
        }

        /// <summary>
        /// Raised by FireCommandExecuted, either directly or when the region runs a command.
        /// </summary>
        public event CommandExecutedHandler CommandExecuted;

        /// <summary>
        /// Called without a command name, it uses the name of the calling member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void FireCommandExecuted([CallerMemberName] string command = "", params object[] args)
        { CommandExecuted?.Invoke(this, new CommandExecutedArgs { Command = command, Args = args }); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActionWithUntrackedProperties(Action action)
        { region.ActionWithUntrackedProperties(action); }

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }

        /// <summary>
        /// Raises one event per name, in the given order; a call with a single string uses the
        /// other overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            foreach (string propertyName in propertyNames)
                RaisePropertyChanged(propertyName);
}
        #endregion

        #region ITestCaptureSupport
        /// <summary>
        /// Only the region is read back, so the new area starts with MarkSlab false and no template
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ITestCaptureSupport CreateFrom(BinaryReader reader)
        { return new ReservedArea((ObveRex.Region)region.CreateFrom(reader)); }

        /// <summary>
        /// Writes only the region, which matches what CreateFrom reads.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BinarySerializeOut(BinaryWriter writer)
        { region.BinarySerializeOut(writer); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string BinarySerializeOut()
        { return region.BinarySerializeOut(); }

        /// <summary>
        /// Wraps the region's constructor text so that it calls the ReservedArea(Region)
        /// constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AsTestConstructor()
        { return "new ReservedArea(" + region.AsTestConstructor() + ")"; }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddToBounds(BoundingBox b)
        { region.AddToBounds(b); }

        /// <summary>
        /// Goes through the region's indexer, so any notice the region raises for it reaches
        /// HandlePropertyChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAttribute(KeyValuePair<string, object> attribute)
        { region[attribute.Key] = attribute.Value; }
    }
}
