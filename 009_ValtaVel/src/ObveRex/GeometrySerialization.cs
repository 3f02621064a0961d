/*
 * Converts geometry between live objects and serializable forms. Lines and arcs swap to and from
 * wrapper types, and point lists swap to wrapper lists or to a DataContract XML stream and back.
 * CoordinateSystemGeometry ties a geometry to a coordinate system. It forwards queries and output
 * to the inner geometry and wraps any geometry it builds in the same frame again. InFrame
 * re-expresses the geometry in another frame.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Xml.Serialization;
using ObveRex;
using PririRen;
using GarviZo;
using ValtaVel;
using PelleVio;
using Unit = GarviZo.Unit;

namespace ObveRex
{
    public static class GeometrySerialization
    {
        /// <summary>
        /// Shared by both stream methods, so the written and read types always match.
        /// </summary>
        public static DataContractSerializer BasicPointSerializer =
            new DataContractSerializer(typeof(List<List<BasicPoint>>));

        /// <summary>
        /// Each line or arc becomes its XML form (with or without attributes); any other element
        /// is left as it is.
        /// </summary>
        public static object[] GetSerializedElements(List<IBasicGeometry> elementList)
        {
            // ConvertAll keeps count and order. A null list throws because ConvertAll is called on
            // it.
            return elementList.ConvertAll(element =>
            {
                // The first matching case wins. A type that fits more than one pattern is decided
                // by the earlier arm.
                switch (element)
                {
                    // The cast to object gives the lambda one return type, so each arm can return
                    // a different wrapper type.
                    case Line line: return (object)new LineSerialized(line);
                    case Arc arc: return new ArcSerialized(arc);
                    case BasicLine basicLine: return new BasicLineSerialized(basicLine);
                    case BasicArc basicArc: return new BasicArcSerialized(basicArc);
                    default: return element;
                }
            }).ToArray();
        }

        public static List<IBasicGeometry> GetRetrievedElements(object[] value)
        {
            List<IBasicGeometry> elements = new List<IBasicGeometry>();
            // A null array yields an empty list.
            foreach (object element in value ?? new object[0])
            {
                switch (element)
                {
                    case LineSerialized line: elements.Add((Line)line); break;
                    case ArcSerialized arc: elements.Add((Arc)arc); break;
                    case BasicLineSerialized basicLine: elements.Add((BasicLine)basicLine); break;
                    case BasicArcSerialized basicArc: elements.Add((BasicArc)basicArc); break;
                    // Items that are neither a wrapper nor a geometry match no case and are
                    // skipped, so the result can be shorter than the input.
                    case IBasicGeometry geometry: elements.Add(geometry); break;
                }
            }
            return elements;
        }

        public static List<BasicPointSerialized> GetSerializedPointList(List<BasicPoint> list)
        {
            List<BasicPointSerialized> result = new List<BasicPointSerialized>();
            // Wraps each point in input order. A null list throws.
            void list_Add(BasicPoint point) { result.Add(new BasicPointSerialized(point)); }
            list.ForEach(list_Add);
            return result;
        }

        public static List<BasicPoint> GetDeserializedPointList(List<BasicPointSerialized> list)
        {
            List<BasicPoint> result = new List<BasicPoint>();
            // Unwraps each point through P, keeping order.
            void list_Add(BasicPointSerialized point) { result.Add(point.P); }
            list.ForEach(list_Add);
            return result;
        }

        public static MemoryStream GetSerializedPointListStream(List<List<BasicPoint>> points)
        {
            MemoryStream stream = new MemoryStream();
            BasicPointSerializer.WriteObject(stream, points);
            // Rewinds after writing so the caller reads the XML from the start. Without this a
            // read would begin at the end and find nothing. The caller owns the stream.
            stream.Position = 0;
            return stream;
        }

        public static List<List<BasicPoint>> GetDeserializedPointList(Stream traceStream)
        {
            // Reads from the stream's current position; a stream from GetSerializedPointListStream
            // is already rewound.
            return (List<List<BasicPoint>>)BasicPointSerializer.ReadObject(traceStream);
        }

    }

    public class CoordinateSystemGeometry<GeometryType>
        : IBasicGeometry, ITestCaptureSupport
        where GeometryType : ITestCaptureSupport, IBasicGeometry
    {
            public Unit.TParameter oldMarker { get; set; }

            /// <summary>
            /// Kept out of XML serialization.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public FenreLor.Contour ParentContour { get; set; }

            [System.Xml.Serialization.XmlIgnore]
            public int ContourIndex { get; set; }

        /// <summary>
        /// Fixed at construction. Transforming the geometry never changes it; only InFrame gives a
        /// result with a different frame.
        /// </summary>
        readonly CoordinateSystem coordinateSystem;
        protected readonly GeometryType geometry;
        
        public virtual CoordinateSystem CoordinateSystem => coordinateSystem;
        
        /// <summary>
        /// The matrix is the target frame inverted times this frame. For example, if this frame is
        /// a translation by (5,0,0) and the target is an identity world frame, a local point at the
        /// origin comes out at (5,0,0).
        /// </summary>
        public CoordinateSystemGeometry<GeometryType> InFrame(CoordinateSystem target)
        {
            // From this frame out to the world, then into the target frame.
            BasicMatrix toTarget = target.Frame.Inverse() * coordinateSystem.Frame;
            // The cast throws if BuildTransformed returns a type other than GeometryType.
            return new CoordinateSystemGeometry<GeometryType>((GeometryType)geometry.BuildTransformed(toTarget), target);
        }
        /// <summary>
        /// Only this frame and the world are known by name here; another name gives null.
        /// </summary>
        public virtual CoordinateSystemGeometry<GeometryType> InFrame(string coordinateSystemName)
        {
            // A matching name returns this same instance, not a copy.
            if (coordinateSystemName == coordinateSystem.Name)
                return this;
            return coordinateSystemName == CoordinateSystem.World.Name ? InFrame(CoordinateSystem.World) : null;
        }
        /// <summary>
        /// Holds default(GeometryType) in the world frame. For a reference type that is null, and
        /// Valid is then false.
        /// </summary>
        public CoordinateSystemGeometry() : this(default(GeometryType)) {}

        public CoordinateSystemGeometry(GeometryType g) : this(g, CoordinateSystem.World) {}

        public CoordinateSystemGeometry(GeometryType g, CoordinateSystem coordinateSystem)
        {
            this.geometry = g;
            this.coordinateSystem = coordinateSystem;
        }

        public CoordinateSystemGeometry(GeometryType g, BasicMatrix coordinateSystem) : this(g, new CoordinateSystem(coordinateSystem)) {}

        /// <summary>
        /// Unwrapping drops the frame and gives the raw geometry in local coordinates.
        /// </summary>
        public static explicit operator GeometryType(CoordinateSystemGeometry<GeometryType> g) => g.geometry;

        /// <summary>
        /// A geometry built from this one stays in this frame.
        /// </summary>
        private IBasicGeometry InThisFrame(IBasicGeometry built)
        {
            // Only results of GeometryType are wrapped again. Any other built type comes back
            // bare, without the frame.
            return built is GeometryType g ? new CoordinateSystemGeometry<GeometryType>(g, coordinateSystem) : built;
        }

        public GeometryType            Geometry => geometry;
        public bool                    Valid => geometry != null && geometry.Valid;
        /// <summary>
        /// Tessellates in local coordinates; the frame is not applied. AddToBounds, the points and
        /// the vectors below are also local.
        /// </summary>
        public void                    Tessellate(BasicTesselation target) { geometry.Tessellate(target); }
        public IBasicGeometry          GetOffset(double dist, BasicVector zView) => GetOffset(dist, ref zView);
        /// <summary>
        /// zView is passed through by reference, so the inner geometry may change the caller's
        /// vector.
        /// </summary>
        public IBasicGeometry          GetOffset(double dist, ref BasicVector zView) => InThisFrame(geometry.GetOffset(dist, ref zView));
        
                [System.Diagnostics.DebuggerStepThrough]
                public void AddToBounds(BoundingBox b) { geometry.AddToBounds(b); } 
                        [System.Diagnostics.DebuggerStepThrough]
                        public IBasicGeometry BuildTransformed(BasicMatrix m) => InThisFrame(geometry.BuildTransformed(m)); 
                 [System.Diagnostics.DebuggerStepThrough]
                 public IBasicGeometry BuildReversed() => InThisFrame(geometry.BuildReversed()); 
                         [System.Diagnostics.DebuggerStepThrough]
                         public BasicPoint ParametricPoint(Unit.TParameter t) => geometry.ParametricPoint(t); 
                        [System.Diagnostics.DebuggerStepThrough]
                        public BasicVector ParametricVector(Unit.TParameter t) => geometry.ParametricVector(t); 
                public BasicPoint StartPoint => geometry.StartPoint; 
                 public BasicPoint EndPoint => geometry.EndPoint; 
                public BasicVector StartVector => geometry.StartVector; 
                public BasicVector EndVector => geometry.EndVector; 
                        public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange, Unit.TParameter growFrom) => InThisFrame(geometry.BuildWithLength(finalLength, ptToChange, growFrom)); 
                 public IBasicGeometry BuildWithLength(double finalLength, PtToMove ptToChange) => InThisFrame(geometry.BuildWithLength(finalLength, ptToChange)); 
                 public IBasicGeometry BuildWithLength(double length) => InThisFrame(geometry.BuildWithLength(length)); 
                

        /// <summary>
        /// Virtual so a derived type can change how broken pieces are wrapped.
        /// </summary>
        protected virtual List<IBasicGeometry> ApplyCoordinateSystem(List<IBasicGeometry> pureGeometry)
        {
            return pureGeometry.ConvertAll(InThisFrame);
        }
        
        /// <summary>
        /// A wrapped argument of the same type is unwrapped first, but its frame is ignored. Its
        /// local coordinates are combined as if they were in this frame.
        /// </summary>
        public IBasicGeometry BuildCombined(IBasicGeometry extendWith) => InThisFrame(geometry.BuildCombined(extendWith is CoordinateSystemGeometry<GeometryType> framed ? framed.geometry : extendWith));
        public List<IBasicGeometry>   Break(List<Unit.TParameter> t) => ApplyCoordinateSystem(geometry.Break(t));
        public List<IBasicGeometry>   Break(List<BasicPoint> p) => ApplyCoordinateSystem(geometry.Break(p));
        /// <summary>
        /// Computed from the geometry, so it is left out of XML.
        /// </summary>
        [XmlIgnore]
        public double Length 
        {
            get { return geometry.Length; }
        }
        public void                   GetInfo(ref Dictionary<string, object> info) { geometry.GetInfo(ref info); }
        public virtual IBasicGeometry Clone() => CloneWithCoordinateSystem();
        public BasicPoint             GetExtentPoint(BasicVector direction) => geometry.GetExtentPoint(direction);
        /// <summary>
        /// The renderer gets the inner geometry without the frame.
        /// </summary>
        public void                   Render(IGeometryRenderer renderer) { renderer.Render(geometry); }

        /// <summary>
        /// The geometry is cloned, but the clone shares this CoordinateSystem instance.
        /// </summary>
        protected virtual CoordinateSystemGeometry<GeometryType> CloneWithCoordinateSystem() => new CoordinateSystemGeometry<GeometryType>((GeometryType)geometry.Clone(), coordinateSystem);
        
        /// <summary>
        /// Both geometry and coordinate system must be equal. A null argument gives false.
        /// </summary>
        public bool      isEqual(CoordinateSystemGeometry<GeometryType> g) => g != null && Equals(geometry, g.geometry) && Equals(coordinateSystem, g.coordinateSystem);
        
        public Unit.TParameter GetParameter(BasicPoint p, bool clamped) => geometry.GetParameter(p, clamped);
        public Unit.TParameter GetParameter(ref BasicPoint p, bool clamped) => geometry.GetParameter(ref p, clamped);
                               
        /// <summary>
        /// Uses only the geometry. Objects equal under isEqual have equal geometry, so they get
        /// equal hash codes.
        /// </summary>
        public override int  GetHashCode() => geometry == null ? 0 : geometry.GetHashCode();
        public override bool Equals(object obj) => isEqual(obj as CoordinateSystemGeometry<GeometryType>);
        public override string ToString() => geometry == null ? "" : geometry.ToString();
        
        /// <summary>
        /// Reads through this instance's geometry and keeps this frame, so geometry must be
        /// non-null.
        /// </summary>
        public ITestCaptureSupport                CreateFrom(BinaryReader reader) => new CoordinateSystemGeometry<GeometryType>((GeometryType)geometry.CreateFrom(reader), coordinateSystem);
        /// <summary>
        /// Writes only the geometry. The frame is not written, and CreateFrom takes it from the
        /// instance it is called on.
        /// </summary>
        public void BinarySerializeOut(BinaryWriter writer) { geometry.BinarySerializeOut(writer); }
        public string BinarySerializeOut() => geometry.BinarySerializeOut();
        public string AsTestConstructor() => geometry.AsTestConstructor();
    }
}
