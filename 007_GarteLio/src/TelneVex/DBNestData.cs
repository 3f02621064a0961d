/*
 * Holds the nesting data saved with a layout and moves it to and from XML. Serialize and
 * Deserialize handle the whole object through one shared serializer. The Restore methods each
 * parse a separate XML string for the saw, the notes or the groups. They replace a property only
 * when parsing yields a non-null object, and they swallow InvalidOperationException and
 * XmlException, so bad text leaves the current value in place. Every reader prohibits DTDs and has
 * no resolver.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using CalvoTia;
using GarteLio;

namespace TelneVex
{
    /// <summary>
    /// Nesting data kept with a layout: groups, notes, image enhancement, saw and DXF path.
    /// </summary>
    public sealed class DBNestData
    {
        private GroupManager _groups;
        private List<GartelioNote> _notes;
        private Imaging.Filter _imageEnhancement;
        private SawParameters _saw;
        private string _dxfPath;
        /// <summary>
        /// Built once for the type and shared by Serialize and Deserialize. The Restore methods
        /// build their own serializers for the individual property types.
        /// </summary>
        private static XmlSerializer _serializer = new XmlSerializer(typeof(DBNestData));

        public GroupManager Groups
        {
            get { return _groups; }
            set { _groups = value; }
        }

        public List<GartelioNote> Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        public Imaging.Filter ImageEnhancement
        {
            get { return _imageEnhancement; }
            set { _imageEnhancement = value; }
        }

        public SawParameters Saw
        {
            get { return _saw; }
            set { _saw = value; }
        }

        public string DXFPath
        {
            get { return _dxfPath; }
            set { _dxfPath = value; }
        }

        /// <summary>
        /// Restores the saw from its XML text.
        /// </summary>
        public void RestoreSaw(string saw)
        {
            // Null or empty text leaves Saw unchanged.
            if (string.IsNullOrEmpty(saw))
                return;

            // Malformed XML, or XML that does not match SawParameters, throws. The catches below
            // swallow it, so Saw keeps its old value.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SawParameters));
                // With DTDs prohibited, a document that contains one raises XmlException, which is
                // caught. A null resolver means no external resources are fetched.
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(new StringReader(saw), settings))
                {
                    SawParameters restored = serializer.Deserialize(reader) as SawParameters;
                    if (restored != null)
                        Saw = restored;
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Restores the notes from their XML text.
        /// </summary>
        public void RestoreNotes(string notes)
        {
            // Same pattern as RestoreSaw. Null, empty or unreadable text keeps the current Notes
            // list.
            if (string.IsNullOrEmpty(notes))
                return;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<GartelioNote>));
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(new StringReader(notes), settings))
                {
                    // A parse that yields null leaves Notes unchanged.
                    List<GartelioNote> restored = serializer.Deserialize(reader) as List<GartelioNote>;
                    if (restored != null)
                        Notes = restored;
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Restores the groups from their XML text.
        /// </summary>
        public void RestoreGroups(string groups)
        {
            // Same pattern as RestoreSaw, applied to the GroupManager.
            if (string.IsNullOrEmpty(groups))
                return;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GroupManager));
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (XmlReader reader = XmlReader.Create(new StringReader(groups), settings))
                {
                    // Only a non-null result replaces Groups.
                    GroupManager restored = serializer.Deserialize(reader) as GroupManager;
                    if (restored != null)
                        Groups = restored;
                }
            }
            catch (InvalidOperationException)
            {
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Writes this instance as XML bytes.
        /// </summary>
        public byte[] Serialize()
        {
            // Writes all five public properties, null ones included, and returns the stream's
            // bytes. Deserialize reads this output back.
            using (MemoryStream stream = new MemoryStream())
            {
                _serializer.Serialize(stream, this);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads the values of this instance from XML bytes.
        /// </summary>
        public void Deserialize(byte[] data)
        {
            // Null or empty input leaves every property unchanged.
            if (data == null || data.Length == 0)
                return;

            // Unlike the Restore methods, nothing here is caught. Malformed bytes throw to the
            // caller before any property changes.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (MemoryStream stream = new MemoryStream(data))
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                // The XML is read into a new instance and then copied property by property,
                // because this instance cannot be replaced. An element missing from the data
                // arrives as null in loaded, and that null overwrites the current value. The
                // copies are references, so this instance takes over loaded's lists and objects.
                DBNestData loaded = _serializer.Deserialize(reader) as DBNestData;
                if (loaded == null)
                    return;

                Groups = loaded.Groups;
                Notes = loaded.Notes;
                ImageEnhancement = loaded.ImageEnhancement;
                Saw = loaded.Saw;
                DXFPath = loaded.DXFPath;
            }
        }
    }
}
