/*
 * Maps one row of dbo.SlabtributeDefinitions, which describes one slabtribute column: its name,
 * SQL type, flags, numeric units and kind, hierarchy fields and optional computed expression, plus
 * unmapped vendor version and plug-in fields. GetDataType is the hub, choosing the .NET type for a
 * column from a fixed list of boolean names, then NumericType, then NumericUnits and the column's
 * name. NumericUnit, BuildDatabaseValue and BuildTypedValue each ask it first, the latter two
 * converting values toward the database and back. GetSQLDef builds the column's SQL definition
 * from Name, Type, NumericUnits and Computed, and ToJson serializes defaults with each
 * definition's plug-in fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml;
using System.IO;
using GarteLio.Slabtributes;
using System.Xml.Serialization;
using System.ServiceModel.Syndication;
using System.ComponentModel;
using GarviZo;
using static GarviZo.Measurement;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [DebuggerDisplay("{Name} I:{Internal} R:{ReadOnly} C:{Custom} T:{Type} N:{NumericUnits},{NumericType} H:{Hierarchy} CC:{Computed}")]
    [Linq.Table(Name = "dbo.SlabtributeDefinitions")]
    public class SlabtributeDefinition
    {
        /// <summary>
        /// Static and writable, so one value is shared by every instance; IsSlabClass and
        /// IsStockClass both compare DefinitionID against it.
        /// </summary>
        public static Guid SlabClass = Guid.Empty;
        /// <summary>
        /// SQL Server type text for an integer identity column whose values start at 10 and step by
        /// 1.
        /// </summary>
        public const string IdentityType = "int identity(10,1)";
        private static XmlSerializer _serializer = new XmlSerializer(typeof(List<TargetGeometry>));

        #region Columns
        /// <summary>
        /// SlabtributeChoice joins its SlabtributeDefinitionUID to this key.
        /// </summary>
        [Key()]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid DefinitionID { get; set; }

        [StringLength(64)]
        [Linq.Column]
        public string Name { get; set; }

        /// <summary>
        /// The SQL type name GetSQLDef writes; it turns a plain varchar into varchar(255) only when
        /// NumericUnits is empty.
        /// </summary>
        [StringLength(20), Required]
        [Linq.Column]
        public string Type { get; set; }

        [Linq.Column]

        public bool Internal { get; set; }

        [NotMapped]
        public bool IsSlabClass => DefinitionID == SlabClass;

        /// <summary>
        /// Gives the same result as IsSlabClass.
        /// </summary>
        public bool IsStockClass => DefinitionID == SlabClass;
        [Linq.Column]
        public bool ReadOnly { get; set; }

        [Linq.Column]

        public bool Custom { get; set; }

        /// <summary>
        /// The definitions the program keeps for itself (internal) and those whose values are fixed
        /// (read-only), under the names the database context asks for.
        /// </summary>
        [NotMapped]
        public bool IsSystem => Internal;

        [NotMapped]
        public bool IsConstant => ReadOnly;

        [NotMapped]
        public string DisplayName => Name;

        [Linq.Column]

        public short Ordinal { get; set; }

        /// <summary>
        /// Checked in several places: GetSQLDef stores "temperature" (any letter case) as decimal,
        /// BuildTypedValue reads the incoming value as a Measurement whenever this is non-null, and
        /// the values "string" and "varchar" stop GetDataType from guessing a type from the column
        /// name.
        /// </summary>
        [StringLength(16)]
        [Linq.Column]
        public string NumericUnits { get; set; }

        /// <summary>
        /// Matched case-sensitively by GetDataType against int32, hand_quote_reference, decimal,
        /// datetime, bool and Measurement; BuildMeasurement appends it after the number as the unit
        /// text.
        /// </summary>
        [StringLength(16)]
        [Linq.Column]
        public string NumericType { get; set; }

        [Linq.Column]

        public bool Barcode { get; set; }

        /// <summary>
        /// Field names joined by '|'; HierarchyFields splits them.
        /// </summary>
        [Linq.Column]

        public string Hierarchy { get; set; }

        // BEHAVIORS.
        [NotMapped()]
        public List<string> HierarchyFields
        {
            get
            {
                // "A|B" gives ["A", "B"]; a null Hierarchy gives an empty list, but an empty
                // string gives a list holding one empty string, because Split returns one element.
                return Hierarchy?.Split('|').ToList() ?? new List<string>();
            }
        }
        /// <summary>
        /// Implements a sort of strong typing of measurements, which may be of type decibel, making use of unit conversions.
        /// </summary>
        [NotMapped()]
        public GarviZo.Measurement.MeasurementType MeasurementType
        {
            get
            {
                // The getter always returns Generic and the setter ignores its value, so the
                // tuples built in BuildTypedValue always carry Generic.
                return MeasurementType.Generic;
            }
            set { }
        }

        [NotMapped()]
        public GarviZo.UnitSelection NumericUnit
        {
            get
            {
                // Rebuilt on every read; only the Measurement entry depends on NumericType, and
                // every other data type maps to constant.
                Dictionary<Type, UnitSelection> mapping = new Dictionary<Type, UnitSelection>
                {
                    { typeof(bool),UnitSelection.constant },
                    { typeof(bool?), UnitSelection.constant },
                    { typeof(decimal),UnitSelection.constant },
                    { typeof(decimal?),UnitSelection.constant },
                    { typeof(DateTime),UnitSelection.constant },
                    { typeof(DateTime?),UnitSelection.constant },
                    { typeof(string),UnitSelection.constant },
                    { typeof(Measurement), NumericType != null ? Measurement.GetUnitSelection(NumericType) : UnitSelection.constant }
                };
                // GetDataType is called with no column, so it judges by Name; each type it can
                // return (bool?, decimal?, DateTime?, Measurement, string) is a key here, so a
                // match is always found.
                return mapping.FirstOrDefault(t => t.Key == GetDataType()).Value;
            }
            set { }
        }

        [Linq.Column]

        public string Computed { get; set; }

        /// <summary>
        /// Public backing field of FieldType, which is serialized as an XML attribute named Type.
        /// </summary>
        public Slabtribute.FieldTypes fieldType;

        #endregion

        [XmlAttribute("Type")]
        [NotMapped]
        public Slabtribute.FieldTypes FieldType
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

        private void SetFieldType()
        {
            // FieldTypes or Computed..
            Dictionary<Slabtribute.FieldTypes, string> mapping = new Dictionary<Slabtribute.FieldTypes, string>
            {
                    { Slabtribute.FieldTypes.Check, Slabtribute.FieldTypes.Check.ToString() },
                    { Slabtribute.FieldTypes.Hierarchical, Slabtribute.FieldTypes.Hierarchical.ToString() },
                    { Slabtribute.FieldTypes.Date, Slabtribute.FieldTypes.Date.ToString() },
                    { Slabtribute.FieldTypes.Integer,Slabtribute.FieldTypes.Integer.ToString() },
                    { Slabtribute.FieldTypes.Decimal, Slabtribute.FieldTypes.Decimal.ToString() },
                    { Slabtribute.FieldTypes.Measurement, Slabtribute.FieldTypes.Measurement.ToString() },
            };
        }

        // Specified because if we try to map with a collection, we get these error messages:
        // The navigation property 'SlabtributeChoices' was not found on the dependent type 'SLAB_Slabtribute_Type'
        // The relationship between 'SLAB_Slabtribute_Type' and 'SlabtributeChoices' has not been configured.
        public virtual ICollection<SlabtributeChoice> SlabtributeChoices { get; set; }

        // Specfiied for the same reason as the above, otherwise it generates an ExtendedPropertiesInView table
        // that suffers similar issues and shouldn't be in the database schema.
        public virtual ICollection<SlabtributeViewVisibility> SlabtributeViewVisibilities { get; set; }
        public bool CanUpdate
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A non-null Computed wins, even an empty one: Name "Total" with Computed "A+B" gives
        /// "Total as A+B".
        /// </summary>
        public string GetSQLDef()
        {
            // Check for computer columns and return the definition, if exists.
            if (Computed != null)
                return $"{Name} as {Computed}";

            // Overwrite the type to indicate the type.
            var type = Type;
            // When NumericUnits is set, only "temperature" changes the type, and a varchar Type
            // keeps no length; for example NumericUnits "Temperature" with Type "float" gives
            // "Name decimal".
            if (!string.IsNullOrEmpty(NumericUnits))
            {
                switch (NumericUnits.ToLower())
                {
                    case "temperature":
                        type = "decimal";
                        break;
                }
            }
            else if (type == "varchar")
                type = "varchar(255)";
            return $"{Name} {type}";
        }

        /// <summary>
        /// Spaces are removed first, and Name is used when column is null, so "Saw Cutting" becomes
        /// "SawCutting" and is bool? whatever NumericType says.
        /// </summary>
        public Type GetDataType(string column = null)
        {
            var tempColumn = (column ?? Name).Replace(" ", "");
            switch (tempColumn)
            {
                case "SawCutting":
                case "PreCutting":
                case "Construction":
                case "HandQuote":
                case "UserCanSetPriority":
                case "VisibleInformationBlock":
                case "AcceptanceArchiving":
                case "UpdateThicknessAfterSlabScan":
                case "AutomaticInstructions":
                case "DigitizeCanCommitToDB":
                case "WasLotHoled":
                case "BINSOLUTION":
                case "B2BPUSHOFFPUSHONM":
                    return typeof(bool?);
            }
            // A null NumericType, or one differing only in letter case such as "Decimal", falls to
            // the default branch; int32 and hand_quote_reference give decimal?, not an integer
            // type.
            switch (NumericType)
            {
                case "int32":
                case "hand_quote_reference":
                case "decimal":
                    return typeof(decimal?);
                case "datetime":
                    return typeof(DateTime?);
                case "bool":
                    return typeof(bool?);
                case "Measurement":
                    return typeof(Measurement);
                default:
                    switch (NumericUnits)
                    {
                        case "string":
                        case "varchar":
                            break;

                        default:
                            // The IsEnum check guards Enum.GetNames, which throws for a non-enum
                            // type; a column named like a TargetGeometry member, or SlabLines, is
                            // decimal?.
                            if ((typeof(TargetGeometry).IsEnum && Enum.GetNames(typeof(TargetGeometry)).Contains(tempColumn)) || tempColumn == "SlabLines")
                                return typeof(decimal?);

                            // Matches "date" anywhere in the lower-cased name, so "ShipDate" and
                            // also "Candidate" become DateTime?.
                            if (!string.IsNullOrWhiteSpace(tempColumn) && tempColumn.ToLower().Contains("date"))
                                return typeof(DateTime?);

                            return typeof(string);
                    }
                    break;
            }
            return typeof(string);
        }

        /// <summary>
        /// Converts a typed value into what is stored for the column (Name when column is null):
        /// string columns pass the data through, Measurement columns become the parsed
        /// measurement's display string, and any other type comes back unchanged.
        /// </summary>
        public object BuildDatabaseValue(object typedData, string column)
        {
            var data = typedData;

            // Do not allow nulls to get into the SQL Upsert.
            var dataType = GetDataType(column);

            // A non-string value for a Measurement column is cast to Measurement and turned into
            // text first; for null data the ?. chain yields null and ?? false skips this step.
            if ((!data?.GetType().Equals(typeof(string)) ?? false) && dataType.Equals(typeof(Measurement)))
                data = ((Measurement)data).ToString();

            if (typeof(string).Equals(dataType))
                return data;


            // Null or blank text becomes "0", "Infinity" becomes "1e21 " and "NaN" becomes "0"
            // before Measurement.Parse; the checks are exact, so "infinity" or "-Infinity" are
            // passed on unchanged.
            if (dataType.Equals(typeof(Measurement)))
            {
                var value = ((string)data);
                if (string.IsNullOrWhiteSpace(value))
                        value = "0";
                if (value.Equals("Infinity"))
                    value = "1e21 ";
                if (value.Equals("NaN"))
                    value = "0";

                var measurement = Measurement.Parse(value);
                return measurement.DisplayString;
            }

            return data;
        }

        /// <summary>
        /// Converts stored data back into a typed value for the column (Name when column is null),
        /// working from the measurement text, the storedType lookup and GetDataType.
        /// </summary>
        public object BuildTypedValue(object sourceData, string column = null)
        {
            var parsedMeasurement = (Measurement)null;
            var data = sourceData;
            var dataType = GetDataType(column);


            if (NumericUnits != null)
            {
                // With NumericUnits set, data is read as a Measurement, and only a decibel
                // measurement is passed through ConvertTo, with its own units as the target.
                var unitSelection = ((Measurement)data).Units;
                if(unitSelection == UnitSelection.Decibal)
                parsedMeasurement = ((Measurement)data).ConvertTo(unitSelection);
            }
            var measurement = (string)(parsedMeasurement ?? data);


            Dictionary<Type, UnitSelection> units = new Dictionary<Type, UnitSelection>
            {
                { typeof(Measurement),Measurement.GetUnitSelection(NumericType) }
            };
            // The dictionary holds one entry keyed by Measurement, so the lookup yields
            // typeof(Measurement) whenever both GetUnitSelection calls return the same value.
            var storedType = units.FirstOrDefault(t => t.Value == Measurement.GetUnitSelection(NumericType)).Key;

            if(storedType.Equals(typeof(Measurement)) || dataType.Equals(typeof(Measurement)))
            {
                var createMeasurement = new Tuple<string, MeasurementType>(measurement, MeasurementType);
                // The one-element array and its filter on MeasurementType always select that
                // tuple, so this parses the measurement text.
                return Measurement.Parse(new[] { createMeasurement }.FirstOrDefault(n => n.Item2 == MeasurementType).Item1);
            }

            if (typeof(string).Equals(storedType))
                return !string.IsNullOrEmpty((string)data) ? (string)data : null;
            // "Infinity" and "NaN" are replaced as in BuildDatabaseValue before parsing, and the
            // parsed Value is returned.
            if (typeof(decimal?).Equals(storedType))
            {
                if (measurement.Equals("Infinity"))
                    measurement = "1e21 ";
                if (measurement.Equals("NaN"))
                    measurement = "0"; // Computes to null and 0, we want 0.

                if (typeof(Decimal).Equals(data))
                    return data;

                return Measurement.Parse(measurement).Value;
            }
            // Text that DateTime.TryParse rejects, including null, yields DateTime.MinValue rather
            // than null.
            if (typeof(DateTime?).Equals(storedType))
            {
                if (DateTime.TryParse((string)data, out var dateTruth))
                    return dateTruth;
                return DateTime.MinValue;
            }

            // bool.TryParse accepts "true" or "false" in any letter case but not "1" or "0";
            // anything it rejects gives false.
            if (typeof(bool?).Equals(storedType))
            {
                if (bool.TryParse((string)data, out var boolTruth))
                    return boolTruth;
                return false;
            }
            if (typeof(Measurement).Equals(storedType))
            {
                var rebuildMeasurement = new Tuple<string, MeasurementType>(measurement, MeasurementType);
                var createUnit = Measurement.Parse(measurement);
                return Measurement.Parse(new[] { rebuildMeasurement }.FirstOrDefault(n => n.Item2 == createUnit.Type).Item1);
            }
            else if (string.IsNullOrEmpty(data.ToString()))
            {
                // Data whose text is empty becomes null; any other data is returned as given.
                return null;
            }
            return data;
        }

        /// <summary>
        /// The text is the number, a space and NumericType, so 2.5 gives "2.5 " followed by the
        /// unit; the number is formatted with the current culture.
        /// </summary>
        public Measurement BuildMeasurement(double value) => new Measurement(value + " " + NumericType);

        /// <summary>
        /// A new one-item list is built on every read, so DefinesColumn is an exact, case-sensitive
        /// comparison with Name.
        /// </summary>
        public List<string> ColumnsDefined
        {
            get
            {
                return new List<string> { Name };
            }
        }

        public bool DefinesColumn(string column) => ColumnsDefined.Contains(column);

        /// <summary>
        /// StringWriter reports UTF-16 by default; overriding Encoding makes an XmlWriter writing
        /// to it declare utf-8 in the XML declaration.
        /// </summary>
        public sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding { get { return Encoding.UTF8; } }
        }

        #region Vendor product versions
        // A vendor product's definition versions and their stored values, which VendorProduct
        // reads through GallevanDBDataContext.VendorSlabtributes. The defs table holds none of
        // them, so they are not mapped.

        [NotMapped]
        public string DefinitionVersionStorageGUID { get; set; }

        /// <summary>
        /// The definition this one is a variant of; null for a root definition.
        /// </summary>
        [NotMapped]
        public string BaseType { get; set; }

        [NotMapped]
        public SlabtributeDefinition Root { get; set; }

        [NotMapped]
        public DateTime VersionDate { get; set; }

        /// <summary>
        /// Both collections start empty, so callers can add to them without a null check.
        /// </summary>
        [NotMapped]
        public ICollection<VendorProductSlabtribute> Versions { get; set; } = new List<VendorProductSlabtribute>();

        [NotMapped]
        public ICollection<VendorProductSlabtribute> Slabtributes { get; set; } = new List<VendorProductSlabtribute>();

        /// <summary>
        /// The default values of this definition.
        /// </summary>
        [NotMapped]
        public VendorProductSlabtribute Repository { get; set; }

        [NotMapped]
        public ICollection<SlabtributePropertyDefinition> SlabtributeProperyDefinitions { get; set; } = new List<SlabtributePropertyDefinition>();
        #endregion

        // The plug-in that defines the slabtribute, as Slabtributes.json records it; not columns.
        [NotMapped]
        public string Author { get; set; }

        [NotMapped]
        public string Mode { get; set; }

        [NotMapped]
        public string MinVersion { get; set; }

        [NotMapped]
        public string SDK { get; set; }

        [NotMapped]
        public string TypeName { get; set; }

        [NotMapped]
        public string AssemblyName { get; set; }

        [NotMapped]
        public string View { get; set; }

        [NotMapped]
        public string Definition { get; set; }

        [NotMapped]
        public object DefinitionJoin { get; set; }

        /// <summary>
        /// The default values and the definitions (name and plug-in fields) as Slabtributes.json
        /// text.
        /// </summary>
        public static string ToJson(Dictionary<string, object> defaults, List<SlabtributeDefinition> definitions)
        {
            // Each definition contributes only Name, Author, Mode, MinVersion, SDK and TypeName;
            // AssemblyName, View and the column fields are left out. The top-level keys come from
            // the anonymous type's property names, Defaults and Definitions.
            return Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                Defaults = defaults,
                Definitions = definitions.Select(d => new { d.Name, d.Author, d.Mode, d.MinVersion, d.SDK, d.TypeName })
            });
        }
    }
}
