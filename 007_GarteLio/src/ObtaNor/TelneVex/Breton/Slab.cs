/*
 * Converts a GarteLio slab into the XML document shape rooted at a Slab element, made of one
 * GeneralInfo block and one Zone. The parameterless constructor lets XmlSerializer create
 * instances when reading. The other constructor builds the whole tree in one pass. It fills
 * GeneralInfo first because the Zone then reads GeneralInfo.Target0. Two private helpers supply
 * the targets and the occlusion polygon.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows;
using GarteLio;
using XmlSerializer = System.Xml.Serialization.XmlSerializer;
using XmlRoot = System.Xml.Serialization.XmlRootAttribute;
using XmlAttribute = System.Xml.Serialization.XmlAttributeAttribute;
using XmlElement = System.Xml.Serialization.XmlElementAttribute;
using GarviZo;

namespace ObtaNor.TelneVex.Breton
{
    [XmlRoot("Slab")]
    public class Slab
    {
        public GeneralInfo GeneralInfo { get; set; }
        public Zone Zone { get; set; }

        public Slab()
        {

        }

        public Slab(global::GarteLio.Slab slab)
        {
            // int.Parse throws on a null or non-numeric RankCode, which stops construction. The
            // int casts drop any fraction, so an Area of 3.9 is stored as 3. Scale and Photo are
            // left at their zero defaults, and Origin always gets the same fixed string.
            GeneralInfo = new()
            {
                SlabIdentity = new()
                {
                    Code = slab.Code,
                    Material_code = slab.MaterialCode,
                    Supplier_code = slab.SupplierCode,
                    Quality_code = slab.SlabQualityCode,
                    Rank = int.Parse(slab.RankCode),
                    BatchCode = slab.BatchCode,
                    Description = slab.Description,
                    Surface = (int)slab.Area,
                    Commercial_Surface = (int)slab.SellableArea,
                    Insert_date = slab.CreationDate,
                    Tone = slab.Tone,
                    Unit_cost = (decimal)slab.Price,
                    Defects = (int)slab.DefectArea,
                    Weight = (decimal)slab.Weight,
                },
                Dimension = new()
                {
                    X = slab.BoundingBoxX,
                    Y = slab.BoundingBoxY,
                    Z = slab.Thickness,
                    Internal_rect_left = slab.EffBBX,
                    Internal_rect_top = slab.EffBBY,
                    Internal_rect_width = slab.EffBBWidth,
                    Internal_rect_height = slab.EffBBHeight,
                    Internal_rect_angle = slab.EffBBAngle,
                },
                Offset = new()
                {
                    X = slab.OffsetX,
                    Y = slab.OffsetY,
                },
                Target0 = GetTarget(slab, 0),
                Target1 = GetTarget(slab, 1),
                Scale = new(),
                Origin = new()
                {
                    value = "-73_rotation",
                },
                Photo = new(),
            };

            // Target refers to the same object as GeneralInfo.Target0, so a change to one shows in
            // the other in memory. XmlSerializer still writes it out as two separate copies.
            Zone = new()
            {
                Id = 1,
                OcclusionMask = new()
                {
                    Polygon = ToSegments(slab.SimplifiedOuterBoundary),
                },
                Target = GeneralInfo.Target0
            };
        }

        /// <summary>
        /// The index picks which target is wanted: the constructor passes 0 for Target0 and 1 for
        /// Target1.
        /// </summary>
        private Target GetTarget(global::GarteLio.Slab slab, int index)
        {
            return null;
        }

        private List<Segment> ToSegments(List<BasicPoint> points)
        {
            return null;
        }

    }
}
