using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GarviZo;
using GarviZo.Unit;
using PelleVio;

namespace PririRen
{
    /// <summary>
    /// The IBasicLine side of BasicLine. Parameters are relative: 0 at Start, 1 at End.
    /// </summary>
    public partial class BasicLine : IBasicLine, ITestCaptureSupport
    {
        public TParameter oldMarker { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public FenreLor.Contour ParentContour { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int ContourIndex { get; set; }

        public void Tessellate(BasicTesselation target)
        {
            target.AddPoint(Start);
            target.AddPoint(End);
        }

        /// <summary>
        /// The line moved dist to its right, seen with zView pointing at the viewer.
        /// </summary>
        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        {
            BasicVector right = (Direction * zView).Normalized();
            if (right.Length == 0) throw new ArithmeticException("Line has no offset direction");
            BasicVector move = right * dist;
            return new BasicLine(Start + move, End + move);
        }

        public void AddToBounds(BoundingBox b)
        {
            b.ExpandToInclude(Start);
            b.ExpandToInclude(End);
        }

        public IBasicGeometry BuildTransformed(BasicMatrix m) { return Transformed(m); }

        public IBasicGeometry BuildReversed() { return Reversed(); }

        /// <summary>
        /// A line from this start to the end of extendWith; only a line extends a line.
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith)
        {
            return extendWith is IBasicLine ? new BasicLine(Start.Clone(), extendWith.EndPoint.Clone()) : null;
        }

        public IBasicGeometry BuildWithLength(double length) { return BuildWithLength(length, PtToMove.EndPt); }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        {
            return BuildWithLength(finalLength, ptToChange, new TParameter(0.5));
        }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom)
        {
            if (finalLength <= 0 || Length == 0) return null;
            BasicVector d = Direction;
            switch (ptToChange)
            {
                case PtToMove.StartPt:
                    return new BasicLine(End - d * finalLength, End.Clone());
                case PtToMove.EndPt:
                    return new BasicLine(Start.Clone(), Start + d * finalLength);
                default:
                    // Both ends move; the point at growFrom stays where it is.
                    double g = growFrom;
                    BasicPoint fixedPoint = PointAt(g);
                    return new BasicLine(fixedPoint - d * (finalLength * g), fixedPoint + d * (finalLength * (1 - g)));
            }
        }

        public IBasicGeometry Clone() { return new BasicLine(Start.Clone(), End.Clone()); }

        public BasicPoint ParametricPoint(TParameter t) { return PointAt(t); }

        public BasicVector ParametricVector(TParameter t) { return Direction; }

        /// <summary>
        /// Also moves p onto the line, at the parameter returned.
        /// </summary>
        public TParameter GetParameter(ref BasicPoint p, bool clamped)
        {
            double t = ParameterOf(p, clamped);
            p = PointAt(t);
            return new TParameter(t);
        }

        public TParameter GetParameter(BasicPoint p, bool clamped) { return new TParameter(ParameterOf(p, clamped)); }

        public BasicVector StartVector { get { return Direction; } }

        public BasicVector EndVector { get { return Direction; } }

        public bool Valid { get { return Start.IsValid && End.IsValid && Length > 0; } }

        /// <summary>
        /// The pieces between the given parameters, in order along the line; parameters outside
        /// (0, 1) are ignored.
        /// </summary>
        public List<IBasicGeometry> Break(List<TParameter> t)
        {
            List<IBasicGeometry> pieces = new List<IBasicGeometry>();
            BasicPoint from = Start.Clone();
            foreach (double d in t.Select(p => (double)p).Where(d => d > 0 && d < 1).OrderBy(d => d))
            {
                BasicPoint to = PointAt(d);
                pieces.Add(new BasicLine(from, to));
                from = to.Clone();
            }
            pieces.Add(new BasicLine(from, End.Clone()));
            return pieces;
        }

        public List<IBasicGeometry> Break(List<BasicPoint> p)
        {
            return Break(p.Select(x => GetParameter(x, true)).ToList());
        }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info["Type"] = "Line";
            info["Start"] = Start;
            info["End"] = End;
            info["Length"] = Length;
        }

        public BasicPoint GetExtentPoint(BasicVector direction)
        {
            return (End - Start).Dot(direction) > 0 ? End.Clone() : Start.Clone();
        }

        public IBasicLine BuildWithStart(BasicPoint newStart) { return new BasicLine(newStart, End.Clone()); }

        public IBasicLine BuildWithEnd(BasicPoint newEnd) { return new BasicLine(Start.Clone(), newEnd); }

        ITestCaptureSupport ITestCaptureSupport.CreateFrom(BinaryReader reader) { return CreateFrom(reader); }

        public string BinarySerializeOut()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                    BinarySerializeOut(writer);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public string AsTestConstructor()
        {
            return $"new BasicLine(new BasicPoint({Start.X}, {Start.Y}, {Start.Z}), new BasicPoint({End.X}, {End.Y}, {End.Z}))";
        }
    }
}
