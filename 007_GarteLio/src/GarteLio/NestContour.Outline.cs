using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using FenreLor;
using GarviZo;

namespace GarteLio
{
    /// <summary>
    /// The stored form of a layout contour: its outline points, its kind, the row it was saved
    /// under and the contour it lies in.
    /// </summary>
    [XmlInclude(typeof(SlabNestContour))]
    [XmlInclude(typeof(TextNestContour))]
    public partial class NestContour
    {
        /// <summary>
        /// The ID of the JobItemContour row the contour is stored in; kept in its cut attributes.
        /// </summary>
        [XmlIgnore]
        public Guid? uid { get { return attributes.uid; } set { attributes.uid = value; } }

        /// <summary>
        /// "Slab", "text", "imported_text", or null for a plain cutout.
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// Contours placed together (a piece and its parts) share a chunk.
        /// </summary>
        public Guid chunkID { get; set; }

        [XmlIgnore]
        public NestContour parent { get; set; }

        /// <summary>
        /// Outline of the slab the contour lies on.
        /// </summary>
        [XmlIgnore]
        public Contour slab { get; set; }

        /// <summary>
        /// Transforms the outline points in place.
        /// </summary>
        public static NestContour operator *(NestContour contour, BasicMatrix xform)
        {
            contour.points = contour.points.Select(p => { BasicPoint q = xform.Transform(p); return new ContourPoint(q.x, q.y); }).ToList();
            return contour;
        }

        /// <summary>
        /// Moves the outline points by the offset.
        /// </summary>
        public static NestContour operator +(NestContour contour, ContourPoint offset)
        {
            contour.points.ForEach(p => { p.x += offset.x; p.y += offset.y; });
            return contour;
        }
    }

    /// <summary>
    /// The outline of the slab a job item is laid out on.
    /// </summary>
    public class SlabNestContour : NestContour
    {
        public SlabNestContour() { type = "Slab"; }

        public SlabNestContour(List<ContourPoint> outline) : this() { points = outline; }
    }

    /// <summary>
    /// A text contour: the flattened outline of a text, with the text and font it came from.
    /// </summary>
    public class TextNestContour : NestContour
    {
        public TextNestContour() { type = "text"; }

        public string text { get; set; }

        public double fontSize { get; set; }

        public string fontFamilyName { get; set; }
    }
}
