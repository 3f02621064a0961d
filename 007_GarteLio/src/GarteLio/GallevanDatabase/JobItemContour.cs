/*
 * Stores one contour of a job item as UTF-8 XML in Data, with ContourType choosing the serializer
 * that reads and writes it. The Contour property decodes Data on every get and encodes it on every
 * set, so a change to a returned object persists only when it is assigned back.
 * GetNestableContours collects a job item's decoded contours with slab rows first, and
 * DataToContourValidation drops outlines too short to use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// UTF-8 XML text of the contour; null means the row has no contour.
        /// </summary>
        public byte[] Data { get; set; }

        public virtual JobItem JobItem { get; set; }
        public virtual Slab Slab { get; set; }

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

            // Only Slab, Cutout and Text decode; any other type, such as Label, yields null.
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
                // The ID comes from the row, not from the XML, so it always matches
                // JobItemContourID.
                result.uid = JobItemContourID;
            }
            return result;
        }

        private void WriteContour(NestContour value)
        {
            if (value != null)
            {
                // The assigned contour must carry a uid, because it becomes the row's ID. For a
                // type other than the three known ones, Data is left as it was.
                JobItemContourID = value.uid.Value;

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

        private static void ReadSlabContour(string xml, ref NestContour result)
        {
            using (StringReader reader = new StringReader(xml))
                result = (NestContour)slabSerializer.Deserialize(reader);
        }

        private static void ReadCutoutContour(string xml, ref NestContour result)
        {
            using (StringReader reader = new StringReader(xml))
                result = (NestContour)cutoutSerializer.Deserialize(reader);
        }

        private static void ReadTextContour(string xml, ref NestContour result)
        {
            using (StringReader reader = new StringReader(xml))
                result = (NestContour)textSerializer.Deserialize(reader);
        }

        /// <summary>
        /// The stored contours of a job item that can be laid out: the slab outlines first (when
        /// includeSlab), then the cutouts and, unless cutoutsOnly, the texts. Null when there is
        /// no job item or no such contour.
        /// </summary>
        public static List<NestContour> GetNestableContours(JobItem jobItem, GallevanDBDataContext database, bool cutoutsOnly, bool includeSlab)
        {
            if (jobItem == null)
                return null;

            // The query runs once; filtering by type then happens in memory.
            List<JobItemContour> rows = database.JobItemContours.Where(row => row.JobItemUID == jobItem.JobItemID).ToList();
            List<NestContour> result = new List<NestContour>();
            if (includeSlab)
                result.AddRange(rows.Where(row => row.ContourType == "Slab").Select(row => row.Contour));
            result.AddRange(rows.Where(row => row.ContourType == "Cutout" || (!cutoutsOnly && row.ContourType == "Text")).Select(row => row.Contour));
            // Rows whose data is null or of an unknown type decode to null and are removed.
            result.RemoveAll(contour => contour == null);

            // Returns null rather than an empty list, so callers must check for it.
            return result.Count > 0 ? result : null;
        }

        /// <summary>
        /// Drops the contours after the first (the slab) whose stored outline has fewer than three
        /// points, since they can be neither drawn nor cut.
        /// </summary>
        public static void DataToContourValidation(List<NestContour> contours, GallevanDBDataContext database)
        {
            // Entries are compared by reference to the first, which is kept even when it is short.
            // Example: a slab, a 2-point outline and a 4-point outline leave the slab and the
            // 4-point one.
            contours.RemoveAll(contour => contour != contours[0] && contour.points.Count < 3);
        }

        /// <summary>
        /// Each serializer is created once and shared. Cutout rows use the base NestContour type,
        /// while Slab and Text rows use their derived types.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer slabSerializer = new System.Xml.Serialization.XmlSerializer(typeof(SlabNestContour));
        private static System.Xml.Serialization.XmlSerializer cutoutSerializer = new System.Xml.Serialization.XmlSerializer(typeof(NestContour));
        private static System.Xml.Serialization.XmlSerializer textSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TextNestContour));
    }
}
