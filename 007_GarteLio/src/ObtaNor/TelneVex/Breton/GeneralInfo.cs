/*
 * Describes a slab's general information as plain classes shaped for System.Xml.Serialization.
 * Under XmlSerializer defaults, each GeneralInfo property becomes a child element named after the
 * property. Target0 and Target1 therefore share one type but appear as separate elements. In the
 * sub-classes every scalar is marked as an attribute, so each of those elements carries its data
 * as attributes rather than as nested text.
 */
using System;
using System.ComponentModel;
using XmlAttribute = System.Xml.Serialization.XmlAttributeAttribute;
using XmlIgnore = System.Xml.Serialization.XmlIgnoreAttribute;

namespace ObtaNor.TelneVex.Breton
{
    /// <summary>
    /// A property left null is not written, so a missing sub-object produces no element at all
    /// rather than an empty one.
    /// </summary>
    public class GeneralInfo
    {
        public SlabIdentity SlabIdentity { get; set; }
        public Dimension Dimension { get; set; }
        public Offset Offset { get; set; }
        public Target Target0 { get; set; }
        public Target Target1 { get; set; }
        public Scale Scale { get; set; }
        public Origin Origin { get; set; }
        public Photo Photo { get; set; }
    }

    public class SlabIdentity
    {
        [XmlAttribute]
        public string Code { get; set; }
        [XmlAttribute]
        public string Material_code { get; set; }
        [XmlAttribute]
        public string Supplier_code { get; set; }
        [XmlAttribute]
        public string Quality_code { get; set; }
        /// <summary>
        /// When built from a GarteLio slab, this is filled by int.Parse of a rank code, so only
        /// whole numbers reach it.
        /// </summary>
        [XmlAttribute]
        public int Rank { get; set; }
        [XmlAttribute]
        public string BatchCode { get; set; }
        [XmlAttribute]
        public string Description { get; set; }
        [XmlAttribute]
        public int Surface { get; set; }
        [XmlAttribute]
        public int Commercial_Surface { get; set; }
        [XmlAttribute]
        public DateTime Insert_date { get; set; }
        [XmlAttribute]
        public string Tone { get; set; }
        [XmlAttribute]
        public decimal Unit_cost { get; set; }
        [XmlAttribute]
        public int Defects { get; set; }
        [XmlAttribute]
        public decimal Weight { get; set; }
    }

    public class Dimension
    {
        [XmlAttribute]
        public double X { get; set; }
        [XmlAttribute]
        public double Y { get; set; }
        [XmlAttribute]
        public double Z { get; set; }

        /// <summary>
        /// The five Internal_rect values hold the source slab's effective bounding box (left, top,
        /// width, height and angle), next to the outer X and Y extents and the Z thickness.
        /// </summary>
        [XmlAttribute]
        public double Internal_rect_left { get; set; }
        [XmlAttribute]
        public double Internal_rect_top { get; set; }
        [XmlAttribute]
        public double Internal_rect_width { get; set; }
        [XmlAttribute]
        public double Internal_rect_height { get; set; }
        [XmlAttribute]
        public double Internal_rect_angle { get; set; }

    }

    public class Offset
    {
        [XmlAttribute]
        public double X { get; set; }
        [XmlAttribute]
        public double Y { get; set; }
    }

    public class Target
    {
        [XmlAttribute]
        public double X { get; set; }
        [XmlAttribute]
        public double Y { get; set; }
    }

    public class Scale
    {
        /// <summary>
        /// The XML attribute name is the member name exactly as written, lowercase value, because
        /// no name is given in the attribute.
        /// </summary>
        [XmlAttribute]
        public double value { get; set; }
    }

    public class Origin
    {
        [XmlAttribute]
        public string value { get; set; }
    }

    public class Photo
    {
        /// <summary>
        /// When built from a GarteLio slab, the Photo is created empty, so width and height
        /// serialize as 0.
        /// </summary>
        [XmlAttribute]
        public int width { get; set; }
        [XmlAttribute]
        public int height { get; set; }
    }
}
