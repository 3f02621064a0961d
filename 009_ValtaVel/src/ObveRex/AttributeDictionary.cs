/*
 * Stores named values of any type and writes them for XmlSerializer as item elements, each with a
 * key attribute, a type attribute and the value as text. Only Color, double, float, int and string
 * values are written; Color is written in its HTML form, and both floating types go under the type
 * name Single. Reading turns the type attribute back into a value: Color as Color, Single as
 * double, Int32 as int, and anything else, String included, as text, so a float comes back as a
 * double.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

namespace ObveRex {
    [Serializable()]
    [XmlRoot("attribute_dictionary")]
    public class AttributeDictionary
        : Dictionary<string, object>, IXmlSerializable {

        #region Constructors
        public AttributeDictionary() {
        }

        /// <summary>
        /// Lets binary serialization rebuild the entries through the base Dictionary.
        /// </summary>
        protected AttributeDictionary(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) {
        }
        #endregion

        #region IXmlSerializable interface
        public System.Xml.Schema.XmlSchema GetSchema() { return null; }

        private void ReadItem(XmlReader reader, string type) {
            switch (type) {
                case "Color": ReadColor(reader, type); break;
                case "Single": ReadSingle(reader, type); break;
                case "Int32": ReadInt32(reader, type); break;
                default: ReadString(reader); break;
            }
        }

        private void ReadColor(XmlReader reader, string type) {
            string key = reader.GetAttribute("key");
            this[key] = ColorTranslator.FromHtml(reader.ReadElementContentAsString());
        }

        private void ReadSingle(XmlReader reader, string type) {
            string key = reader.GetAttribute("key");
            this[key] = reader.ReadElementContentAsDouble();
        }

        private void ReadInt32(XmlReader reader, string type) {
            string key = reader.GetAttribute("key");
            this[key] = reader.ReadElementContentAsInt();
        }

        private bool ReadString(XmlReader reader) {
            string key = reader.GetAttribute("key");
            // An item without a key is skipped whole, so the loop in ReadXml moves on to the next
            // element.
            if (key == null) {
                reader.Skip();
                return false;
            }
            this[key] = reader.ReadElementContentAsString();
            return true;
        }

        /// <summary>
        /// Reads the item elements written by WriteXml: one per attribute, its key and value type
        /// as attributes, its value as text.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            // An empty wrapper such as <Attributes /> has no end tag, so the flag is read before
            // ReadStartElement and ReadEndElement is not called for it.
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (empty) {
                return;
            }
            reader.MoveToContent();
            // Each Read method consumes its whole item element, and MoveToContent skips
            // whitespace, so the loop stops at the wrapper's end tag.
            while (reader.NodeType == XmlNodeType.Element) {
                ReadItem(reader, reader.GetAttribute("type"));
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        private static void WriteColor(XmlWriter writer, string key, Color value) {
            writer.WriteStartElement("item");
            writer.WriteAttributeString("key", key);
            writer.WriteAttributeString("type", "Color");
            // ColorTranslator.ToHtml writes a named color by its name and other colors as #RRGGBB;
            // alpha is not kept.
            writer.WriteString(ColorTranslator.ToHtml(value));
            writer.WriteEndElement();
        }

        private static void WriteSingle(XmlWriter writer, string key, double value) {
            writer.WriteStartElement("item");
            writer.WriteAttributeString("key", key);
            writer.WriteAttributeString("type", "Single");
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        private static void WriteInt32(XmlWriter writer, string key, int value) {
            writer.WriteStartElement("item");
            writer.WriteAttributeString("key", key);
            writer.WriteAttributeString("type", "Int32");
            writer.WriteValue(value);
            writer.WriteEndElement();
        }

        private static void WriteString(XmlWriter writer, string key, string value) {
            writer.WriteStartElement("item");
            writer.WriteAttributeString("key", key);
            writer.WriteAttributeString("type", "String");
            writer.WriteString(value);
            writer.WriteEndElement();
        }

        private static bool WriteItem(XmlWriter writer, string key, Object value) {
            switch (value) {
                case Color color: WriteColor(writer, key, color); return true;
                case double number: WriteSingle(writer, key, number); return true;
                // A float is widened to double and written under the same Single type as a double.
                case float number: WriteSingle(writer, key, number); return true;
                case int number: WriteInt32(writer, key, number); return true;
                case string text: WriteString(writer, key, text); return true;
                // Other types, null included, write nothing and return false.
                default: return false;
            }
        }

        /// <summary>
        /// Attributes of other value types are not written.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            // XmlSerializer writes the wrapper element itself, so only the item children are
            // written here; WriteItem's result is not used.
            foreach (KeyValuePair<string, object> item in this) {
                WriteItem(writer, item.Key, item.Value);
            }
        }
        #endregion

        public override string ToString() {
            List<string> items = new List<string>();
            foreach (KeyValuePair<string, object> item in this) {
                // A null value prints as empty text: {a: 1, b: null} gives "a=1; b=".
                items.Add(item.Key + "=" + item.Value);
            }
            return string.Join("; ", items);
        }
    }
}
