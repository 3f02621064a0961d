/*
 * Dictionary that writes itself to XML and reads itself back, as Item elements that each hold a
 * Key and a Value serialized by their own XmlSerializer. Its Add, indexer setter and Remove hide
 * the base members so that they raise CollectionChanged. ReadXml fills the dictionary through that
 * Add, so loading raises one Add notification per entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Remoting;

namespace PelleVio
{
    [Serializable]
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
    {
        #region Constants
        private const string ItemNodeName = "Item";
        private const string KeyNodeName = "Key";
        private const string ValueNodeName = "Value";
        #endregion
        #region Constructors

        public SerializableDictionary()
        {
        }

        /// <summary>
        /// Used by ISerializable-based deserialization to rebuild the base dictionary from
        /// SerializationInfo.
        /// </summary>
        protected SerializableDictionary(SerializationInfo serializationInfo, StreamingContext streamingContext)
          : base(serializationInfo, streamingContext)
        {
        }

        #endregion
        #region Change notification

        /// <summary>
        /// Raised when an entry is added, replaced or removed through this type.
        /// </summary>
        public event System.ComponentModel.CollectionChangeEventHandler CollectionChanged;

        /// <summary>
        /// These members are new, not override, so they raise events only when called through this
        /// type; calls through a Dictionary&lt;TKey,TValue&gt; reference change entries without
        /// notification.
        /// </summary>
        public new void Add(TKey key, TValue value)
        {
            // A duplicate key throws here, before any event is raised.
            base.Add(key, value);
            CollectionChanged?.Invoke(this, new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Add, key));
        }

        public new TValue this[TKey key]
        {
            get { return base[key]; }
            set
            {
                base[key] = value;
                // Refresh is raised whether the key was new or replaced, since the setter does not
                // tell the two apart.
                CollectionChanged?.Invoke(this, new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Refresh, key));
            }
        }

        public new bool Remove(TKey key)
        {
            bool removed = base.Remove(key);
            if (removed)
                CollectionChanged?.Invoke(this, new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Remove, key));
            return removed;
        }

        #endregion
        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // An empty element such as <dictionary/> has no children and no end tag, so after Read
            // there is nothing more to consume.
            var wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Each pass consumes one complete Item; MoveToContent skips whitespace so that the
            // loop test sees either the next Item or the enclosing end tag.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement(ItemNodeName);

                reader.ReadStartElement(KeyNodeName);
                var key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();

                reader.ReadStartElement(ValueNodeName);
                var value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();

                this.Add(key, value);

                reader.ReadEndElement();
                reader.MoveToContent();
            }

            // Consumes the wrapper's end tag and leaves the reader after the dictionary element,
            // as XmlSerializer expects.
            reader.ReadEndElement();
        }

        [XmlInclude(typeof(System.Drawing.Color))]
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var keySerializer = new XmlSerializer(typeof(TKey));
            var valueSerializer = new XmlSerializer(typeof(TValue));

            // Only the Item elements are written here; the enclosing element is written by whoever
            // calls WriteXml.
            foreach (var key in this.Keys)
            {
                writer.WriteStartElement(ItemNodeName);

                writer.WriteStartElement(KeyNodeName);
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();

                writer.WriteStartElement(ValueNodeName);
                valueSerializer.Serialize(writer, this[key]);
                writer.WriteEndElement();

                writer.WriteEndElement();
            }


        }

        #endregion
    }
}
