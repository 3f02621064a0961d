using System.Xml.Serialization;
using GarviZo;

namespace PririRen
{
    /// <summary>
    /// The value form of a BasicLine that XML serialization stores.
    /// </summary>
    [XmlType("BasicLine")]
    public struct BasicLineSerialized
    {
        public BasicPointSerialized start;
        public BasicPointSerialized end;

        public BasicLineSerialized(BasicLine l)
        {
            start = l.Start;
            end = l.End;
        }

        public static implicit operator BasicLine(BasicLineSerialized s) { return new BasicLine(s.start, s.end); }
        public static implicit operator BasicLineSerialized(BasicLine l) { return new BasicLineSerialized(l); }
    }

    /// <summary>
    /// The value form of a BasicArc that XML serialization stores.
    /// </summary>
    [XmlType("BasicArc")]
    public struct BasicArcSerialized
    {
        public BasicPointSerialized start;
        public BasicPointSerialized end;
        public BasicPointSerialized center;
        public BasicVectorSerialized normal;

        public BasicArcSerialized(BasicArc a)
        {
            start = a.Start;
            end = a.End;
            center = a.Center;
            normal = a.Normal;
        }

        public static implicit operator BasicArc(BasicArcSerialized s) { return new BasicArc(s.center, s.start, s.end, (BasicVector)s.normal); }
        public static implicit operator BasicArcSerialized(BasicArc a) { return new BasicArcSerialized(a); }
    }
}
