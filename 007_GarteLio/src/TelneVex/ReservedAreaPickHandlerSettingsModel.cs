/*
 * Holds the settings for reserved-area picking as bindable properties, most of whose setters raise
 * change notification through BindableBase.SetProperty. The constructor sets defaults first, then
 * opens a UserDataStorage on the database. It replaces the two predefined lists, rectangles and
 * lengths, with the XML stored under fixed keys, passing an empty list's XML as the default. Only
 * these two lists are read and written, so every other setting starts from InitializeDefaults on
 * each construction. CommitChanges serializes both lists back under the same keys.
 */
using PririRen;
using GarviZo;
using GarviZo.Unit;
using GarteLio;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ServiceContracts;
using Prism.Mvvm;
using TelneVex;

namespace TelneVex
{
    public partial class ReservedAreaPickHandlerSettingsModel : BindableBase
    {
        /// <summary>
        /// A new model starts with Rectangle; None is a member like the others and has no special
        /// handling here.
        /// </summary>
        public enum CreationStyle
        {
            None,
            Grid,
            Length,
            Rectangle,
            SpecificSize,
        }

        private List<BasicRectangle2D> _predefinedRectangles;
        private List<Millimeter> _predefinedLengths;
        private Millimeter _minAutoLength;
        private Millimeter _minAutoWidth;
        private UnitArea<Meter> _minAutoArea;

        private bool _autoOnlyRectangle, _autoMarkSaw;

        private Millimeter _gridinterval;
        private bool _inManualReservedArea;
        private Millimeter _specifiedWidth;
        private Millimeter _specifiedHeight;
        private Millimeter _size;

        /// <summary>
        /// serializer_1 handles rectangle lists and serializer_2 length lists; both must exist
        /// before any load, save or default-XML call.
        /// </summary>
        private XmlSerializer serializer_1, serializer_2;

        /// <summary>
        /// Replaces both lists outright with the deserialized ones, and DTD processing is
        /// prohibited with no resolver set. Malformed stored XML makes Deserialize throw; if the
        /// rectangles load and the lengths then fail, rectangles are already replaced while lengths
        /// keep their earlier value.
        /// </summary>
        private void LoadClassAttributes(UserDataStorage database)
        {
            using (StringReader reader1 = new StringReader(database.GetCustomData("PredefinedRectanglesXML", Default_RectanglesXML())))
            using (XmlReader xmlReader1 = XmlReader.Create(reader1, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                PredefinedRectangles = (List<BasicRectangle2D>)serializer_1.Deserialize(xmlReader1);
            }
            using (StringReader reader2 = new StringReader(database.GetCustomData("PredefinedLengthsXML", Default_LengthsXML())))
            using (XmlReader xmlReader2 = XmlReader.Create(reader2, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                PredefinedLengths = (List<Millimeter>)serializer_2.Deserialize(xmlReader2);
            }
        }

        /// <summary>
        /// Writes each list under the key LoadClassAttributes reads, so a save followed by a load
        /// gives back both lists; no other setting is stored.
        /// </summary>
        private void SaveClassAttributes(UserDataStorage database)
        {
            using (StringWriter writer1 = new StringWriter())
            {
                serializer_1.Serialize(writer1, PredefinedRectangles);
                database.SetCustomData("PredefinedRectanglesXML", writer1.ToString());
            }
            using (StringWriter writer2 = new StringWriter())
            {
                serializer_2.Serialize(writer2, PredefinedLengths);
                database.SetCustomData("PredefinedLengthsXML", writer2.ToString());
            }
        }

        /// <summary>
        /// The settings a new model starts from: rectangles at a 100 mm grid, none smaller than
        /// 300 mm by 300 mm (0.09 m²), and 600 mm for a given size or length.
        /// </summary>
        private void InitializeDefaults()
        {
            DefaultCreationStyle = CreationStyle.Rectangle;
            // These empty lists are overwritten by the constructor's load right after.
            PredefinedRectangles = new List<BasicRectangle2D>();
            PredefinedLengths = new List<Millimeter>();
            MinAutoLength = new Millimeter(300);
            MinAutoWidth = new Millimeter(300);
            MinAutoArea = new UnitArea<Meter>(0.09);
            AutoOnlyRectangle = true;
            AutoMarkSaw = false;
            GridInterval = new Millimeter(100);
            SpecifiedWidth = new Millimeter(600);
            SpecifiedHeight = new Millimeter(600);
            Length = new Millimeter(600);
            InManualReservedArea = false;
        }

        /// <summary>
        /// Where the predefined lists are kept; CommitChanges writes them back there.
        /// </summary>
        private readonly UserDataStorage storage;

        public ReservedAreaPickHandlerSettingsModel(GallevanDBDataContext database)
        {
            // The serializers are created first because the load and its default XML both use
            // them. Defaults are set before loading so that the load replaces only the two lists.
            serializer_1 = new XmlSerializer(typeof(List<BasicRectangle2D>));
            serializer_2 = new XmlSerializer(typeof(List<Millimeter>));
            InitializeDefaults();
            storage = new UserDataStorage(database);
            LoadClassAttributes(storage);
        }

        /// <summary>
        /// The stored form of an empty rectangle list, read when no rectangles were ever stored.
        /// </summary>
        private string Default_RectanglesXML()
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer_1.Serialize(writer, new List<BasicRectangle2D>());
                return writer.ToString();
            }
        }

        /// <summary>
        /// The stored form of an empty length list, read when no lengths were ever stored.
        /// </summary>
        private string Default_LengthsXML()
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer_2.Serialize(writer, new List<Millimeter>());
                return writer.ToString();
            }
        }

        /// <summary>
        /// A plain auto property, so unlike the others its changes raise no notification.
        /// </summary>
        public CreationStyle DefaultCreationStyle { get; set; }
        /// <summary>
        /// Replacing a list raises notification, but adding or removing items in the same list does
        /// not, since SetProperty sees the same reference.
        /// </summary>
        public List<BasicRectangle2D> PredefinedRectangles { get => _predefinedRectangles; set => SetProperty(ref _predefinedRectangles, value);  }
        public List<Millimeter> PredefinedLengths { get => _predefinedLengths; set => SetProperty(ref _predefinedLengths, value);  }
        public Millimeter MinAutoLength { get => _minAutoLength; set => SetProperty(ref _minAutoLength, value); }
        public Millimeter MinAutoWidth { get => _minAutoWidth; set => SetProperty(ref _minAutoWidth, value);  }
        public UnitArea<Meter> MinAutoArea { get => _minAutoArea; set => SetProperty(ref _minAutoArea, value); }

        public bool AutoOnlyRectangle { get => _autoOnlyRectangle; set => SetProperty(ref _autoOnlyRectangle, value);  }
        public bool AutoMarkSaw { get => _autoMarkSaw; set => SetProperty(ref _autoMarkSaw, value); }

        public Millimeter GridInterval { get => _gridinterval; set => SetProperty(ref _gridinterval, value);  }

        public Millimeter SpecifiedWidth { get => _specifiedWidth; set => SetProperty(ref _specifiedWidth, value);  }
        public Millimeter SpecifiedHeight { get => _specifiedHeight; set => SetProperty(ref _specifiedHeight, value);  }
        /// <summary>
        /// Backed by _size; a new model starts at 600 mm.
        /// </summary>
        public Millimeter Length { get => _size; set => SetProperty(ref _size, value);  }

        public bool InManualReservedArea { get => _inManualReservedArea; set => SetProperty(ref _inManualReservedArea, value);  }

        /// <summary>
        /// Reads into this model from whichever storage is passed, not only the one the constructor
        /// opened.
        /// </summary>
        private void LoadFromDatabase(UserDataStorage database)
        {
            LoadClassAttributes(database);
        }

        private void SaveToDatabase(UserDataStorage database)
        {
            SaveClassAttributes(database);
        }

        /// <summary>
        /// Stores the predefined lists (each is committed as it is stored); false when the database
        /// cannot be reached.
        /// </summary>
        public bool CommitChanges()
        {
            // The lists are serialized and handed to storage even when the database is
            // unavailable; only the return value reports that.
            SaveToDatabase(storage);
            return storage.UserDataAvailable;
        }
    }
}
