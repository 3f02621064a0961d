using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

namespace ObveRex {
    /// <summary>
    /// [Serializable] marks this type for binary serialization. The XmlRoot name applies when the
    /// dictionary is serialized as a top-level element.
    /// </summary>
    [Serializable()]
    [XmlRoot("attribute_dictionary")]
    public class AttributeDictionary
        : Dictionary<string, object>, IXmlSerializable {

        #region Constructors
        public AttributeDictionary() {
        }

        /// <summary>
        /// Binary deserialization of a Dictionary subclass calls this protected constructor with
        /// the stored SerializationInfo.
        /// </summary>
        protected AttributeDictionary(SerializationInfo serializationInfo, StreamingContext streamingContext) {
        }
        #endregion

        #region IXmlSerializable interface
        /// <summary>
        /// IXmlSerializable implementations conventionally return null here. The XML layout is
        /// produced only by ReadXml and WriteXml.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema() { return null; }

        /// <summary>
        /// These readers are private, one per stored value type. They are selected by the type name
        /// passed as "type".
        /// </summary>
        private void ReadItem(XmlReader reader, string type) {
        }

        private void ReadColor(XmlReader reader, string type) {
        }

        private void ReadSingle(XmlReader reader, string type) {
        }

        private void ReadInt32(XmlReader reader, string type) {
        }

        private bool ReadString(XmlReader reader) {
            return true;
        }

        public void ReadXml(XmlReader reader) { }

        private static void WriteColor(XmlWriter writer, string key, Color value) {
        }

        private static void WriteSingle(XmlWriter writer, string key, double value) {
        }

        private static void WriteInt32(XmlWriter writer, string key, int value) {
        }

        private static void WriteString(XmlWriter writer, string key, string value) {
        }

        /// <summary>
        /// The bool result reports whether the value's runtime type was one that WriteItem handled.
        /// </summary>
        private static bool WriteItem(XmlWriter writer, string key, Object value) {
            return true;
        }

        public void WriteXml(XmlWriter writer) { }
        #endregion

        public override string ToString() {
            return null;
        }
    }
}
