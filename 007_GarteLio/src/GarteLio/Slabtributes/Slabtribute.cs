using System;
using System.Xml.Serialization;
using System.Xml;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Slabtribute is the base class for slabtribute data. 
    /// 
    /// Subclasses express slabtribute informational content.
    /// </summary>
    [Serializable]
    public class Slabtribute
    {
        /// <summary>
        /// These fields are protected, so subclasses can set them directly without going through
        /// the property setters.
        /// </summary>
        protected FieldTypes fieldType;
        protected string name;
        protected bool oimInternal;
        protected bool readOnlyFlag;
        protected bool customFlag;
        protected bool computedFlag;

        /// <summary>
        /// Enumerates the types of fields that a GridView Column can have.
        /// </summary>
        public enum FieldTypes
        {
            /// <summary>
            /// This is default constructed
            /// </summary>
            Unknown = 0,
            /// <summary>
            /// Known free text field
            /// </summary>
            TextBlob = 1,
            /// <summary>
            /// Open choice list
            /// </summary>
            Text32 = 2,
            /// <summary>
            /// Defined option list
            /// </summary>
            Choice = 4,
            /// <summary>
            /// Number with bounds
            /// </summary>
            Numeric = 8,
            /// <summary>
            /// A date, with offset components.
            /// </summary>
            Date = 16,
            /// <summary>
            /// A label containing some other slabtribute content, which is not something that can be edited.
            /// </summary>
            Label = 32,
            /// <summary>
            /// A linked slabtribute, which is composed of a group of other slabtributes (which themselves should still be loadable directly)
            /// </summary>
            L = 64,
            /// <summary>
            /// Simple on/off behavior.
            /// </summary>
            Boolean = 128,
            /// <summary>
            /// A type that cascades down a hierarchy.
            /// </summary>
            Hierarchy = 256,
            /// <summary>
            /// Currency data - the data is a decimal with fixed decimal places, based upon the choice list settings.
            /// </summary>
            Currency = 512,
            // The types as SlabtributeDef and the database definitions name them.
            Enum = 1024,
            Domain = 2048,
            Text = 4096,
            Check = 8192,
            Hierarchical = 16384,
            Integer = 32768,
            Decimal = 65536,
            Measurement = 131072,
            /// <summary>
            /// A value kept with the slab but not shown or looked up by name.
            /// </summary>
            Hidden = 262144,
            /// <summary>
            /// A number that is a share, in percent, of the slab's area.
            /// </summary>
            Percentage = 524288,
            /// <summary>
            /// Special constant for all types
            /// </summary>
            All = int.MaxValue,
        }

        /// <summary>
        /// The type of slabtribute.
        /// </summary>
        [XmlAttribute("Type")]
        public FieldTypes FieldType
        {
            get
            {
                return fieldType;
            }
            set
            {
                fieldType = value;
            }
        }

        /// <summary>
        /// The name of this slabtribute.
        /// </summary>
        [XmlAttribute("ID")]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }


        /// <summary>
        /// Whether this slabtribute is usable by the Oim.
        /// </summary>
        [XmlAttribute("Internal")]
        public bool OimInternal
        {
            get
            {
                return oimInternal;
            }
            set
            {
                oimInternal = value;
            }
        }


        /// <summary>
        /// Whether this slabtribute is readonly or not.
        /// </summary>
        [XmlAttribute("ReadOnly")]
        public bool ReadOnly
        {
            get
            {
                return readOnlyFlag;
            }
            set
            {
                readOnlyFlag = value;
            }
        }


        /// <summary>
        /// Whether this is a custom slabtribute or not
        /// </summary>
        [XmlAttribute("Custom")]
        public bool Custom
        {
            get
            {
                return customFlag;
            }
            set
            {
                customFlag = value;
            }
        }

        /// <summary>
        /// Whether or not this is a computed slabtribute
        /// </summary>
        [XmlAttribute("Computed")]
        public bool Computed
        {
            get
            {
                return computedFlag;
            }
            set
            {
                computedFlag = value;
            }

        }
        /// <summary>
        /// Name, OimInternal and FieldType, as FieldName, OimUse and Type.
        /// </summary>
        [XmlIgnore]
        public string FieldName { get => Name; set => Name = value; }

        [XmlIgnore]
        public bool OimUse { get => OimInternal; set => OimInternal = value; }

        [XmlIgnore]
        public FieldTypes Type { get => FieldType; set => FieldType = value; }

        [XmlIgnore]
        public bool IsReadonly => ReadOnly;

        /// <summary>
        /// The slab model's names for the field types.
        /// </summary>
        public static class Types
        {
            public const FieldTypes Hidden = FieldTypes.Hidden;
            public const FieldTypes Bool = FieldTypes.Boolean;
            public const FieldTypes Text = FieldTypes.Text;
            public const FieldTypes Decimal = FieldTypes.Decimal;
            public const FieldTypes Numeric = FieldTypes.Numeric;
            public const FieldTypes Percentage = FieldTypes.Percentage;
        }

        /// <summary>
        /// Constructor, default
        /// </summary>
        public Slabtribute()
        {
        }


        /// <summary>
        /// Constructor with init list.
        /// </summary>
        public Slabtribute(string fieldName, bool oimUse, bool readOnly, bool custom)
        {
            name = fieldName;
            oimInternal = oimUse;
            readOnlyFlag = readOnly;
            customFlag = custom;
        }

        public override string ToString()
        {
            return null;
        }

        /// <summary>
        /// The current name of a slabtribute given by a stored (possibly older) name.
        /// </summary>
        public static string NameFilter(string name)
        {
            return SlabtributeDefinitionSet.UpgradeSlabtributeName(name);
        }
    }
}
