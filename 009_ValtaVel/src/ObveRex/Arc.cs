/*
 * Wraps a plain arc geometry together with a dictionary of attributes. Each query is passed
 * straight to the wrapped arc. Each operation that builds new geometry also goes to the wrapped
 * arc, and its result is wrapped again through WithAttributes, so the new arc carries a copy of
 * this arc's attributes with the permanent ones applied on top. ArcSerialized is a flat XML form
 * that stores start, end, centre, normal and attributes, and converts back to an Arc through its
 * implicit operator.
 */
namespace ObveRex
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Xml;
  using System.Xml.Serialization;

  using PelleVio;

  using GarviZo;
  using PririRen;
  using Unit = GarviZo.Unit;

  [Serializable]
  [DebuggerStepThrough]
  public class Arc : AttributedGeometry<BasicArc>, IBasicArc
  {
    public Arc() : base() { }

    public Arc(BasicArc a) : base(a) { }

    public Arc(BasicArc a, Dictionary<string, object> attributes) : base(a, attributes) { }

    public Arc(BasicArc a, params object[] attributes) : base(a, attributes) { }

    public Arc(AttributedGeometry<BasicArc> g) : base (g) { }

    public override IBasicGeometry Clone()
    {
      // The geometry and the attributes are both cloned, so changing the copy leaves this arc
      // alone.
      return new Arc((BasicArc)geometry.Clone(), GetClonedAttributes());
    }

    protected override AttributedGeometry<BasicArc> CloneAttributed()
    {
      // The cast holds because Clone always builds an Arc.
      return (Arc)Clone();
    }

    /// <summary>
    /// The built arc keeps this arc's attributes, with the permanent ones set over them.
    /// </summary>
    private Arc WithAttributes(IBasicGeometry built)
    {
      // A build that yields no geometry passes null through instead of wrapping it.
      if (built == null)
        return null;
      // A new dictionary is made so the built arc does not share its attribute table with this
      // one; the values themselves are shared.
      Arc ret = new Arc((BasicArc)built, new Dictionary<string, object>(Attributes));
      // Permanent attributes are set last, so they override any copied value under the same key.
      foreach (KeyValuePair<object, object> v in attributesPermanence)
        ret.SetAttribute(v.Key, v.Value);
      return ret;
    }

    public override IBasicGeometry BuildTransformed(BasicMatrix m)
    {
      return WithAttributes(geometry.BuildTransformed(m));
    }

    public override IBasicGeometry BuildReversed()
    {
      return WithAttributes(geometry.BuildReversed());
    }

    public override IBasicGeometry BuildCombined(IBasicGeometry extendWith)
    {
      // When the argument is itself an Arc, its inner geometry is passed, so the wrapped arc only
      // ever combines with plain geometry.
      return WithAttributes(geometry.BuildCombined(extendWith is Arc a ? a.Geometry : extendWith));
    }

    public override IBasicGeometry GetOffset(double dist, ref BasicVector zView)
    {
      return WithAttributes(geometry.GetOffset(dist, ref zView));
    }

    protected override List<IBasicGeometry> ApplyAttributes(List<IBasicGeometry> pureGeometry)
    {
      // Each piece is wrapped separately, so every piece gets its own copy of the attributes; null
      // entries stay null.
      return pureGeometry.ConvertAll(g => (IBasicGeometry)WithAttributes(g));
    }

    public IBasicArc BuildWithStart(BasicPoint newStart)
    {
      return WithAttributes(geometry.BuildWithStart(newStart));
    }

    public IBasicArc BuildWithEnd(BasicPoint newEnd)
    {
      return WithAttributes(geometry.BuildWithEnd(newEnd));
    }

    public IBasicArc BuildWithStartEnd(BasicPoint newStart, BasicPoint newEnd)
    {
      return WithAttributes(geometry.BuildWithStartEnd(newStart, newEnd));
    }

    public IBasicArc BuildWithCenter(double radius)
    {
      return WithAttributes(geometry.BuildWithCenter(radius));
    }

    public IBasicArc BuildWithCenter(BasicPoint center)
    {
      return WithAttributes(geometry.BuildWithCenter(center));
    }

    public override IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
    {
      return WithAttributes(geometry.BuildWithLength(finalLength, ptToChange));
    }

    public override IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, Unit.TParameter growFrom)
    {
      return WithAttributes(geometry.BuildWithLength(finalLength, ptToChange, growFrom));
    }

    public override IBasicGeometry BuildWithLength(double length)
    {
      return WithAttributes(geometry.BuildWithLength(length));
    }

    /// <summary>
    /// The arc's DXF group codes: centre (10, 20, 30), radius (40) and the start and end angles
    /// (50, 51) in degrees, six decimals each.
    /// </summary>
    public string WriteDXF()
    {
      // The string starts with a newline, so the caller writes the entity header before it. For
      // example, centre (1, 2, 0) and radius 5 give
      // "\n10\n1.000000\n20\n2.000000\n30\n0.000000\n40\n5.000000" followed by the angle codes.
      return "\n10\n" + Center.X.ToString("F6") + "\n20\n" + Center.Y.ToString("F6") + "\n30\n" + Center.Z.ToString("F6")
        + "\n40\n" + Radius.ToString("F6")
        + "\n50\n" + ((double)StartAngle()).ToString("F6") + "\n51\n" + ((double)EndAngle()).ToString("F6");
    }

    [XmlElement("start")]
    public BasicPoint Start { get { return geometry.Start; } }

    [XmlElement("end")]
    public BasicPoint End { get { return geometry.End; } }

    [XmlElement("center")]
    public BasicPoint Center { get { return geometry.Center; } }

    [XmlElement("normal")]
    public BasicVector Normal { get { return geometry.Normal; } }
    
    /// <summary>
    /// The radius is left out of the XML because ArcSerialized rebuilds the arc from centre, start,
    /// end and normal.
    /// </summary>
    [XmlIgnore]
    public double Radius { get { return geometry.Radius; } }

    public Unit.Degree Sweep()
    {
      return geometry.Sweep();
    }

    public bool PointInSweep(BasicPoint p)
    {
      return geometry.PointInSweep(p);
    }

    public BasicPoint GetPoint(Unit.Degree angle, bool restrict)
    {
      return geometry.GetPoint(angle, restrict);
    }

    public Unit.Degree GetAngle(BasicPoint target)
    {
      return geometry.GetAngle(target);
    }

    public Unit.Degree StartAngle()
    {
      return geometry.StartAngle();
    }

    public Unit.Degree EndAngle()
    {
      return geometry.EndAngle();
    }

    public bool IsCircle { get { return geometry.IsCircle; } }
  }

  [XmlType("Arc")]
  public struct ArcSerialized
  {
    public BasicPointSerialized start;
    public BasicPointSerialized end;
    public BasicPointSerialized center;
    public BasicVectorSerialized normal;
    public AttributeDictionary Attributes;

    /// <summary>
    /// Chaining to this() zeroes every field before the assignments below.
    /// </summary>
    public ArcSerialized(Arc ba) : this()
    {
      start = new BasicPointSerialized(ba.Start);
      end = new BasicPointSerialized(ba.End);
      center = new BasicPointSerialized(ba.Center);
      normal = new BasicVectorSerialized(ba.Normal);
      Attributes = ba.SerializedAttributes;
    }

    public static implicit operator Arc(ArcSerialized bas)
    {
      // The attributes are null when the XML had none, and an empty dictionary is used in that
      // case.
      return new Arc(new BasicArc(bas.center, bas.start, bas.end, bas.normal), (Dictionary<string, object>)bas.Attributes ?? new Dictionary<string, object>());
    }
  }

  /// <summary>
  /// Shared key strings for attribute dictionaries, so callers spell the names the same way.
  /// </summary>
  public static class StandardAttributes
  {
    public static readonly string Color = "Color";
    public static readonly string Level = "Level";
    public static readonly string Weight = "Weight";
    public static readonly string Collision = "Collision";
  }
}
