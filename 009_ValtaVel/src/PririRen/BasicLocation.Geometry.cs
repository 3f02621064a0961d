using System;
using System.Collections.Generic;
using System.IO;
using GarviZo;
using GarviZo.Unit;
using PelleVio;

namespace PririRen
{
    /// <summary>
    /// The IBasicGeometry side of BasicLocation: a single point at Origin, with no length.
    /// </summary>
    public partial class BasicLocation : IBasicGeometry, ITestCaptureSupport
    {
        public TParameter oldMarker { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public FenreLor.Contour ParentContour { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int ContourIndex { get; set; }

        public void Tessellate(BasicTesselation target) { target.AddPoint(Origin); }

        /// <summary>
        /// A point has no side to offset to.
        /// </summary>
        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        {
            throw new ArithmeticException("A location has no offset");
        }

        public void AddToBounds(BoundingBox b) { b.ExpandToInclude(Origin); }

        public IBasicGeometry BuildTransformed(BasicMatrix m) { return new BasicLocation(m.Transform(Origin)); }

        public IBasicGeometry BuildReversed() { return Clone(); }

        public IBasicGeometry BuildCombined(IBasicGeometry extendWith) { return null; }

        /// <summary>
        /// A point has no length to change.
        /// </summary>
        public IBasicGeometry BuildWithLength(double length) { return null; }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange) { return null; }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom) { return null; }

        public IBasicGeometry Clone() { return new BasicLocation(Origin.Clone()) { Actual = Actual?.Clone(), Color = Color }; }

        public BasicPoint ParametricPoint(TParameter t) { return Origin.Clone(); }

        public BasicVector ParametricVector(TParameter t) { return BasicVector.Zero; }

        public TParameter GetParameter(ref BasicPoint p, bool clamped)
        {
            p = Origin.Clone();
            return new TParameter(0);
        }

        public TParameter GetParameter(BasicPoint p, bool clamped) { return new TParameter(0); }

        public BasicPoint StartPoint { get { return Origin; } }

        public BasicPoint EndPoint { get { return Origin; } }

        public BasicVector StartVector { get { return BasicVector.Zero; } }

        public BasicVector EndVector { get { return BasicVector.Zero; } }

        public double Length { get { return 0; } }

        public bool Valid { get { return Origin != null && Origin.IsValid; } }

        public List<IBasicGeometry> Break(List<TParameter> t) { return new List<IBasicGeometry> { Clone() }; }

        public List<IBasicGeometry> Break(List<BasicPoint> p) { return new List<IBasicGeometry> { Clone() }; }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info["Type"] = "Location";
            info["Origin"] = Origin;
            if (Actual != null) info["Actual"] = Actual;
        }

        public BasicPoint GetExtentPoint(BasicVector direction) { return Origin.Clone(); }

        public static BasicLocation CreateFrom(BinaryReader reader) { return new BasicLocation(BasicPoint.CreateFrom(reader)); }

        ITestCaptureSupport ITestCaptureSupport.CreateFrom(BinaryReader reader) { return CreateFrom(reader); }

        public void BinarySerializeOut(BinaryWriter writer) { Origin.BinarySerializeOut(writer); }

        public string BinarySerializeOut()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                    BinarySerializeOut(writer);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public string AsTestConstructor() { return $"new BasicLocation(new BasicPoint({Origin.X}, {Origin.Y}, {Origin.Z}))"; }
    }
}
