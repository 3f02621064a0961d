namespace ObveRex
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.IO;
  using System.Xml;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using GarviZo;
  using PririRen;
  using FenreLor;
  using PelleVio;
  using ValtaVel;
  using GarviZo.Unit;

  /// <summary>
  /// The nq specifier shows the DebuggerDisplay string without surrounding quotes in the debugger.
  /// </summary>
  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public class Text : AbstractInteractiveGeometryModel, IRenderableGeometryModel, ITransformableGeometricContainer, IGeometricContainer, ICloneable, ITestCaptureSupport, IXmlSerializable
  {
    /// <summary>
    /// Left is the first member, so default(Alignments) is Left. Reordering the members changes
    /// what an unset alignment means, and what the Alignment getter returns.
    /// </summary>
    public enum Alignments
    {
      Left,
      Center,
      Right
    }

    private string DebuggerDisplay
    {
      get { return null; }
    }

    public bool Disposed { get { return true; } }

    public void Dispose()
    {

    }

    protected virtual void Dispose(bool disposing)
    {

    }

    private BasicPoint location;
    private BasicPoint navigateLeaderAnchor;
    private bool arrow;
    private bool leader;
    private Degree rotation;
    private System.Drawing.Color color;
    private string value;
    private System.Drawing.Font font;
    private object importedNote;
    private bool navigateAppendLeader;
    private Alignments alignment;

    public Text(string text, BasicPoint location, Degree rotation, System.Drawing.Font font)
    {

    }

    public Object ImportedNote
    {
      get { return null; }
      set { }
    }

    public BasicPoint LeaderAnchor
    {
      get { return default(BasicPoint); }
      set { }
    }

    public BasicPoint Anchor
    {
      get { return default(BasicPoint); }
      set { }
    }

    public bool Arrow
    {
      get { return true; }
      set { }
    }

    public bool Leader
    {
      get { return true; }
      set { }
    }

    public Degree Rotation
    {
      get { return default(Degree); }
      set { }
    }

    public System.Drawing.Color Color
    {
      get { return default(System.Drawing.Color); }
      set { }
    }

    public System.Drawing.Font Font
    {
      get { return null; }
      set { }
    }

    public string Content
    {
      get { return null; }
      set { }
    }

    public Alignments Alignment
    {
      // default(Alignments) is Left.
      get { return default(Alignments); }
      set { }
    }

    private void InvalidateGraphics()
    {

    }

    private void ApplyTransformationSilently(BasicMatrix worldTransform)
    {

    }

    private void SetTextValuesSilently(BasicPoint location, BasicVector normal, Degree rotation)
    {

    }

    private void SetTransformationSilently(BasicPoint location, BasicVector up, Degree rotation)
    {

    }

    private void SetNormalSilently(BasicVector value)
    {

    }

    private void SetXvectorSilently(BasicVector xVector)
    {

    }

    private void SetWorldTransformForFontTestCaseSilently(BasicMatrix value)
    {

    }

    private void CreateDefaultTransform()
    {

    }

    protected UnifiedBufferContourData GraphicsDataInterior
    {
      get { return null; }
    }

    private bool invisible;

    protected uint contourIndexInterior;
    private UnifiedBufferContourData fontData;
    public bool Invisible
    {
      get { return true; }
      set { }
    }

    protected UnifiedBufferRenderedGeometry boundBuffer;

    /// <summary>
    /// IXmlSerializable implementations return null here; XmlSerializer does not use this schema.
    /// </summary>
    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {

    }

    public void WriteXml(XmlWriter writer)
    {

    }

    public override void AddToBounds(BoundingBox b)
    {

    }

    public override Pick CalculateCurrentPick()
    {
      return default(Pick);
    }

    public override void ProcessPotentialInteractionChanges(String change)
    {

    }

    /// <summary>
    /// The default for ignoreCoordinateSystem is compiled into each call site. Changing it affects
    /// callers only once they are recompiled.
    /// </summary>
    public override bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false)
    {
      return true;
    }

    private void Invalidate()
    {

    }

    private void ApplyDXFCompatibilityTransform()
    {

    }

    private TriangulatedText compatibilityTextTriangles;
    public TriangulatedText TextTriangles
    {
      get { return null; }
      set { }
    }

    public void AddToBuffer(UnifiedBufferRenderedGeometry buffer)
    {

    }

    public void AddTemporaryGeometryToBuffer(UnifiedBufferRenderedGeometry buffer, List<Pick> pickList)
    {

    }

    protected HistoryCoordinateSystem textureTransform;
    protected HistoryCoordinateSystem layoutTransform;

    public HistoryCoordinateSystem LayoutTransform
    {
      get { return null; }
    }

    public HistoryCoordinateSystem TextureTransform
    {
      get { return null; }
    }

    public HistoryCoordinateSystem PreviewTransform
    {
      get { return null; }
    }

    public BasicPoint oldMarker { get; set; }

    public BasicPoint mouseMarker { get; set; }

    public TParameter parameterMarker { get; set; }

    public List<IGeometry> lines { get; set; }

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
    /// The text keeps no derived geometry beyond its elements, so recomputing marks it up to date.
    /// </summary>
    public void Recompute()
    {
      SetComputed(true);
    }

    protected HistoryCoordinateSystem worldTransform;
    public BasicMatrix WorkingTransform
    {
      get { return null; }
      set { }
    }

    public bool Contains(IGeometricContainer item)
    {
      return true;
    }

    public bool Contains(BasicPoint point)
    {
      return true;
    }

    public bool Intersects(IGeometricContainer item)
    {
      return true;
    }

    public BoundingBox Bounds
    {
      get { return null; }
    }

    public List<IBasicGeometry> Elements
    {
      get { return null; }
    }

    /// <summary>
    /// Passed by ref, so the method may replace the dictionary, not just add to it. Callers must
    /// pass a variable that has already been assigned.
    /// </summary>
    public void GetInfo(ref Dictionary<string, object> info)
    {
    }

    /// <summary>
    /// ICloneable returns object, so callers have to cast the result back to Text.
    /// </summary>
    public object Clone()
    {
      return null;
    }

    /// <summary>
    /// Part of ITestCaptureSupport: builds an object from a binary stream rather than filling in
    /// this instance.
    /// </summary>
    public ITestCaptureSupport CreateFrom(BinaryReader reader)
    {
      return null;
    }

    public void BinarySerializeOut(BinaryWriter writer)
    {

    }

    public String BinarySerializeOut()
    {
      return null;
    }

    public string AsTestConstructor()
    {
      return null;
    }
  }
}
