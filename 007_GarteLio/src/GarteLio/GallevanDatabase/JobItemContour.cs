using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace GarteLio.GallevanDatabase
{
    public partial class JobItemContour
    {
        public Guid JobItemContourID { get; set; }


        public Guid JobItemUID { get; set; }
        public Guid? SlabUID { get; set; }

        [StringLength(32)]
        public string ContourType { get; set; }

        public byte[] Data { get; set; }

        public virtual JobItem JobItem { get; set; }
        public virtual Slab Slab { get; set; }

        /// <summary>
        /// Not mapped to a column. Every get deserializes Data again, so changes to the returned
        /// object persist only when it is assigned back.
        /// </summary>
        [NotMapped]
        public NestContour Contour
        {
            get
            {
                return ReadContour();
            }

            set
            {
                WriteContour(value);
            }
        }

        private NestContour ReadContour()
        {
            NestContour result = null;

            if (Data == null)
                return result;

            // Unknown types, including Label and Logo, read as null.
            switch (ContourType)
            {
                case "Slab":
                    ReadSlabContour(Encoding.UTF8.GetString(Data), ref result);
                    break;
                case "Cutout":
                    ReadCutoutContour(Encoding.UTF8.GetString(Data), ref result);
                    break;
                case "Text":
                    ReadTextContour(Encoding.UTF8.GetString(Data), ref result);
                    break;
            }

            if (result != null)
            {
                // The row ID overrides whatever uid was in the serialized data.
                result.uid = JobItemContourID;
            }
            return result;
        }

        private void WriteContour(NestContour value)
        {
            if (value != null)
            {
                // The contour must carry a uid; assigning it also changes this row's key.
                JobItemContourID = value.uid.Value;

                // Data is written only for Slab, Cutout and Text. Other types keep their previous
                // Data.
                if (ContourType == "Slab")
                {
                    using (StringWriter writer = new StringWriter())
                    {
                        slabSerializer.Serialize(writer, value);
                        Data = Encoding.UTF8.GetBytes(writer.ToString());
                    }
                }

                if (ContourType == "Cutout")
                {
                    using (StringWriter writer = new StringWriter())
                    {
                        cutoutSerializer.Serialize(writer, value);
                        Data = Encoding.UTF8.GetBytes(writer.ToString());
                    }
                }

                if (ContourType == "Text")
                {
                    using (StringWriter writer = new StringWriter())
                    {
                        textSerializer.Serialize(writer, value);
                        Data = Encoding.UTF8.GetBytes(writer.ToString());
                    }
                }
            }
            else
            {
                Data = null;
            }

        }

        /// <summary>
        /// XmlSerializer instances are built once and reused because constructing them generates
        /// serialization code on each call.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer slabSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SlabNestContour));
        private static System.Xml.Serialization.XmlSerializer cutoutSerializer = new System.Xml.Serialization.XmlSerializer(typeof(NestContour));
        private static System.Xml.Serialization.XmlSerializer textSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TextNestContour));
    }
}
