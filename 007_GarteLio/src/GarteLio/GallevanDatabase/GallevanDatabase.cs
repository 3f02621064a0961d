/*
 * Defines database records for roles, user profiles, memberships, external logins and users,
 * mapped with data-annotation and LINQ-to-SQL attributes, plus a bindable settings object for DXF
 * export. DXFOutputSettings keeps each option in a backing field set through Prism's SetProperty,
 * and it listens to its own PropertyChanged so that derived read-only properties are re-announced
 * when the value they depend on changes. The settings round-trip to XML through a
 * reflection-driven IXmlSerializable implementation. WriteXml emits one element per public
 * read-write property that is not marked XmlIgnore, written as invariant text by the property
 * type's TypeConverter. ReadXml matches child elements back to properties by name, and the XML
 * property and the string constructor wrap these two methods in a root element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Prism.Mvvm;
using GarviZo;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
   /// <summary>
   /// Role record. Its UserProfiles collection pairs with UserProfile.webpages_Roles, so a role
   /// lists its profiles and a profile lists its roles.
   /// </summary>
   public class webpages_Roles
   {
      public webpages_Roles() { }

      [System.ComponentModel.DataAnnotations.Key]
      public int RoleId { get; set; }

      /// <summary>
      /// A role name is mandatory and at most 256 characters long.
      /// </summary>
      [System.ComponentModel.DataAnnotations.Required]
      [System.ComponentModel.DataAnnotations.StringLength(256)]
      public string RoleName { get; set; }

      public virtual ICollection<UserProfile> UserProfiles { get; set; }
   }

   /// <summary>
   /// Database record of a user profile (table UserProfile), keyed by UserId; roles link to it.
   /// </summary>
   [System.ComponentModel.DataAnnotations.Schema.Table("UserProfile")]
   public class UserProfile
   {
      [System.ComponentModel.DataAnnotations.Key]
      public int UserId { get; set; }

      public virtual ICollection<webpages_Roles> webpages_Roles { get; set; }
   }

   /// <summary>
   /// Membership record of a user profile, keyed by the profile's UserId.
   /// </summary>
   public class webpages_Membership
   {
      [System.ComponentModel.DataAnnotations.Key]
      public int UserId { get; set; }
   }

   /// <summary>
   /// External (OAuth) login of a user, keyed by provider and the provider's user id.
   /// </summary>
   public class webpages_OAuthMembership
   {
      /// <summary>
      /// The key is composite. Column Order fixes the key sequence as Provider first (up to 30
      /// characters) and then ProviderUserId (up to 100).
      /// </summary>
      [System.ComponentModel.DataAnnotations.Key, System.ComponentModel.DataAnnotations.Schema.Column(Order = 0)]
      [System.ComponentModel.DataAnnotations.StringLength(30)]
      public string Provider { get; set; }

      [System.ComponentModel.DataAnnotations.Key, System.ComponentModel.DataAnnotations.Schema.Column(Order = 1)]
      [System.ComponentModel.DataAnnotations.StringLength(100)]
      public string ProviderUserId { get; set; }
   }

   /// <summary>
   /// Application user; jobs point at the user that owns them.
   /// </summary>
   [Linq.Table(Name = "dbo.Users")]
   public class User
   {
      /// <summary>
      /// The same Guid serves as the key for both data-annotation mapping and LINQ-to-SQL mapping,
      /// through the Linq alias.
      /// </summary>
      [System.ComponentModel.DataAnnotations.Key]
      [Linq.Column(IsPrimaryKey = true)]
      public Guid UserID { get; set; }

      public virtual ICollection<Job> Jobs { get; set; }
   }
}
namespace GarteLio.GallevanDatabase.DXF
{
   /// <summary>
   /// Bindable DXF export options that can be stored and restored as an XML string through the XML
   /// property and FromXML.
   /// </summary>
   public class DXFOutputSettings : BindableBase, IXmlSerializable
   {
      /// <summary>
      /// Used only when writing. ReadXml calls ReadStartElement without a name, so any root element
      /// name is accepted on load.
      /// </summary>
      private const string RootElementName = "DXFOutputSettings";

      /// <summary>
      /// Static, so every instance shares one table. Keys are labels and values are the ints stored
      /// in DXFOutVersion.
      /// </summary>
      private static readonly Dictionary<string, int> dxfVersions = new Dictionary<string, int>();

      private Guid uniqueID;
      private string name;
      private bool preserveOriginalLayerNames;
      private bool explodePolylines;
      private bool markClosedPolylines;
      private bool addSquareAtOrigin;
      private bool forceArcsCCWFromTop;
      private bool suppressGeometryOutsideSlab;
      private DXFUnitOptions exportUnits;
      private bool createSeparateFileForCuttingGeometry;
      private FileOutput fileOutputType;
      private LayerMode outputLayerMode;
      private bool sequentiallyNameLayers;
      private bool forceGeometryToZEqualsZero;
      private string automaticNamingDirectory;
      private string filenameTemplate;
      private string locationMarkOverrideLayer;
      private string slabOverrideLayer;
      private string noteOverrideLayer;
      private string counterOverrideLayer;
      private string holeOverrideLayer;
      private string seamOverrideLayer;
      private string squareOverrideLayer;
      private string unusableAreaOverrideLayer;
      private bool locationMarkIsEnabled;
      private bool slabIsEnabled;
      private bool noteIsEnabled;
      private bool counterIsEnabled;
      private bool holeIsEnabled;
      private bool seamIsEnabled;
      private bool unusableAreaIsEnabled;
      /// <summary>
      /// Only OriginShift takes part in XML persistence. OriginShiftX and OriginShiftY are
      /// XmlIgnore'd and are not persisted.
      /// </summary>
      private BasicVector originShift;
      private Measurement originShiftX;
      private Measurement originShiftY;
      private bool rotate180;
      private bool outputSlabXML;
      private Measurement minimumSegmentLength;
      private bool useBoundingBoxForSlabOutline;
      private bool useDisconnectedBoundingBoxForSlabOutline;
      private int dxfOutVersion;

      /// <summary>
      /// Get-only, so GetSerializedProperties would exclude this property even without XmlIgnore.
      /// </summary>
      [XmlIgnore]
      public Dictionary<string, int> DXFVerions
      {
         get
         {
            return dxfVersions;
         }
      }

      /// <summary>
      /// Subscribing here is what keeps the Can... properties and DXFVersion refreshed. The string
      /// constructor chains to this constructor so it gets the same wiring.
      /// </summary>
      public DXFOutputSettings()
      {
         PropertyChanged += OnSettingsPropertyChanged;
      }

      /// <summary>
      /// A null or empty string leaves every field at its default. Malformed XML raises the
      /// XmlReader's XmlException to the caller.
      /// </summary>
      public DXFOutputSettings(string xml) : this()
      {
         if (string.IsNullOrEmpty(xml))
            return;
         using (StringReader stringReader = new StringReader(xml))
         using (XmlReader reader = XmlReader.Create(stringReader))
         {
            // Skips the XML declaration and any whitespace so that ReadXml starts on the root
            // element, as it expects.
            reader.MoveToContent();
            ReadXml(reader);
         }
      }

      /// <summary>
      /// Maps each source property to its dependent property. For example, setting
      /// PreserveOriginalLayerNames to true raises its change event, and this handler then raises
      /// CanSequentiallyNameLayers, which now reads false. Raising a dependent name re-enters this
      /// handler, but no case matches it, so there is no loop.
      /// </summary>
      private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         switch (e.PropertyName)
         {
            case nameof(PreserveOriginalLayerNames):
               RaisePropertyChanged(nameof(CanSequentiallyNameLayers));
               break;
            case nameof(LocationMarkIsEnabled):
               RaisePropertyChanged(nameof(CanTypeLocationMarkLayer));
               break;
            case nameof(SlabIsEnabled):
               RaisePropertyChanged(nameof(CanTypeSlabLayer));
               break;
            case nameof(NoteIsEnabled):
               RaisePropertyChanged(nameof(CanTypeNoteLayer));
               break;
            case nameof(CounterIsEnabled):
               RaisePropertyChanged(nameof(CanTypeCounterLayer));
               break;
            case nameof(HoleIsEnabled):
               RaisePropertyChanged(nameof(CanTypeHoleLayer));
               break;
            case nameof(SeamIsEnabled):
               RaisePropertyChanged(nameof(CanTypeSeamLayer));
               break;
            case nameof(UnusableAreaIsEnabled):
               RaisePropertyChanged(nameof(CanTypeUnusableAreaLayer));
               break;
            case nameof(DXFOutVersion):
               RaisePropertyChanged(nameof(DXFVersion));
               break;
         }
      }

      public Guid UniqueID
      {
         get { return uniqueID; }
         set { SetProperty(ref uniqueID, value); }
      }

      public string Name
      {
         get { return name; }
         set { SetProperty(ref name, value); }
      }

      /// <summary>
      /// The machine's top spindle speed (the MaxRPM of its machine configuration record).
      /// </summary>
      public int MaximumRPM
      {
         get { return maximumRPM; }
         set { SetProperty(ref maximumRPM, value); }
      }

      private int maximumRPM;

      public bool PreserveOriginalLayerNames
      {
         get { return preserveOriginalLayerNames; }
         set { SetProperty(ref preserveOriginalLayerNames, value); }
      }

      public bool ExplodePolylines
      {
         get { return explodePolylines; }
         set { SetProperty(ref explodePolylines, value); }
      }

      public bool MarkClosedPolylines
      {
         get { return markClosedPolylines; }
         set { SetProperty(ref markClosedPolylines, value); }
      }

      public bool AddSquareAtOrigin
      {
         get { return addSquareAtOrigin; }
         set { SetProperty(ref addSquareAtOrigin, value); }
      }

      public bool ForceArcsCCWFromTop
      {
         get { return forceArcsCCWFromTop; }
         set { SetProperty(ref forceArcsCCWFromTop, value); }
      }

      public bool SuppressGeometryOutsideSlab
      {
         get { return suppressGeometryOutsideSlab; }
         set { SetProperty(ref suppressGeometryOutsideSlab, value); }
      }

      public DXFUnitOptions ExportUnits
      {
         get { return exportUnits; }
         set { SetProperty(ref exportUnits, value); }
      }

      public bool CreateSeparateFileForCuttingGeometry
      {
         get { return createSeparateFileForCuttingGeometry; }
         set { SetProperty(ref createSeparateFileForCuttingGeometry, value); }
      }

      public FileOutput FileOutputType
      {
         get { return fileOutputType; }
         set { SetProperty(ref fileOutputType, value); }
      }

      public LayerMode OutputLayerMode
      {
         get { return outputLayerMode; }
         set { SetProperty(ref outputLayerMode, value); }
      }

      /// <summary>
      /// Computed and get-only, so it is not persisted. Bound views learn of changes only through
      /// the handler above.
      /// </summary>
      public bool CanSequentiallyNameLayers
      {
         get { return !PreserveOriginalLayerNames; }
      }

      public bool SequentiallyNameLayers
      {
         get { return sequentiallyNameLayers; }
         set { SetProperty(ref sequentiallyNameLayers, value); }
      }

      public bool ForceGeometryToZEqualsZero
      {
         get { return forceGeometryToZEqualsZero; }
         set { SetProperty(ref forceGeometryToZEqualsZero, value); }
      }

      public string AutomaticNamingDirectory
      {
         get { return automaticNamingDirectory; }
         set { SetProperty(ref automaticNamingDirectory, value); }
      }

      public string FilenameTemplate
      {
         get { return filenameTemplate; }
         set { SetProperty(ref filenameTemplate, value); }
      }

      public string LocationMarkOverrideLayer
      {
         get { return locationMarkOverrideLayer; }
         set { SetProperty(ref locationMarkOverrideLayer, value); }
      }

      public string SlabOverrideLayer
      {
         get { return slabOverrideLayer; }
         set { SetProperty(ref slabOverrideLayer, value); }
      }

      public string NoteOverrideLayer
      {
         get { return noteOverrideLayer; }
         set { SetProperty(ref noteOverrideLayer, value); }
      }

      public string CounterOverrideLayer
      {
         get { return counterOverrideLayer; }
         set { SetProperty(ref counterOverrideLayer, value); }
      }

      public string HoleOverrideLayer
      {
         get { return holeOverrideLayer; }
         set { SetProperty(ref holeOverrideLayer, value); }
      }

      public string SeamOverrideLayer
      {
         get { return seamOverrideLayer; }
         set { SetProperty(ref seamOverrideLayer, value); }
      }

      public string SquareOverrideLayer
      {
         get { return squareOverrideLayer; }
         set { SetProperty(ref squareOverrideLayer, value); }
      }

      public string UnusableAreaOverrideLayer
      {
         get { return unusableAreaOverrideLayer; }
         set { SetProperty(ref unusableAreaOverrideLayer, value); }
      }

      /// <summary>
      /// This flag and the other ...IsEnabled flags marked XmlIgnore are not persisted, so they
      /// read false after a reload.
      /// </summary>
      [XmlIgnore]
      public bool LocationMarkIsEnabled
      {
         get { return locationMarkIsEnabled; }
         set { SetProperty(ref locationMarkIsEnabled, value); }
      }

      /// <summary>
      /// Mirrors its enable flag and is re-raised whenever that flag changes.
      /// </summary>
      public bool CanTypeLocationMarkLayer
      {
         get { return LocationMarkIsEnabled; }
      }

      [XmlIgnore]
      public bool SlabIsEnabled
      {
         get { return slabIsEnabled; }
         set { SetProperty(ref slabIsEnabled, value); }
      }

      public bool CanTypeSlabLayer
      {
         get { return SlabIsEnabled; }
      }

      [XmlIgnore]
      public bool NoteIsEnabled
      {
         get { return noteIsEnabled; }
         set { SetProperty(ref noteIsEnabled, value); }
      }

      public bool CanTypeNoteLayer
      {
         get { return NoteIsEnabled; }
      }

      [XmlIgnore]
      public bool CounterIsEnabled
      {
         get { return counterIsEnabled; }
         set { SetProperty(ref counterIsEnabled, value); }
      }

      public bool CanTypeCounterLayer
      {
         get { return CounterIsEnabled; }
      }

      [XmlIgnore]
      public bool HoleIsEnabled
      {
         get { return holeIsEnabled; }
         set { SetProperty(ref holeIsEnabled, value); }
      }

      public bool CanTypeHoleLayer
      {
         get { return HoleIsEnabled; }
      }

      [XmlIgnore]
      public bool SeamIsEnabled
      {
         get { return seamIsEnabled; }
         set { SetProperty(ref seamIsEnabled, value); }
      }

      public bool CanTypeSeamLayer
      {
         get { return SeamIsEnabled; }
      }

      /// <summary>
      /// Unlike the ...IsEnabled flags above it, this one carries no XmlIgnore, so it is written
      /// and read back with the rest of the settings.
      /// </summary>
      public bool UnusableAreaIsEnabled
      {
         get { return unusableAreaIsEnabled; }
         set { SetProperty(ref unusableAreaIsEnabled, value); }
      }

      public bool CanTypeUnusableAreaLayer
      {
         get { return UnusableAreaIsEnabled; }
      }

      /// <summary>
      /// Written as its converter's invariant string. It is restored on load only if BasicVector's
      /// converter accepts strings; otherwise SetPropertyFromText leaves it unchanged.
      /// </summary>
      public BasicVector OriginShift
      {
         get { return originShift; }
         set { SetProperty(ref originShift, value); }
      }

      [XmlIgnore]
      public Measurement OriginShiftX
      {
         get { return originShiftX; }
         set { SetProperty(ref originShiftX, value); }
      }

      [XmlIgnore]
      public Measurement OriginShiftY
      {
         get { return originShiftY; }
         set { SetProperty(ref originShiftY, value); }
      }

      public bool Rotate180
      {
         get { return rotate180; }
         set { SetProperty(ref rotate180, value); }
      }

      public bool OutputSlabXML
      {
         get { return outputSlabXML; }
         set { SetProperty(ref outputSlabXML, value); }
      }

      public Measurement MinimumSegmentLength
      {
         get { return minimumSegmentLength; }
         set { SetProperty(ref minimumSegmentLength, value); }
      }

      /// <summary>
      /// Views DXFOutVersion through the shared version table. The getter returns the first entry
      /// whose value equals DXFOutVersion, or a default pair (null key, 0) if none matches. The
      /// setter checks only that the key exists and then stores the value from the incoming pair.
      /// For example, with the entry ("A", 3), setting ("A", 5) stores 5. A key not in the table is
      /// ignored.
      /// </summary>
      [XmlIgnore]
      public KeyValuePair<string, int> DXFVersion
      {
         get
         {
            return DXFVerions.FirstOrDefault(version => version.Value == DXFOutVersion);
         }
         set
         {
            if (DXFVerions.Any(version => version.Key == value.Key))
               DXFOutVersion = value.Value;
         }
      }

      public bool UseBoundingBoxForSlabOutline
      {
         get { return useBoundingBoxForSlabOutline; }
         set { SetProperty(ref useBoundingBoxForSlabOutline, value); }
      }

      public bool UseDisconnectedBoundingBoxForSlabOutline
      {
         get { return useDisconnectedBoundingBoxForSlabOutline; }
         set { SetProperty(ref useDisconnectedBoundingBoxForSlabOutline, value); }
      }

      /// <summary>
      /// The persisted form of the version choice. Changes to it re-raise DXFVersion.
      /// </summary>
      public int DXFOutVersion
      {
         get { return dxfOutVersion; }
         set { SetProperty(ref dxfOutVersion, value); }
      }

      /// <summary>
      /// Equivalent to the string constructor, including its treatment of null or empty input.
      /// </summary>
      public static DXFOutputSettings FromXML(string value)
      {
         return new DXFOutputSettings(value);
      }

      /// <summary>
      /// Produces a document with a declaration, a root element named by RootElementName, and one
      /// child element per serialized property.
      /// </summary>
      [XmlIgnore]
      public string XML
      {
         get
         {
            using (StringWriter stringWriter = new StringWriter())
            {
               using (XmlWriter writer = XmlWriter.Create(stringWriter))
               {
                  writer.WriteStartElement(RootElementName);
                  WriteXml(writer);
                  writer.WriteEndElement();
               }
               // Read only after the writer's using block has disposed the writer, which flushes
               // buffered output. Reading earlier could return truncated text.
               return stringWriter.ToString();
            }
         }
      }

      /// <summary>
      /// Returns null, which is the usual IXmlSerializable answer when no schema is provided.
      /// </summary>
      public XmlSchema GetSchema() { return null; }

      /// <summary>
      /// The reader must be on the wrapping element. An empty wrapper such as &lt;X/&gt; is
      /// consumed and leaves every property as it was.
      /// </summary>
      public void ReadXml(XmlReader reader)
      {
         bool isEmpty = reader.IsEmptyElement;
         reader.ReadStartElement();
         if (isEmpty)
            return;
         // The EOF test stops the loop on truncated input instead of spinning forever.
         while (!reader.EOF && reader.NodeType != XmlNodeType.EndElement)
         {
            // Whitespace, comments and other non-element nodes are stepped over one at a time.
            if (reader.NodeType != XmlNodeType.Element)
            {
               reader.Read();
               continue;
            }
            // Names are matched case-sensitively. An unknown element is still read past and then
            // dropped, and a duplicate element lets its last value win.
            PropertyInfo property = GetSerializedProperties().FirstOrDefault(p => p.Name == reader.LocalName);
            // Advances past the whole element. A child that contains nested elements makes this
            // call throw an XmlException.
            string text = reader.ReadElementContentAsString();
            if (property != null)
               SetPropertyFromText(property, text);
         }
         // Consumes the wrapper's end tag so that an outer reader, such as XmlSerializer, resumes
         // after this element.
         if (reader.NodeType == XmlNodeType.EndElement)
            reader.ReadEndElement();
      }

      /// <summary>
      /// Writes only the child elements; the caller supplies the wrapping element. Null values,
      /// such as unset strings, are skipped, so they stay at their defaults when read back. Element
      /// order follows reflection order, which ReadXml does not depend on.
      /// </summary>
      public void WriteXml(XmlWriter writer)
      {
         foreach (PropertyInfo property in GetSerializedProperties())
         {
            object value = property.GetValue(this);
            if (value == null)
               continue;
            TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
            writer.WriteElementString(property.Name, converter.ConvertToInvariantString(value));
         }
      }

      /// <summary>
      /// Uses GetType(), so the properties of a derived class are included. The filter drops
      /// get-only properties such as the Can... flags and DXFVerions, indexers, and anything marked
      /// XmlIgnore.
      /// </summary>
      private IEnumerable<PropertyInfo> GetSerializedProperties()
      {
         return GetType()
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(XmlIgnoreAttribute), true));
      }

      /// <summary>
      /// Skips types whose converter cannot parse strings. Conversion or setter failures are
      /// swallowed, leaving the previous value in place.
      /// </summary>
      private void SetPropertyFromText(PropertyInfo property, string text)
      {
         TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
         if (!converter.CanConvertFrom(typeof(string)))
            return;
         try
         {
            // The assignment goes through SetProperty, so loading raises PropertyChanged and the
            // dependent properties are refreshed by the handler.
            property.SetValue(this, converter.ConvertFromInvariantString(text));
         }
         catch (Exception)
         {
         }
      }
   }
}
