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

  /// <summary>
  /// DebuggerStepThrough makes the debugger step over these members. A breakpoint set inside one
  /// still stops there.
  /// </summary>
  [Serializable]
  [DebuggerStepThrough]
  public class Arc : AttributedGeometry<BasicArc>, IBasicArc
  {
    public Arc() : base() { }

    public Arc(BasicArc a) : base(a) { }

    /// <summary>
    /// A single Dictionary argument binds to this overload, not the params overload, because a
    /// non-expanded match is preferred.
    /// </summary>
    public Arc(BasicArc a, Dictionary<string, object> attributes) : base(a, attributes) { }

    /// <summary>
    /// Values given here go into the params array. A single null argument binds to a Dictionary
    /// overload, not to this one.
    /// </summary>
    public Arc(BasicArc a, params object[] attributes) : base(a, attributes) { }

    public Arc(AttributedGeometry<BasicArc> g) : base (g) { }

    public override IBasicGeometry Clone()
    {
      return null;
    }

    protected override AttributedGeometry<BasicArc> CloneAttributed()
    {
      return null;
    }

    public override IBasicGeometry BuildTransformed(BasicMatrix m)
    {
      return null;
    }

    public override IBasicGeometry BuildReversed()
    {
      return null;
    }

    public override IBasicGeometry BuildCombined(IBasicGeometry extendWith)
    {
      return null;
    }

    public override IBasicGeometry GetOffset(double dist, ref BasicVector zView)
    {
      return null;
    }

    protected override List<IBasicGeometry> ApplyAttributes(List<IBasicGeometry> pureGeometry)
    {
      return null;
    }

    public IBasicArc BuildWithStart(BasicPoint newStart)
    {
      return null;
    }

    public IBasicArc BuildWithEnd(BasicPoint newEnd)
    {
      return null;
    }

    public IBasicArc BuildWithStartEnd(BasicPoint newStart, BasicPoint newEnd)
    {
      return null;
    }

    public IBasicArc BuildWithCenter(double radius)
    {
      return null;
    }

    public IBasicArc BuildWithCenter(BasicPoint center)
    {
      return null;
    }

    public override IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
    {
      return null;
    }

    public override IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, Unit.TParameter growFrom)
    {
      return null;
    }

    public override IBasicGeometry BuildWithLength(double length)
    {
      return null;
    }

    public string WriteDXF()
    {
      return null;
    }

    [XmlElement("start")]
    public BasicPoint Start { get { return default(BasicPoint); } }

    [XmlElement("end")]
    public BasicPoint End { get { return default(BasicPoint); } }

    [XmlElement("center")]
    public BasicPoint Center { get { return default(BasicPoint); } }

    [XmlElement("normal")]
    public BasicVector Normal { get { return default(BasicVector); } }
    
    /// <summary>
    /// Kept out of the XML form. ArcSerialized has no radius field and stores start, end, center
    /// and normal only.
    /// </summary>
    [XmlIgnore]
    public double Radius { get { return 0; } }

    public Unit.Degree Sweep()
    {
      return default(Unit.Degree);
    }

    public bool PointInSweep(BasicPoint p)
    {
      return true;
    }

    public BasicPoint GetPoint(Unit.Degree angle, bool restrict)
    {
      return default(BasicPoint);
    }

    public Unit.Degree GetAngle(BasicPoint target)
    {
      return default(Unit.Degree);
    }

    public Unit.Degree StartAngle()
    {
      return default(Unit.Degree);
    }

    public Unit.Degree EndAngle()
    {
      return default(Unit.Degree);
    }

    public bool IsCircle { get { return true; } }
  }

  /// <summary>
  /// The serialized type is named Arc, so XML written from this struct uses the domain class name.
  /// </summary>
  [XmlType("Arc")]
  public struct ArcSerialized
  {
    public BasicPointSerialized start;
    public BasicPointSerialized end;
    public BasicPointSerialized center;
    public BasicVectorSerialized normal;
    public AttributeDictionary Attributes;

    /// <summary>
    /// Calling this() zero-initialises every field first, as a struct constructor must assign all
    /// fields before it returns.
    /// </summary>
    public ArcSerialized(Arc ba) : this()
    {
    }

    /// <summary>
    /// Implicit, so assigning an ArcSerialized to an Arc variable converts it with no cast at the
    /// call site.
    /// </summary>
    public static implicit operator Arc(ArcSerialized bas)
    {
      return null;
    }
  }

  /// <summary>
  /// These are static readonly, not const, so their values are read at run time. They cannot be
  /// used as switch case labels or attribute arguments.
  /// </summary>
  public static class StandardAttributes
  {
    public static readonly string Color = "Color";
    public static readonly string Level = "Level";
    public static readonly string Weight = "Weight";
    public static readonly string Collision = "Collision";
  }
}
