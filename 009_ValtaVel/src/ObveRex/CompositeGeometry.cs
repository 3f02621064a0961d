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

        /// <summary>
        /// Holds the segments in path order; the constructors copy the list passed in, so later
        /// changes to the caller's list do not reach this path.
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
            return null;
        }

        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange)
        {
            return null;
        }

        public IBasicGeometry BuildWithLength(double length)
        {
            return null;
        }

        /// <summary>
        /// Appends a segment at the end of the path.
        /// </summary>
        public void AddGeometry(IBasicGeometry geometry)
        {
            components.Add(geometry);
        }

        public List<IBasicGeometry> Decompose()
        {
            return null;
        }

        [XmlArray("Elements")]
        [XmlArrayItem(typeof(LineSerialized), ElementName = "Line")]
        [XmlArrayItem(typeof(BasicArcSerialized), ElementName = "BasicArc")]
        [XmlArrayItem(typeof(BasicLineSerialized), ElementName = "BasicLine")]
        [XmlArrayItem(typeof(ArcSerialized), ElementName = "Arc")]
        public object[] XMLElements
        {
            get;
            set;
        }

        public Boolean Valid
        {
            get { return true;  }
        }

        public int Count
        {
            get { return components.Count; }
        }

        public void ForEach(Action<IBasicGeometry> action)
        {
        }

        public IBasicGeometry this[int index]
        {
            get { return components[index]; }
            set { components[index] = value; }
        }

        public Boolean Add(IBasicGeometry add)
        {
            components.Add(add);
            return true;
        }

        public void Tessellate(BasicTesselation target)
        {}

        public IBasicGeometry GetOffset(Double dist, ref BasicVector zView)
        {
            return null;
        }

        public void AddToBounds(BoundingBox b)
        {}

        public virtual IBasicGeometry BuildTransformed(BasicMatrix m)
        {
            return null;
        }

        public virtual IBasicGeometry BuildReversed()
        {
            return null;
        }

        public virtual IBasicGeometry Clone()
        {
            return null;
        }

        public BasicPoint ParametricPoint(TParameter t)
        {
            return null;
        }

        public BasicVector ParametricVector(TParameter t)
        {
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

        /// <summary>
        /// Maps a parameter to the component it falls in. The first and last components count for
        /// only half their length, so the parameter runs over the path with its two end halves cut
        /// off. If nothing matches, the index stays -1; an empty path gives index -1, TParam equal
        /// to a and Length 0.
        /// </summary>
        private TBreakStruct GetTStructForT(TParameter a)
        {
            int toRet = -1;
            double isoLength = 0.0f;
            double gLength = 0.0f;
            int k = 0;
            foreach (IBasicGeometry geometry in components)
            {

                // With lengths 10, 20, 10 the running totals are 5, 25, 30, because the two end
                // pieces count half.
                if ((k == 0) || (k == components.Count - 1))
                {
                    gLength += 0.5 * geometry.Length;
                }
                else
                {
                    gLength += geometry.Length;
                }

                // The lower bound is inclusive and the upper bound exclusive, so a parameter
                // exactly on a boundary goes to the later component. A value equal to the final
                // total matches nothing.
                if ((a >= isoLength) && (a < gLength))
                {
                    toRet = k;
                    break;
                }
                isoLength = gLength;

                k++;
            }
            // TParam is measured from the start of the chosen interval and Length is its upper
            // running total. With the lengths above and a = 7 the result is index 1, TParam 2 and
            // Length 25.
            TBreakStruct bStructRet = new TBreakStruct(toRet,new TParameter(a-isoLength),gLength);
            return bStructRet;
        }

        public BasicPoint StartPoint
        {
            get { return null; }
        }

        public BasicPoint EndPoint
        {
            get { return null; }
        }

        public BasicVector StartVector
        {
            get { return null; }
        }

        public BasicVector EndVector
        {
            get { return null; }
        }

        public Double Length
        {
            get { 
                // The plain sum of component lengths, with no halving at the ends, unlike the
                // parameter lookup.
                Double toRet = 0.0f;
                foreach (IBasicGeometry g in components)
                {
                    toRet += g.Length;
                }
                return toRet;
            }
            set {
                // Scales every component by the same factor, so their proportions are kept. With a
                // total of 30 and a new value of 60 the scale is 2 and each length doubles. The
                // current total must not be zero, or the scale is not a finite number.
                double actualLength = Length;
                double scale = value / actualLength;
                for (int i = 0; i < components.Count; i++)
                {
                    components[i] = components[i].BuildWithLength(components[i].Length * scale);
                }
            }
        }

        /// <summary>
        /// Uses Add, so none of these keys may already be in the dictionary, or Add throws
        /// ArgumentException.
        /// </summary>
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
            return new TParameter(0.0f);
        }

        public TParameter GetParameter(ref BasicPoint p, Boolean clamped)
        {
            return new TParameter(0.0f);
        }

        /// <summary>
        /// Whether the path is a closed run of four straight segments whose opposite sides are
        /// parallel.
        /// </summary>
        private bool IsParallelepiped()
        {
            if (components.Count != 4 || !StartPoint.SameAs(EndPoint, 1e-6) || !components.TrueForAll(g => g is IBasicLine))
            {
                return false;
            }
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
            return null;
        }

        public List<IBasicGeometry> Break(List<TParameter> t)
        {
            return null;
        }

        public List<IBasicGeometry> Break(List<BasicPoint> p)
        {
            return null;
        }

        public BasicPoint GetExtentPoint(BasicVector direction )
        {
            return null;
        }

        private void VisitComponent(IBasicGeometry geometry)
        {
        }
    }
}
