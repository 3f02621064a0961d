using System.IO;
using System.Xml.Serialization;

namespace GarteLio {
    [XmlInclude(typeof(SlabtributeQuery.NumericRange))]
    [XmlInclude(typeof(SlabtributeQuery.DateRange))]
    public partial class SlabtributeQuery {
        public sealed class Utf8StreamWriter : StreamWriter {
            public Utf8StreamWriter(Stream stream) : base(stream) { }

            /// <summary>
            /// XmlWriter reads this property to write the declaration, so output declares UTF-8;
            /// the base writer's own encoding still governs actual bytes.
            /// </summary>
            public override System.Text.Encoding Encoding => new System.Text.UTF8Encoding(false);
        }
    }
}
