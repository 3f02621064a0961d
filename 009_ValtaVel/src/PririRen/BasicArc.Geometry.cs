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
    /// The IBasicArc side of BasicArc. Parameters are relative: 0 at Start, 1 at End. Angles
    /// (Degree) are measured about Normal from the X axis as seen in the arc's plane (from the Y
    /// axis when the plane holds no X direction).
    /// </summary>
    public partial class BasicArc : IBasicArc, ITestCaptureSupport
    {
        public TParameter oldMarker { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public FenreLor.Contour ParentContour { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int ContourIndex { get; set; }

        public void Tessellate(BasicTesselation target)
        {
            foreach (BasicPoint p in TessellateWithin(target.Tolerance)) target.AddPoint(p);
        }

        /// <summary>
        /// The arc moved dist to its right (seen along its travel with zView at the viewer): the
        /// radius grows when the arc turns counterclockwise in that view, whose right side lies
        /// outside it. Throws ArithmeticException when the radius would vanish.
        /// </summary>
        public IBasicGeometry GetOffset(double dist, ref BasicVector zView)
        {
            double newRadius = Normal.Dot(zView) >= 0 ? Radius + dist : Radius - dist;
            if (newRadius <= 0) throw new ArithmeticException("Offset arc has no radius");
            double f = newRadius / Radius;
            return new BasicArc(Center.Clone(), Center + (Start - Center) * f, Center + (End - Center) * f, Normal.Clone());
        }

        public void AddToBounds(BoundingBox b) { b.ExpandToInclude(Bounds); }

        public IBasicGeometry BuildTransformed(BasicMatrix m) { return Transformed(m); }

        public IBasicGeometry BuildReversed() { return Reversed(); }

        /// <summary>
        /// The arc carried on to the end of extendWith; only an arc on the same circle extends an arc.
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith)
        {
            if (extendWith is IBasicArc a && a.Center.SameAs(Center, 1e-6) && a.Normal.Dot(Normal) > 0)
                return new BasicArc(Center.Clone(), Start.Clone(), a.EndPoint.Clone(), Normal.Clone());
            return null;
        }

        public IBasicGeometry BuildWithLength(double length) { return BuildWithLength(length, PtToMove.EndPt); }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        {
            return BuildWithLength(finalLength, ptToChange, new TParameter(0.5));
        }

        /// <summary>
        /// Null when the new length is not above zero or would go more than once round.
        /// </summary>
        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom)
        {
            double sweep = finalLength / Radius;
            if (finalLength <= 0 || sweep > 2 * Math.PI) return null;
            double old = SweepRadians;
            switch (ptToChange)
            {
                case PtToMove.StartPt:
                    return new BasicArc(Center.Clone(), PointAtAngle(old - sweep), End.Clone(), Normal.Clone());
                case PtToMove.EndPt:
                    return new BasicArc(Center.Clone(), Start.Clone(), PointAtAngle(sweep), Normal.Clone());
                default:
                    double g = growFrom, fixedAngle = old * g;
                    return new BasicArc(Center.Clone(), PointAtAngle(fixedAngle - sweep * g), PointAtAngle(fixedAngle + sweep * (1 - g)), Normal.Clone());
            }
        }

        public IBasicGeometry Clone() { return new BasicArc(Center.Clone(), Start.Clone(), End.Clone(), Normal.Clone()); }

        public BasicPoint ParametricPoint(TParameter t) { return PointAt(t); }

        public BasicVector ParametricVector(TParameter t) { return TangentAt(t); }

        private double ParameterOf(BasicPoint p, bool clamped)
        {
            double a = AngleOf(p), sweep = SweepRadians;
            if (a <= sweep || !clamped) return a / sweep;
            // Beyond the end: the nearer end wins.
            return a - sweep < 2 * Math.PI - a ? 1 : 0;
        }

        /// <summary>
        /// Also moves p onto the arc, at the parameter returned.
        /// </summary>
        public TParameter GetParameter(ref BasicPoint p, bool clamped)
        {
            double t = ParameterOf(p, clamped);
            p = PointAt(t);
            return new TParameter(t);
        }

        public TParameter GetParameter(BasicPoint p, bool clamped) { return new TParameter(ParameterOf(p, clamped)); }

        public BasicVector StartVector { get { return TangentAt(0); } }

        public BasicVector EndVector { get { return TangentAt(1); } }

        public bool Valid
        {
            get { return Radius > 0 && Math.Abs(Center.DistanceFrom(End) - Radius) < 1e-6 * Math.Max(1, Radius) && Math.Abs((Start - Center).Dot(Normal)) < 1e-6 * Math.Max(1, Radius); }
        }

        public List<IBasicGeometry> Break(List<TParameter> t)
        {
            List<IBasicGeometry> pieces = new List<IBasicGeometry>();
            BasicPoint from = Start.Clone();
            foreach (double d in t.Select(p => (double)p).Where(d => d > 0 && d < 1).OrderBy(d => d))
            {
                BasicPoint to = PointAt(d);
                pieces.Add(new BasicArc(Center.Clone(), from, to, Normal.Clone()));
                from = to.Clone();
            }
            pieces.Add(new BasicArc(Center.Clone(), from, End.Clone(), Normal.Clone()));
            return pieces;
        }

        public List<IBasicGeometry> Break(List<BasicPoint> p)
        {
            return Break(p.Select(x => GetParameter(x, true)).ToList());
        }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info["Type"] = "Arc";
            info["Start"] = Start;
            info["End"] = End;
            info["Center"] = Center;
            info["Radius"] = Radius;
            info["Length"] = Length;
        }

        /// <summary>
        /// The point of the arc furthest along direction.
        /// </summary>
        public BasicPoint GetExtentPoint(BasicVector direction)
        {
            BasicVector inPlane = direction - Normal * direction.Dot(Normal);
            BasicPoint best = Start.Vector.Dot(direction) >= End.Vector.Dot(direction) ? Start.Clone() : End.Clone();
            if (inPlane.Length > 0)
            {
                BasicPoint top = Center + inPlane.Normalized() * Radius;
                if (InSweep(top) && top.Vector.Dot(direction) > best.Vector.Dot(direction)) best = top;
            }
            return best;
        }

        public IBasicArc BuildWithStart(BasicPoint newStart) { return new BasicArc(Center.Clone(), newStart, End.Clone(), Normal.Clone()); }

        public IBasicArc BuildWithEnd(BasicPoint newEnd) { return new BasicArc(Center.Clone(), Start.Clone(), newEnd, Normal.Clone()); }

        public IBasicArc BuildWithStartEnd(BasicPoint newStart, BasicPoint newEnd) { return new BasicArc(Center.Clone(), newStart, newEnd, Normal.Clone()); }

        /// <summary>
        /// Same ends, new radius; the center stays on the side of the chord it was on. Null when
        /// the radius is shorter than half the chord.
        /// </summary>
        public IBasicArc BuildWithCenter(double radius)
        {
            BasicPoint mid = new BasicPoint((Start.x + End.x) / 2, (Start.y + End.y) / 2, (Start.z + End.z) / 2);
            double half = Start.DistanceFrom(End) / 2;
            if (radius < half) return null;
            BasicVector side = Normal * (End - Start);
            if (side.Length == 0) return null;
            side = side.Normalized();
            if ((Center - mid).Dot(side) < 0) side = -side;
            return BuildWithCenter(mid + side * Math.Sqrt(radius * radius - half * half));
        }

        public IBasicArc BuildWithCenter(BasicPoint center) { return new BasicArc(center, Start.Clone(), End.Clone(), Normal.Clone()); }

        private BasicVector ReferenceX
        {
            get
            {
                BasicVector x = BasicVector.UnitX - Normal * Normal.x;
                if (x.Length < 1e-9) x = BasicVector.UnitY - Normal * Normal.y;
                return x.Normalized();
            }
        }

        private double AbsoluteAngle(BasicPoint p)
        {
            BasicVector d = p - Center, x = ReferenceX, y = Normal * x;
            double a = Math.Atan2(d.Dot(y), d.Dot(x));
            return a < 0 ? a + 2 * Math.PI : a;
        }

        private static Degree ToDegree(double radians) { return new Degree(radians * 180 / Math.PI); }

        public Degree Sweep() { return ToDegree(SweepRadians); }

        public Degree GetIncludedAngle() { return Sweep(); }

        public bool PointInSweep(BasicPoint p) { return InSweep(p); }

        /// <summary>
        /// The point of the circle at angle; with restrict, an angle outside the sweep gives the
        /// nearer end.
        /// </summary>
        public BasicPoint GetPoint(Degree angle, bool restrict)
        {
            double relative = angle.Radians - AbsoluteAngle(Start);
            relative = relative - 2 * Math.PI * Math.Floor(relative / (2 * Math.PI));
            if (restrict && relative > SweepRadians)
                return relative - SweepRadians < 2 * Math.PI - relative ? End.Clone() : Start.Clone();
            return PointAtAngle(relative);
        }

        public Degree GetAngle(BasicPoint target) { return ToDegree(AbsoluteAngle(target)); }

        public Degree StartAngle() { return ToDegree(AbsoluteAngle(Start)); }

        public Degree EndAngle() { return ToDegree(AbsoluteAngle(End)); }

        public static BasicArc CreateFrom(BinaryReader reader)
        {
            BasicPoint center = BasicPoint.CreateFrom(reader), start = BasicPoint.CreateFrom(reader), end = BasicPoint.CreateFrom(reader);
            return new BasicArc(center, start, end, new BasicVector(BasicPoint.CreateFrom(reader)));
        }

        ITestCaptureSupport ITestCaptureSupport.CreateFrom(BinaryReader reader) { return CreateFrom(reader); }

        public void BinarySerializeOut(BinaryWriter writer)
        {
            Center.BinarySerializeOut(writer);
            Start.BinarySerializeOut(writer);
            End.BinarySerializeOut(writer);
            new BasicPoint(Normal).BinarySerializeOut(writer);
        }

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
            return $"new BasicArc(new BasicPoint({Center.X}, {Center.Y}, {Center.Z}), new BasicPoint({Start.X}, {Start.Y}, {Start.Z}), new BasicPoint({End.X}, {End.Y}, {End.Z}), new BasicVector({Normal.X}, {Normal.Y}, {Normal.Z}))";
        }
    }
}
