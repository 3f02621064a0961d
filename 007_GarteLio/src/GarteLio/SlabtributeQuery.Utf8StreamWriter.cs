/*
 * Defines a StreamWriter subclass, nested in the partial SlabtributeQuery class, whose Encoding
 * property reports UTF-8 with no byte order mark.
 */
namespace GarteLio
{
    using GarviZo;
    using Newtonsoft.Json;
    using FENDETO;
    using System.Windows;
    using System.IO;
    using System.Text;
    using System.Text.Json;
    using System.Xml.Serialization;
    using System.Windows.Media.Animation;
    using System.Windows.Forms;


    [XmlInclude(typeof(SlabtributeQuery.NumericRange))]
    [XmlInclude(typeof(SlabtributeQuery.DateRange))]
    public partial class SlabtributeQuery
    {
        // This prevents a UTF8 BOM from being emitted on file creation.
        public sealed class Utf8StreamWriter : StreamWriter
        {
            /// <summary>
            /// The stream is passed straight to the base constructor, so the writer writes into the
            /// caller's stream.
            /// </summary>
            public Utf8StreamWriter(Stream stream)
                : base(stream) { }

            /// <summary>
            /// Each read builds a new UTF8Encoding, and its false argument turns off the byte order
            /// mark preamble.
            /// </summary>
            public override Encoding Encoding => new UTF8Encoding(false);
        }
    }
}
