/*
 * Models a piece of annotation text: its content, anchor point, rotation, font, alignment, colour
 * and leader flags. Property setters store the value, drop the cached glyph data, and, for anchor
 * and rotation, rebuild worldTransform from the anchor and rotation. The constructor builds that
 * frame too, so the frame always exists once construction is done. Bounds measures the text afresh
 * on each call, and containment, picking, intersection and Elements all work from that box. The
 * XML and binary forms store the same fields: content, anchor, rotation, font and alignment.
 */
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

  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public class Text : AbstractInteractiveGeometryModel, IRenderableGeometryModel, ITransformableGeometricContainer, IGeometricContainer, ICloneable, ITestCaptureSupport, IXmlSerializable
  {
    /// <summary>
    /// Sets how far back from the anchor Bounds starts the box: no distance, half the width, or the
    /// whole width.
    /// </summary>
    public enum Alignments
    {
      Left,
      Center,
      Right
    }

    /// <summary>
    /// Shows, for example, Text "A" followed by the anchor.
    /// </summary>
    private string DebuggerDisplay
    {
        get { return "Text \"" + value + "\" at " + location; }
    }

    public bool Disposed { get { return disposed; } }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Calling this a second time returns early, because the flag is only set once the buffers are
    /// dropped.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      // The text holds its graphics buffers only; they are let go.
      if (disposed)
        return;
      fontData = null;
      boundBuffer = null;
      compatibilityTextTriangles = null;
      disposed = true;
    }

    private BasicPoint location;
    /// <summary>
    /// Clone copies this field, but neither the XML form nor the binary form stores it.
    /// </summary>
    private BasicPoint navigateLeaderAnchor;
    private bool arrow;
    private bool leader;
    /// <summary>
    /// The constructor replaces null with 0, and the code that reads this field also treats null as
    /// 0.
    /// </summary>
    private Degree rotation;
    private System.Drawing.Color color;
    private string value;
    private System.Drawing.Font font;
    private object importedNote;
    private bool navigateAppendLeader;
    private Alignments alignment;
    private bool disposed;

    /// <summary>
    /// The text starts black and left aligned, and the frame is built last so it reflects the
    /// anchor and rotation just stored.
    /// </summary>
    public Text(string text, BasicPoint location, Degree rotation, System.Drawing.Font font)
    {
      this.value = text;
      this.location = location;
      this.rotation = rotation ?? new Degree(0);
      this.font = font;
      this.color = System.Drawing.Color.Black;
      this.alignment = Alignments.Left;
      CreateDefaultTransform();
    }

    public Object ImportedNote
    {
      get { return importedNote; }
      set { SetProperty(ref importedNote, value); }
    }

    public BasicPoint LeaderAnchor
    {
      get { return navigateLeaderAnchor; }
      set { SetProperty(ref navigateLeaderAnchor, value); InvalidateGraphics(); }
    }

    public BasicPoint Anchor
    {
      get { return location; }
      // The field is stored first so the frame that is rebuilt next uses the new anchor.
      set { SetProperty(ref location, value); CreateDefaultTransform(); InvalidateGraphics(); }
    }

    public bool Arrow
    {
      get { return arrow; }
      set { SetProperty(ref arrow, value); InvalidateGraphics(); }
    }

    public bool Leader
    {
      get { return leader; }
      set { SetProperty(ref leader, value); InvalidateGraphics(); }
    }

    public Degree Rotation
    {
      get { return rotation; }
      set { SetProperty(ref rotation, value); CreateDefaultTransform(); InvalidateGraphics(); }
    }

    public System.Drawing.Color Color
    {
      get { return color; }
      set { SetProperty(ref color, value); InvalidateGraphics(); }
    }

    public System.Drawing.Font Font
    {
      get { return font; }
      set { SetProperty(ref font, value); InvalidateGraphics(); }
    }

    public string Content
    {
      get { return value; }
      set { SetProperty(ref this.value, value); InvalidateGraphics(); }
    }

    public Alignments Alignment
    {
      get { return alignment; }
      set { SetProperty(ref alignment, value); InvalidateGraphics(); }
    }

    /// <summary>
    /// boundBuffer is kept here; only Dispose clears it.
    /// </summary>
    private void InvalidateGraphics()
    {
      // The glyphs are built again the next time the text is drawn.
      fontData = null;
      compatibilityTextTriangles = null;
    }

    /// <summary>
    /// Fields are written directly rather than through SetProperty. Rebuilding the frame at the end
    /// keeps only the moved anchor and the summed Z turn; for example, rotation 30 and a matrix
    /// angle of 15 give 45.
    /// </summary>
    private void ApplyTransformationSilently(BasicMatrix worldTransform)
    {
      // The anchor moves with the transform and the text turns by its turn about Z.
      location = worldTransform.Transform(location);
      rotation = new Degree(rotation.DoubleValue + worldTransform.angle);
      CreateDefaultTransform();
    }

    /// <summary>
    /// Only the sign of the normal's Z component has any effect, through SetNormalSilently.
    /// </summary>
    private void SetTextValuesSilently(BasicPoint location, BasicVector normal, Degree rotation)
    {
      this.location = location;
      this.rotation = rotation;
      SetNormalSilently(normal);
    }

    private void SetTransformationSilently(BasicPoint location, BasicVector up, Degree rotation)
    {
      // The text's X direction is its up direction turned a quarter clockwise.
      this.location = location;
      this.rotation = rotation;
      SetXvectorSilently(new BasicVector(up.y, -up.x, 0));
    }

    /// <summary>
    /// The frame is reset first and then flipped 180 degrees about X only when the normal points
    /// down. For example, (0, 0, -1) flips the frame, while (0, 0, 1) and any normal with z = 0
    /// leave it as it is.
    /// </summary>
    private void SetNormalSilently(BasicVector value)
    {
      CreateDefaultTransform();
      if (value.z < 0)
        worldTransform.Frame = worldTransform.Frame.Multiply(BasicMatrix.CreateAngleAxis(180, 1, 0, 0));
    }

    private void SetXvectorSilently(BasicVector xVector)
    {
      // Converts the direction to degrees. For example, (0, 1) gives 90 and (-1, 0) gives 180; an
      // up vector of (0, 1, 0) passed from SetTransformationSilently gives (1, 0, 0) and therefore
      // 0.
      rotation = new Degree(Math.Atan2(xVector.y, xVector.x) * 180 / Math.PI);
      CreateDefaultTransform();
    }

    private void SetWorldTransformForFontTestCaseSilently(BasicMatrix value)
    {
        // Replaces the whole frame without using the anchor or rotation, so the next
        // CreateDefaultTransform call overwrites it.
        worldTransform = new HistoryCoordinateSystem { Frame = value };
    }

    private void CreateDefaultTransform()
    {
      // The text's frame: at its anchor, turned by its rotation.
      BasicMatrix frame = BasicMatrix.MakeTranslation(new BasicVector(location ?? BasicPoint.Origin)) * BasicMatrix.CreateAngleAxis(rotation == null ? 0 : rotation.DoubleValue, 0, 0, 1);
      // The existing coordinate-system object is reused, so anyone holding PreviewTransform sees
      // the new frame.
      if (worldTransform == null)
        worldTransform = new HistoryCoordinateSystem();
      worldTransform.Frame = frame;
    }

    protected UnifiedBufferContourData GraphicsDataInterior
    {
        get { return fontData; }
    }

    private bool invisible;

    protected uint contourIndexInterior;
    private UnifiedBufferContourData fontData;
    public bool Invisible
    {
      get { return invisible; }
      set { SetProperty(ref invisible, value); }
    }

    protected UnifiedBufferRenderedGeometry boundBuffer;

    public XmlSchema GetSchema()
    {
      return null;
    }

    /// <summary>
    /// A missing number reads as 0 and a missing alignment as Left. An unknown alignment name makes
    /// Enum.Parse throw.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
      // <Text x="" y="" z="" rotation="" alignment="" font="">content</Text>
      double Number(string name) => double.Parse(reader.GetAttribute(name) ?? "0", System.Globalization.CultureInfo.InvariantCulture);
      location = new BasicPoint(Number("x"), Number("y"), Number("z"));
      rotation = new Degree(Number("rotation"));
      alignment = (Alignments)Enum.Parse(typeof(Alignments), reader.GetAttribute("alignment") ?? "Left");
      string fontText = reader.GetAttribute("font");
      font = fontText == null ? null : (System.Drawing.Font)Strings.HexStringToFont(fontText);
      // This reads the content and moves past the element, so every attribute has to be read
      // before it.
      value = reader.ReadElementContentAsString();
      CreateDefaultTransform();
    }

    public void WriteXml(XmlWriter writer)
    {
      // "R" with the invariant culture writes each double so that ReadXml parses back the same
      // value.
      writer.WriteAttributeString("x", location.x.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
      writer.WriteAttributeString("y", location.y.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
      writer.WriteAttributeString("z", location.z.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
      writer.WriteAttributeString("rotation", (rotation == null ? 0 : rotation.DoubleValue).ToString("R", System.Globalization.CultureInfo.InvariantCulture));
      writer.WriteAttributeString("alignment", alignment.ToString());
      // When there is no font the attribute is left out, and ReadXml reads that back as a null
      // font.
      if (font != null)
        writer.WriteAttributeString("font", Strings.FontToHexString(font));
      writer.WriteString(value ?? "");
    }

    public override void AddToBounds(BoundingBox b)
    {
        b.ExpandToInclude(Bounds);
    }

    public override Pick CalculateCurrentPick()
    {
        // Only the pick's starting point is tested against the box.
        return Contains(PickVector) ? new Pick(this, 0, PickVector, 0, CurrentInteractionFlags) : Pick.BadPick;
    }

    public override void ProcessPotentialInteractionChanges(String change)
    {
      // Colour and alignment are not listed here; their setters already drop the glyph data
      // themselves.
      if (change == nameof(Content) || change == nameof(Font) || change == nameof(Rotation) || change == nameof(Anchor))
        InvalidateGraphics();
    }

    public override bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false)
    {
        return pick.isValid && Contains(pick.startingPoint);
    }

    private void Invalidate()
    {
      InvalidateGraphics();
      // Unlike InvalidateGraphics, this also reports that Bounds changed.
      RaisePropertyChanged(nameof(Bounds));
    }

    private void ApplyDXFCompatibilityTransform()
    {

    }

    private TriangulatedText compatibilityTextTriangles;
    public TriangulatedText TextTriangles
    {
      get { return compatibilityTextTriangles; }
      // Setting the triangles directly does not invalidate anything else.
      set { compatibilityTextTriangles = value; }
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
    { get { return layoutTransform; } }

    public HistoryCoordinateSystem TextureTransform
    { get { return textureTransform; } }

    public HistoryCoordinateSystem PreviewTransform
    { get { return worldTransform; } }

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
      get { return worldTransform?.Frame; }
      // The change is the new frame times the inverse of the current one, and the anchor and
      // rotation are moved by that change. For example, going from a translation to (1, 0, 0) to a
      // translation to (3, 0, 0) gives a change of (2, 0, 0), which moves the anchor from (1, 0,
      // 0) to (3, 0, 0).
      set { ApplyTransformationSilently(value * worldTransform.Frame.Inverse()); }
    }

    public bool Contains(IGeometricContainer item)
    {
      BoundingBox b = item.Bounds;
      // Only the item's lowest and highest XY corners are tested; if both fall inside this text's
      // box, so does the rectangle between them.
      return Contains(new BasicPoint(b.MinX, b.MinY)) && Contains(new BasicPoint(b.MaxX, b.MaxY));
    }

    public bool Contains(BasicPoint point)
    {
        return Bounds.ContainsPoint(point);
    }

    public bool Intersects(IGeometricContainer item)
    {
        // A tolerance of 0 means the boxes must meet exactly, with no slack.
        return Bounds.Touches(item.Bounds, 0);
    }

    public BoundingBox Bounds
    {
      get
      {
        // The measured box of the text from its anchor, turned with it; a centred or right
        // aligned text starts half or all of its width back along its direction.
        Note measure = new Note { Text = value ?? "", Font = font, TextAnchor = BasicPoint.Origin, Rotation = new Degree(0) };
        // The width is measured unrotated from the origin, so the box's MaxX is the text width.
        double width = measure.GetTextBox().MaxX;
        double back = alignment == Alignments.Center ? width / 2 : alignment == Alignments.Right ? width : 0;
        measure.Rotation = rotation ?? new Degree(0);
        // For example, width 10, centred, rotation 0 and anchor (20, 0, 0) put the measured text
        // at (15, 0, 0).
        measure.TextAnchor = location - new BasicVector(back, 0, 0).RotateZ(measure.Rotation.Radians);
        return measure.GetTextBox();
      }
    }

    public List<IBasicGeometry> Elements
    {
      get
      {
        BoundingBox b = Bounds;
        BasicPoint[] c = { new BasicPoint(b.MinX, b.MinY), new BasicPoint(b.MaxX, b.MinY), new BasicPoint(b.MaxX, b.MaxY), new BasicPoint(b.MinX, b.MaxY) };
        List<IBasicGeometry> lines = new List<IBasicGeometry>();
        // (i + 1) % 4 joins the last corner back to the first, giving four edges that close the
        // box.
        for (int i = 0; i < 4; i++)
          lines.Add(new BasicLine(c[i], c[(i + 1) % 4]));
        return lines;
      }
    }

    public void GetInfo(ref Dictionary<string, object> info)
    {
      // Keys that are already present are overwritten.
      info["Text"] = value;
      info["Anchor"] = location;
      info["Rotation"] = rotation;
      info["Alignment"] = alignment;
      info["Font"] = font;
    }

    public object Clone()
    {
        // The anchor and leader anchor are cloned, while rotation, font and the imported note are
        // passed as they are. Disposal and computed state are not copied.
        return new Text(value, location == null ? null : location.Clone(), rotation, font) { color = color, alignment = alignment, arrow = arrow, leader = leader, navigateLeaderAnchor = navigateLeaderAnchor?.Clone(), invisible = invisible, importedNote = importedNote };
    }

    public ITestCaptureSupport CreateFrom(BinaryReader reader)
    {
      string text = reader.ReadString();
      BasicPoint at = BasicPoint.CreateFrom(reader);
      Degree turn = new Degree(reader.ReadDouble());
      string fontText = reader.ReadString();
      // Reads the fields in the same order BinarySerializeOut writes them; an empty font string
      // becomes a null font.
      return new Text(text, at, turn, fontText.Length == 0 ? null : (System.Drawing.Font)Strings.HexStringToFont(fontText)) { alignment = (Alignments)reader.ReadInt32() };
    }

    public void BinarySerializeOut(BinaryWriter writer)
    {
      writer.Write(value ?? "");
      location.BinarySerializeOut(writer);
      writer.Write(rotation == null ? 0 : rotation.DoubleValue);
      writer.Write(font == null ? "" : Strings.FontToHexString(font));
      writer.Write((int)alignment);
    }

    public String BinarySerializeOut()
    {
      using (MemoryStream stream = new MemoryStream())
      {
        // The writer is disposed before ToArray, so every byte it wrote is in the stream.
        using (BinaryWriter writer = new BinaryWriter(stream))
          BinarySerializeOut(writer);
        return Convert.ToBase64String(stream.ToArray());
      }
    }

    public string AsTestConstructor()
    {
        // The font is always emitted as null, so the constructed text has no font.
        return $"new Text(\"{value}\", new BasicPoint({location.X}, {location.Y}, {location.Z}), new Degree({(rotation == null ? 0 : rotation.DoubleValue)}), null)";
    }
  }
}
