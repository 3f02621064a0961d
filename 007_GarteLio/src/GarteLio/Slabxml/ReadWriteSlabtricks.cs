using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GarviZo;

namespace GarteLio.Slabxml
{
    /// <summary>
    /// Writes slabtribute queries as UTF-8 XML.
    /// </summary>
    public static class ReadWriteSlabtricks
    {
        private static readonly XmlSerializer querySerializer = new XmlSerializer(typeof(SlabtributeQuery));

        /// <summary>
        /// With convertUnitsOut the number ranges of a numeric query are written in millimeters
        /// rather than in the unit the user typed them in.
        /// </summary>
        public static string WriteSlabtributeQuery(SlabtributeQuery query, bool convertUnitsOut)
        {
            var ranges = query.NumberRanges;
            var unit = query.Type == SlabtributeQuery.QueryType.Numeric ? query.Measurement?.UnitsType : null;

            if (convertUnitsOut && ranges != null && unit != null)
                query.NumberRanges = ranges.Select(r => new SlabtributeQuery.NumericRange(new Measurement(r.min, unit.Value).InMillimeters, new Measurement(r.max, unit.Value).InMillimeters) { notCheck = r.notCheck }).ToList();

            try
            {
                using (var stream = new MemoryStream())
                {
                    using (var writer = new SlabtributeQuery.Utf8StreamWriter(stream))
                        querySerializer.Serialize(writer, query);

                    return System.Text.Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            finally
            {
                query.NumberRanges = ranges;
            }
        }
    }
}
