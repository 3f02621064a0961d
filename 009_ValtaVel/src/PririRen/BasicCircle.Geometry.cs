using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;
using GarviZo.Unit;

namespace PririRen
{
    /// <summary>
    /// The IBasicGeometry side of BasicCircle. The circle starts and ends at the point of angle 0
    /// (the X axis as seen in its plane) and runs like a full BasicArc from there.
    /// </summary>
    public partial class BasicCircle : IBasicGeometry
    {
        public TParameter oldMarker { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public FenreLor.Contour ParentContour { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int ContourIndex { get; set; }

        /// <summary>
        /// The same circle as an arc that goes all the way round.
        /// </summary>
        public BasicArc ToArc()
        {
            BasicVector x = BasicVector.UnitX - Normal * Normal.x;
            if (x.Length < 1e-9) x = BasicVector.UnitY - Normal * Normal.y;
            BasicPoint start = Center + x.Normalized() * Radius;
            return new BasicArc(Center.Clone(), start, start.Clone(), Normal.Clone());
        }

        public void Tessellate(BasicTesselation target) { ToArc().Tessellate(target); }

        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        {
            return new BasicCircle(Center.Clone(), ((BasicArc)ToArc().GetOffset(dist, ref zView)).Radius, Normal.Clone());
        }

        public void AddToBounds(BoundingBox b) { ToArc().AddToBounds(b); }

        public IBasicGeometry BuildTransformed(BasicMatrix m)
        {
            BasicArc a = ToArc().Transformed(m);
            return new BasicCircle(a.Center, a.Radius, a.Normal);
        }

        public IBasicGeometry BuildReversed() { return new BasicCircle(Center.Clone(), Radius, -Normal); }

        /// <summary>
        /// A closed circle cannot be extended.
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith) { return null; }

        /// <summary>
        /// A shorter circle is an arc from the start.
        /// </summary>
        public IBasicGeometry BuildWithLength(double length) { return ToArc().BuildWithLength(length); }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange) { return ToArc().BuildWithLength(finalLength, ptToChange); }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom) { return ToArc().BuildWithLength(finalLength, ptToChange, growFrom); }

        public IBasicGeometry Clone() { return new BasicCircle(Center.Clone(), Radius, Normal.Clone()); }

        public BasicPoint ParametricPoint(TParameter t) { return ToArc().ParametricPoint(t); }

        public BasicVector ParametricVector(TParameter t) { return ToArc().ParametricVector(t); }

        public TParameter GetParameter(ref BasicPoint p, bool clamped) { return ToArc().GetParameter(ref p, clamped); }

        public TParameter GetParameter(BasicPoint p, bool clamped) { return ToArc().GetParameter(p, clamped); }

        public BasicPoint StartPoint { get { return ToArc().Start; } }

        public BasicPoint EndPoint { get { return ToArc().End; } }

        public BasicVector StartVector { get { return ToArc().StartVector; } }

        public BasicVector EndVector { get { return ToArc().EndVector; } }

        public bool Valid { get { return Radius > 0 && Normal.Length > 0; } }

        public List<IBasicGeometry> Break(List<TParameter> t) { return ToArc().Break(t); }

        public List<IBasicGeometry> Break(List<BasicPoint> p) { return ToArc().Break(p); }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info["Type"] = "Circle";
            info["Center"] = Center;
            info["Radius"] = Radius;
            info["Length"] = Length;
        }

        public BasicPoint GetExtentPoint(BasicVector direction) { return ToArc().GetExtentPoint(direction); }
    }
}
