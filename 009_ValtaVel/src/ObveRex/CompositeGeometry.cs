/*
 * A path is held as an ordered list of pieces, each an IBasicGeometry, and the whole path is
 * itself treated as one geometry. Most operations pass through to each piece in order and build a
 * new composite from the results, rather than changing this path's list. Positions along the path
 * use a normalised parameter measured by length. ParametricPoint and ParametricVector walk the
 * pieces, subtracting their lengths, while GetParameter and GetPLocationT turn positions back into
 * a fraction of Length. Composites may be nested, and Decompose flattens them; XMLElements carries
 * the pieces for XML serialisation.
 */
using PririRen;
using GarviZo;
using GarviZo.Unit;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Windows.Documents;

namespace ObveRex
{
    public partial class CompositeGeometry : IBasicGeometry, ICompositeGeometry
    {
        public TParameter oldMarker { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public FenreLor.Contour ParentContour { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int ContourIndex { get; set; }

        /// <summary>
        /// The pieces in path order. Each constructor copies the given list, so later changes to
        /// the caller's list don't reach this path, though the pieces themselves are shared.
        /// </summary>
        protected List<IBasicGeometry> components;
        public CompositeGeometry(List<IBasicGeometry> list) : base()
        {
            components = new List<IBasicGeometry>(list);
        }

        public CompositeGeometry(ReadOnlyCollection<IBasicGeometry> list) : base()
        {
            components = new List<IBasicGeometry>(list);
        }
        public CompositeGeometry() : base()
        {
            components = new List<IBasicGeometry>();
        }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, TParameter growFrom)
        {
            // The last piece (or the first, when the start moves) takes up the change in length.
            CompositeGeometry ret = (CompositeGeometry)Clone();
            // The chosen piece grows or shrinks by finalLength - Length. For example, pieces of 3
            // and 5 (Length 8) with finalLength 10 at EndPt rebuild the last piece to length 7.
            // The path needs at least one piece, because i is used as an index directly.
            int i = ptToChange == PtToMove.StartPt ? 0 : Count - 1;
            IBasicGeometry grown = ret[i].BuildWithLength(ret[i].Length + finalLength - Length, ptToChange, growFrom);
            // If the piece can't be rebuilt, the whole result is null.
            if (grown == null)
                return null;
            ret[i] = grown;
            return ret;
        }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        {
            // 0.5 is the default growFrom passed on to the rebuilt piece.
            return BuildWithLength(finalLength, ptToChange, new TParameter(0.5));
        }

        public IBasicGeometry BuildWithLength(double length)
        { return BuildWithLength(length, PtToMove.EndPt); }

        /// <summary>
        /// Appends a segment at the end of the path.
        /// </summary>
        public void AddGeometry(IBasicGeometry geometry)
        {
            components.Add(geometry);
        }

        public List<IBasicGeometry> Decompose()
        {
            // Nested composites are opened up, so the list holds only simple pieces.
            List<IBasicGeometry> pieces = new List<IBasicGeometry>();
            foreach (IBasicGeometry g in components)
            {
                if (g is CompositeGeometry composite)
                    pieces.AddRange(composite.Decompose());
                else
                    pieces.Add(g);
            }
            return pieces;
        }

        /// <summary>
        /// XmlSerializer reads and writes this. The getter turns the pieces into the serialised
        /// element types listed here, and the setter replaces the whole list with the retrieved
        /// pieces.
        /// </summary>
        [XmlArray("Elements")]
        [XmlArrayItem(typeof(LineSerialized), ElementName = "Line")]
        [XmlArrayItem(typeof(BasicArcSerialized), ElementName = "BasicArc")]
        [XmlArrayItem(typeof(BasicLineSerialized), ElementName = "BasicLine")]
        [XmlArrayItem(typeof(ArcSerialized), ElementName = "Arc")]
        public object[] XMLElements
        {
            get { return GeometrySerialization.GetSerializedElements(components); }
            set { components = GeometrySerialization.GetRetrievedElements(value); }
        }

        public Boolean Valid
        {
            // An empty path counts as valid, since TrueForAll is true for an empty list.
            get { return components.TrueForAll(g => g.Valid); }
        }

        public int Count
        {
            get { return components.Count; }
        }

        public void ForEach(Action<IBasicGeometry> action)
        {
            components.ForEach(action);
        }

        public IBasicGeometry this[int index]
        {
            get { return components[index]; }
            set { components[index] = value; }
        }

        public Boolean Add(IBasicGeometry add)
        {
            components.Add(add);
            // Always returns true.
            return true;
        }

        public void Tessellate(BasicTesselation target)
        { components.ForEach(g => g.Tessellate(target)); }

        public IBasicGeometry GetOffset(Double dist, ref BasicVector zView)
        {
            List<IBasicGeometry> offsets = new List<IBasicGeometry>();
            foreach (IBasicGeometry g in components)
            {
                // Each piece gets its own copy of zView, so a change one piece makes through the
                // ref argument doesn't reach the next, and the caller's zView is never assigned
                // here.
                BasicVector z = zView;
                offsets.Add(g.GetOffset(dist, ref z));
            }
            return new CompositeGeometry(offsets);
        }

        public void AddToBounds(BoundingBox b)
        { components.ForEach(g => g.AddToBounds(b)); }

        public virtual IBasicGeometry BuildTransformed(BasicMatrix m)
        {
            return new CompositeGeometry(components.ConvertAll(g => g.BuildTransformed(m)));
        }

        public virtual IBasicGeometry BuildReversed()
        {
            // Reversing a clone leaves this path as it was.
            CompositeGeometry ret = (CompositeGeometry)Clone();
            ret.Reverse();
            return ret;
        }

        public virtual IBasicGeometry Clone()
        {
            // Each piece is cloned as well, not only the list.
            return new CompositeGeometry(components.ConvertAll(g => g.Clone()));
        }

        /// <summary>
        /// The point at the normalised parameter t along the whole path, measured by length.
        /// </summary>
        public BasicPoint ParametricPoint(TParameter t)
        {
            // For example, pieces of 3 and 5 with t = 0.5 give run 4. The first piece is too
            // short, so run becomes 1, and the second piece is asked for its point at 1/5 = 0.2.
            double run = t * Length;
            for (int i = 0; i < components.Count; i++)
            {
                double length = components[i].Length;
                // The last piece also takes any overshoot. The local fraction is clamped to [0,1],
                // and a zero-length piece gives 0.
                if (run <= length || i == components.Count - 1)
                    return components[i].ParametricPoint(new TParameter(length > 0 ? Math.Max(0, Math.Min(1, run / length)) : 0));
                run -= length;
            }
            // This is reached only for an empty path.
            return null;
        }

        public BasicVector ParametricVector(TParameter t)
        {
            // Same walk as ParametricPoint, but it asks the chosen piece for its direction
            // instead.
            double run = t * Length;
            for (int i = 0; i < components.Count; i++)
            {
                double length = components[i].Length;
                if (run <= length || i == components.Count - 1)
                    return components[i].ParametricVector(new TParameter(length > 0 ? Math.Max(0, Math.Min(1, run / length)) : 0));
                run -= length;
            }
            return null;
        }

        struct TBreakStruct
        {
            Int32 index;
            TParameter t;
            Double length;
            public TBreakStruct(Int32 a, TParameter b, Double c ) { index = a; t = b; length = c; }
            public Int32 i { get { return index; } set { index = value; }  }
            public TParameter TParam { get { return t; } set { t = value; } }
            public Double Length { get { return length; } set { length = value; } }
            
        };

        private TBreakStruct GetTStructForT(TParameter a)
        {
            int toRet = -1;
            double isoLength = 0.0f;
            double gLength = 0.0f;
            int k = 0;
            foreach (IBasicGeometry geometry in components)
            {

                if ((k == 0) || (k == components.Count - 1))
                {
                    gLength += 0.5 * geometry.Length;
                }
                else
                {
                    gLength += geometry.Length;
                }

                if ((a >= isoLength) && (a < gLength))
                {
                    toRet = k;
                    break;
                }
                isoLength = gLength;

                k++;
            }
            return new TBreakStruct(toRet,new TParameter(a-isoLength),gLength);
        }

        public BasicPoint StartPoint
        {
            get { return components.Count == 0 ? null : components[0].StartPoint; }
        }

        public BasicPoint EndPoint
        {
            get { return components.Count == 0 ? null : components[components.Count - 1].EndPoint; }
        }

        public BasicVector StartVector
        {
            get { return components.Count == 0 ? null : components[0].StartVector; }
        }

        public BasicVector EndVector
        {
            get { return components.Count == 0 ? null : components[components.Count - 1].EndVector; }
        }

        /// <summary>
        /// Kept out of the XML form, like AttributedGeometry's: the path is saved as its elements,
        /// and setting a read length back would rebuild every element.
        /// </summary>
        [XmlIgnore]
        public Double Length
        {
            get { 
                Double toRet = 0.0f;
                foreach (IBasicGeometry g in components)
                {
                    toRet += g.Length;
                }
                return toRet;
            }
            set {
                // Each piece is scaled by the same ratio. For example, pieces of 3 and 5 set to 16
                // give scale 2, so they are rebuilt as 6 and 10.
                double actualLength = Length;
                double scale = value / actualLength;
                for (int i = 0; i < components.Count; i++)
                {
                    components[i] = components[i].BuildWithLength(components[i].Length * scale);
                }
            }
        }

        public void GetInfo(ref Dictionary<string, object> info)
        {
            info.Add("IsClosed", StartPoint == EndPoint);
            info.Add("IsParallelepiped", IsParallelepiped());
            info.Add("StartPoint", StartPoint);
            info.Add("EndPoint", EndPoint);
            info.Add("Length", Length);
            info.Add("Segments", Count);
            info.Add("ComponentsContraints", 0);
            info.Add("SegmentsContraints", 0);
        }

        public TParameter GetParameter(BasicPoint p, Boolean clamped)
        {
            return GetParameter(ref p, clamped);
        }

        public TParameter GetParameter(ref BasicPoint p, Boolean clamped)
        {
            // The parameter runs along the whole length: the nearest piece's point, measured from
            // the start.
            double best = double.MaxValue, run = 0, at = 0, length = Length;
            // With no pieces, p stays as given and the result is 0.
            BasicPoint nearest = p;
            foreach (IBasicGeometry g in components)
            {
                // q starts as a copy of p and is moved onto the piece, so p stays fixed for each
                // distance test.
                BasicPoint q = new BasicPoint(p);
                TParameter t = g.GetParameter(ref q, clamped);
                double d = q.DistanceFrom(p);
                // The strict < means the first of equally near pieces wins.
                if (d < best)
                {
                    best = d;
                    nearest = q;
                    // For example, with pieces of 3 and 5, a nearest point at 0.4 on the second
                    // gives at = 3 + 2 = 5, and the result is 5/8.
                    at = run + t * g.Length;
                }
                run += g.Length;
            }
            p = nearest;
            return new TParameter(length > 0 ? at / length : 0);
        }

        /// <summary>
        /// Whether the path is a closed run of four straight segments whose opposite sides are
        /// parallel.
        /// </summary>
        private bool IsParallelepiped()
        {
            // Count is checked first, so StartPoint can't be null when it is used. The ends must
            // meet within 1e-6, and all four pieces must be lines.
            if (components.Count != 4 || !StartPoint.SameAs(EndPoint, 1e-6) || !components.TrueForAll(g => g is IBasicLine))
            {
                return false;
            }
            // Sides 0 and 2 are compared, then 1 and 3. The tolerance scales with both side
            // lengths, so the test doesn't depend on the size of the shape.
            for (int i = 0; i < 2; i++)
            {
                BasicVector a = components[i].EndPoint - components[i].StartPoint;
                BasicVector b = components[i + 2].EndPoint - components[i + 2].StartPoint;
                if ((a * b).Length > 1e-6 * a.Length * b.Length)
                {
                    return false;
                }
            }
            return true;
        }

        private void GetParametricList(TParameter a)
        {

        }

        public IBasicGeometry BuildCombined(IBasicGeometry extendWith)
        {
            CompositeGeometry ret = (CompositeGeometry)Clone();
            // extendWith is cloned too, so Combine changes neither input. A failed Combine gives
            // null.
            return ret.Combine(extendWith.Clone()) ? ret : null;
        }

        public List<IBasicGeometry> Break(List<TParameter> t)
        {
            // The parameters are first turned into points on the path, and the path is then broken
            // at those points.
            return Break(t.ConvertAll(ParametricPoint));
        }

        public List<IBasicGeometry> Break(List<BasicPoint> p)
        {
            // Each piece is broken at the points that lie on it; the parts run on in order.
            List<IBasicGeometry> parts = new List<IBasicGeometry>();
            foreach (IBasicGeometry g in components)
            {
                // A point belongs to a piece when its projection onto that piece is within 1e-6 of
                // it. A point at a joint lies on both neighbours and is passed to each of them.
                List<BasicPoint> on = p.FindAll(point => g.ParametricPoint(g.GetParameter(point, true)).DistanceFrom(point) < 1e-6);
                // A piece with no points goes in unchanged, as the same object.
                parts.AddRange(on.Count == 0 ? new List<IBasicGeometry> { g } : g.Break(on));
            }
            return parts;
        }

        public BasicPoint GetExtentPoint(BasicVector direction )
        {
            BasicPoint best = null;
            foreach (IBasicGeometry g in components)
            {
                BasicPoint p = g.GetExtentPoint(direction);
                // A later piece replaces the best only when it lies strictly further along
                // direction, so ties keep the earlier one. An empty path gives null.
                if (best == null || (p - best).Dot(direction) > 0)
                    best = p;
            }
            return best;
        }

        private void VisitComponent(IBasicGeometry geometry)
        {
        }

        /// <summary>
        /// The normalised parameters of the path's distinct points: where each element starts, and
        /// the path's end; points within tolerance of the one before count once. A single point
        /// gives one parameter, a stretch at least two.
        /// </summary>
        public TParameter[] GetPLocationT(double tolerance)
        {
            List<TParameter> locations = new List<TParameter>();
            double length = Length, run = 0;
            BasicPoint last = null;
            // i runs one step past the last piece, and that extra step uses the path's end point.
            // An empty path gives an empty array.
            for (int i = 0; components.Count > 0 && i <= components.Count; i++)
            {
                BasicPoint p = i < components.Count ? components[i].StartPoint : components[i - 1].EndPoint;
                // For example, lengths 2, 0 and 6 give starts at 0 and 0.25. The third start is
                // the same point as the second and is skipped, and the end adds 1, giving 0, 0.25,
                // 1.
                if (last == null || p.DistanceFrom(last) > tolerance)
                    locations.Add(new TParameter(length > 0 ? run / length : 0));
                last = p;
                if (i < components.Count)
                    run += components[i].Length;
            }
            return locations.ToArray();
        }
    }
}
