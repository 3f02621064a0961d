using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ObtaNor.TelneVex.Breton
{
    public class Zone
    {
        [XmlAttribute]
        public int Id { get; set; }
        public OcclusionMask OcclusionMask { get; set; }
        /// <summary>
        /// The target the zone is measured from; the slab export points it at GeneralInfo.Target0.
        /// </summary>
        public Target Target { get; set; }
        public Attributes Attributes { get; set; }
        public Path Path { get; set; }
        /// <summary>
        /// SubZones nests Zone recursively, so one zone can hold a tree of zones to any depth.
        /// </summary>
        public List<Zone> SubZones { get; set; }
    }

    /// <summary>
    /// The outline that hides what lies outside the slab.
    /// </summary>
    public class OcclusionMask
    {
        public List<Segment> Polygon { get; set; }
    }

    public class Attributes
    {
        public Marker Marker { get; set; }
    }

    public class Marker
    {
        /// <summary>
        /// The lowercase property name becomes the XML attribute name, so renaming it changes the
        /// file format.
        /// </summary>
        [XmlAttribute]
        public string value { get; set; }
    }

    public class Path
    {
        [XmlAttribute]
        public string Type { get; set; }

        public Attributes Attributes { get; set; }
        public List<Segment> Segments { get; set; }
    }

    public class Segment
    {
        /// <summary>
        /// XmlSerializer writes each coordinate as an attribute of the Segment element rather than
        /// a child element, so files must carry X1, Y1, X2 and Y2 as attributes.
        /// </summary>
        [XmlAttribute] public double X1 { get; set; }
        [XmlAttribute] public double Y1 { get; set; }
        [XmlAttribute] public double X2 { get; set; }
        [XmlAttribute] public double Y2 { get; set; }
    }
}
