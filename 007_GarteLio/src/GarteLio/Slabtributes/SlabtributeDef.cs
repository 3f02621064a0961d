using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteLio.Slabtributes {
    /// <summary>
    /// A generic data container for a tribute field. We want to keep a load of metadata about every tribute (and account for backwards compatiblity), so we store a basic field definition, and if the field is the same tribute the choices is also added; only the actual data has to be read as we come across the tribute a second time.
    /// </summary>
    [Serializable]
    public class SlabtributeDef : Slabtribute
    {
        /// <summary>
        /// A unique persistent identifier for this field definition.
        /// </summary>
        public Guid UniqueID { get; set; }
        /// <summary>
        /// The list of possible choices for an ENUM field.
        /// </summary>
        public List<SlabtributeChoice> Choices { get; set; }
        /// <summary>
        /// If only one value is required to be shown, use this for the field.
        /// </summary>
        public string LabelValue { get; set; }
        /// <summary>
        /// Maximum for <see cref="FieldTypes.Numeric"/> and <see cref="FieldTypes.Currency"/> fields.
        /// </summary>
        public double NumericMax { get; set; }
        /// <summary>
        /// Minimum for <see cref="FieldTypes.Numeric"/> and <see cref="FieldTypes.Currency"/> fields.
        /// </summary>
        public double NumericMin { get; set; }
        /// <summary>
        /// Measurement type for <see cref="FieldTypes.Numeric"/> and <see cref="FieldTypes.Currency"/> fields.
        /// Unused for <see cref="FieldTypes.Currency"/> fields.
        /// </summary>
        public GarviZo.Measurement.MeasurementType NumericType { get; set; }
        /// <summary>
        /// Units for <see cref="FieldTypes.Numeric"/> and <see cref="FieldTypes.Currency"/> fields.
        /// If <see cref="FieldTypes.Currency"/>, this is not editable by user, and ignored otherwise.
        /// </summary>
        public GarviZo.UnitSelection NumericUnit { get; set; }
        /// <summary>
        /// Fixed date value for <see cref="FieldTypes.Date"/> fields to restrict values to ones inside this range.
        /// Exclusive.
        /// </summary>
        public DateTime DateMax { get; set; }
        /// <summary>
        /// Fixed date value for <see cref="FieldTypes.Date"/> fields to restrict values to ones inside this range.
        /// Exclusive.
        /// </summary>
        public DateTime DateMin { get; set; }
        /// <summary>
        /// Label display on slap inventory pages to calculate the value to display, dependent on the slab that the value applies to.
        /// </summary>
        public string ComputedDef { get; set; }
        /// <summary>
        /// Held string that is separate from what the field is typically evaluated with. Used when a field might need to be compared in a more user-readable format, like <see cref="FieldTypes.Currency"/> or <see cref="FieldTypes.Numeric"/> fields that should be sorted with units and dimensionality in mind.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The scan choices form's name for Name.
        /// </summary>
        public string Title => Name;
        /// <summary>
        /// The getter always returns true and the setter discards its value, so callers cannot turn
        /// hierarchy handling back on through this property.
        /// </summary>
        public bool IgnoreHierarchy {
            get => true;
            set { }
        }

        /// <summary>
        /// Returns the stored limits as is; unlimited fields use double.MinValue and
        /// double.MaxValue.
        /// </summary>
        public void GetNumericLimits(out double min, out double max) {min = NumericMin; max = NumericMax;
        }

        public void GetDateLimits(out DateTime min, out DateTime max) {min = DateMin; max = DateMax;
        }

        private bool barcode;
        /// <summary>
        /// Additional levels of indent when selecting values. Each field specifies a class and a special property, and is accumulated into strings for use when applying values to inventory. 
        /// </summary>
        public List<SlabtributeDef> HierarchyFields { get; private set; }

        /// <summary>
        /// Unless the parent definition has blocked it, add a child definition to this field definition to create another 'hierarchy level' within the tributes.
        /// </summary>
        /// <param name="def">The definition to add.</param>
        /// <returns></returns>
        public bool AddHierarchyLevel(SlabtributeDef def) {
            // A child without a SpecialProperty is refused and left unchanged; otherwise its
            // Parent is overwritten to point here, even if it already belonged to another
            // definition.
            if (def.SpecialProperty == null) { return false; }else {
                if (HierarchyFields == null) {
                    HierarchyFields = new List<SlabtributeDef>();
                }
                def.Parent = this;
                HierarchyFields.Add(def);return true;
            }
        }

        /// <summary>
        /// Unless the parent definition has blocked it, insert a child definition to this field definition to create a 'hierarchy level' within the tributes.
        /// </summary>
        /// <param name="newDef">The definition to add.</param>
        /// <param name="index">The position where the child is added.</param>
        /// <returns></returns>
        public bool InsertHierarchyLevel(SlabtributeDef newDef, int index) {
            // Same rule as AddHierarchyLevel; List.Insert throws if index is negative or greater
            // than the current count.
            if (newDef.SpecialProperty == null) { return false; }else {
                if (HierarchyFields == null) {
                    HierarchyFields = new List<SlabtributeDef>();
                }
                newDef.Parent = this;
                HierarchyFields.Insert(index, newDef);return true;
            }
        }

        public void RemoveHierarchyField(SlabtributeDef removeDef) {
            if (HierarchyFields != null) {
                HierarchyFields.Remove(removeDef);
            }
        }

        /// <summary>
        /// Prevents duplicated choices when creating <see cref="FieldTypes.Enum"/> type definitions. Hierarchical definitions of this type may not have duplicate choices due to the nature of <see cref="Guid"/> references in the database, so it must be enforced.
        /// </summary>
        public bool PreventDuplicateChoices {
            get;
            set;
        }

        /// <summary>
        /// Get a monolithic flat list of all choices in this <see cref="SlabtributeDef"/>, combining all of the <see cref="HierarchyFields"/> and <see cref="Choices"/> into a single list. Repitition may occur.
        /// </summary>
        /// <returns></returns>
        public List<SlabtributeChoice> GetAllChoices() {
            // Children's choices are added before this definition's own, depth first in
            // HierarchyFields order. Nothing is deduplicated.
            var child = new List<SlabtributeChoice>();
            HierarchyFields?.ForEach((ch) => {
                child.AddRange(ch.GetAllChoices());
            });
            if(Choices != null) child.AddRange(Choices);
            return child;
        }

        /// <summary>
        /// Get all choices in this <see cref="SlabtributeDef"/> that have a parent with a given Guid ID. Used for hierarchically matching defined choice options dynamically. 
        /// </summary>
        /// <param name="parentChoiceID"></param>
        /// <returns></returns>
        public List<SlabtributeChoice> GetChoicesWithParentID(Guid parentChoiceID) {
            var child = GetAllChoices();
            // Choices with no ParentChoice compare null against the Guid and are never matched.
            return child.Where(chc => chc.ParentChoice?.UniqueID == parentChoiceID).ToList();
        }

        public SlabtributeDef Parent { get; set; }

        /// <summary>
        /// Whether the definition's editor is read-only.
        /// </summary>
        public bool SetReadOnly => ReadOnly;

        /// <summary>
        /// The name a remnant setting is kept under.
        /// </summary>
        public string KeyName { get => Name; set => Name = value; }

        /// <summary>
        /// A remnant setting's flags: applied (IsActive), switched off (IsDisabled), and its value
        /// changed since it was read (ValueChanged).
        /// </summary>
        public bool IsActive { get; set; }

        public bool IsDisabled { get; set; }

        public bool ValueChanged { get; set; }

        /// <summary>
        /// Stores the definition as the remnant setting of its key name.
        /// </summary>
        public void Save()
        {
            SlabtributeDefinitionSet.SaveRemnantSetting(this);
            ValueChanged = false;
        }

        /// <summary>
        /// Whether the definition waits for the ID held in SuspendIDPropertyName before it is shown.
        /// </summary>
        public bool SuspendUntilIDKnown { get; set; }

        public string SuspendIDPropertyName { get; set; }

        /// <summary>
        /// The address of a link definition, with {0} standing for its parameters; null for a file link.
        /// </summary>
        public string UrlTemplate { get; set; }

        /// <summary>
        /// The editor the definition is shown in: dates, numbers and links to an address have their own.
        /// </summary>
        public SlabtributeControlType ControlType
        {
            get
            {
                if (FieldType == FieldTypes.Date)
                    return SlabtributeControlType.DATE;
                if (FieldType == FieldTypes.Numeric || FieldType == FieldTypes.Decimal || FieldType == FieldTypes.Measurement)
                    return SlabtributeControlType.LIST;
                if (UrlTemplate != null)
                    return SlabtributeControlType.OUTLINK;
                return SlabtributeControlType.STRING;
            }
        }

        /// <summary>
        /// The heading the administration screens show for this definition.
        /// </summary>
        public string Heading { get; set; }

        /// <summary>
        /// Whether the definition is hidden from the slab screens; null when not set.
        /// </summary>
        public bool? Hidden { get; set; }

        /// <summary>
        /// Whether users may rename (CanRename) or hide (CanHide) the definition; null when not
        /// set. The creation form passes a false one on to the definition's children.
        /// </summary>
        public bool? CanRename { get; set; }

        public bool? CanHide { get; set; }

        /// <summary>
        /// The unit's text where NumericUnit is Unsupported, and the measurement's where
        /// NumericType is Unknown; a stored definition's NumericUnits and NumericType.
        /// </summary>
        public string NumericUnitString { get; set; }

        public string MetricsUnitString { get; set; }

        /// <summary>
        /// A stored definition's Type as its row holds it.
        /// </summary>
        public string TypeString { get; set; }

        /// <summary>
        /// Whether the definition's unit is its own rather than its parent category's.
        /// </summary>
        public bool IndependentUnit { get; set; }

        /// <summary>
        /// Position of the definition in the definition list.
        /// </summary>
        public int Ordinal { get; set; }

        /// <summary>
        /// Whether values are limited to the range of the choices; null when not set.
        /// </summary>
        public bool? LimitRange { get; set; }

        /// <summary>
        /// Whether the definition opens into its designs; null when not set.
        /// </summary>
        public bool? Expandable { get; set; }

        /// <summary>
        /// The stored properties of a varying list definition.
        /// </summary>
        public string ListProperties { get; set; }

        /// <summary>
        /// The designs (top-level choices with their children) of a list definition.
        /// </summary>
        public SlabtributeChoices Designs { get; set; }

        /// <summary>
        /// The property of the slab this hierarchy level stands for: its field name.
        /// </summary>
        public string SpecialProperty => FieldName;

        /// <summary>
        /// The choice this definition's choices hang under; hierarchy children share it.
        /// </summary>
        public SlabtributeChoice ParentChoice { get; set; }

        /// <summary>
        /// The value this definition starts its slabtributes with.
        /// </summary>
        public SlabtributeData Data { get; set; }
        public SlabtributeDef GetOwner() {
            SlabtributeDef parent = this;
            // Walks Parent links to the root; a cycle in the links would loop forever.
            while (parent.Parent != null) {
                parent = parent.Parent;
            }

            return parent;
        }

        public bool AddChoice(SlabtributeChoice choice) {
            // Uniqueness is checked on Value only, and Choices must already be set or this throws.
            // PreventDuplicateChoices is not consulted here.
            var existingSame = Choices.Where(chc => chc.Value == choice.Value).ToList();
            if (!existingSame.Any()) {
                Choices.Add(choice); return true;
            }else {
                return false;
            }
        }

        public void RemoveChoice(SlabtributeChoice choice) {
            Choices.Remove(choice);
        }

        /// <summary>
        /// Default definition, fail-to-catch-property-check
        /// </summary>
        public static readonly SlabtributeDef UnknownDefinition = new SlabtributeDef();
        /// <summary>
        /// Default constructor
        /// </summary>
        public SlabtributeDef() {
            
        }

        /// <summary>
        /// Field definition constructor.
        /// </summary>
        /// <param name="fieldName">Name of the field</param>
        /// <param name="oimUse">Use this field in OIM?</param>
        /// <param name="readOnly">Should the field be readonly in OIM?</param>
        /// <param name="custom">Is this a first-class field or something the user made?</param>
        public SlabtributeDef(string fieldName, bool oimUse, bool readOnly, bool custom) {
            base.FieldName = fieldName;
            base.OimUse = oimUse;
            base.ReadOnly = readOnly;
            base.Custom = custom;
        }

        /// <summary>
        /// Definition for a set of enumerated, multiple choice options, that have the ability to create specific data from those options that does NOT include nonexistent options.
        /// </summary>
        /// <param name="fieldChoices"></param>
        public void SetFieldDataChoice(List<SlabtributeChoice> fieldChoices) {
                // Assigning the list also sets each choice's ParentField to this definition; a
                // null list is accepted and clears Choices.
                base.Type = Slabtribute.FieldTypes.Enum;
            Choices = fieldChoices;
            Choices?.ForEach(c => c.ParentField = this);
        }

        /// <summary>
        /// Definition for a specialized version of a Date Field (to be replaced)
        /// </summary>
        public void SetFieldDataDateTime() {
            base.Type = Slabtribute.FieldTypes.Date;
        }

        /// <summary>
        /// Definition for a field that represents a type of value as a string (like for barcode numbers. This should be reconsidered now.)
        /// </summary>
        /// <param name="value"></param>
        public void SetFieldDataLabel(string value) {
            base.Type = Slabtribute.FieldTypes.Label;
            LabelValue = value;
        }

        /// <summary>
        /// Definition for a location reference field as a type. Deprecated.
        /// </summary>
        public void SetFieldDataL() {
            base.Type = Slabtribute.FieldTypes.L;
        }

        /// <summary>
        /// Definition for a yes/no boolean field.
        /// </summary>
        public void SetFieldDataBoolean() {
            base.Type = Slabtribute.FieldTypes.Boolean;
        }

        /// <summary>
        /// Definition for a strict currency field.
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="type"></param>
        /// <exception cref="KeyNotFoundException"></exception>
        public void SetFieldDataCurrency(GarviZo.UnitSelection unit = GarviZo.UnitSelection.US_dollar,GarviZo.Measurement.MeasurementType type = GarviZo.Measurement.MeasurementType.None) {
            // Currency is stored as a Numeric field with no limits; it is told apart only by its
            // unit and measurement type.
            base.Type = Slabtribute.FieldTypes.Numeric;
            
            NumericMax = double.MaxValue;
            NumericMin = double.MinValue;
            NumericUnit = unit;
            NumericType = type;
            // The type and unit are assigned before this check, so on KeyNotFoundException the
            // definition keeps the rejected pair.
            if (!GarviZo.Measurement.UnitData.CurrencyMeasures.Contains(new Tuple<GarviZo.Measurement.MeasurementType,GarviZo.UnitSelection>(NumericType,NumericUnit))) {
                throw new KeyNotFoundException();
            }
            
        }

        /// <summary>
        /// Definition for a field that uses dynamically calculated <see cref="SlabtributeChoice"/> options. <see cref="SlabtributeChoice.ParentChoice"/> must be set to a valid choice, or coding will start to throw exceptions. Unlike other type definitions, the defined <see cref="SlabtributeChoice"/> s do not have a set parent <see cref="SlabtributeDef"/> defined, because the parent is the definition that contains this property as its <see cref="FieldTypes.Domain"/> type; any parent will be rejected.
        /// </summary>
        /// <param name="fields"></param>
        /// <param name="ignoredHierarchyProperties"></param>
        public void SetFieldDataHierarchy(string fields, List<string> ignoredHierarchyProperties = null) {
            base.Type = Slabtribute.FieldTypes.Domain;
            int i = 0; 
            // Entries are comma separated and each is "type:property", for example
            // "enum:Color,numeric:Thickness" gives an Enum child named Color at index 0 and a
            // Numeric child named Thickness at index 1. Empty entries between commas are skipped.
            foreach (var subF in fields.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries)) {
                string subType = "";
                string subProperty = "";
                bool ignoreedProperty = false;
                foreach (var part in subF.Split(new char[]{':'},StringSplitOptions.RemoveEmptyEntries)) {
                    // The first part becomes the type only when the entry holds a colon; an entry
                    // with no colon is read wholly as the property name and falls to the default
                    // Enum case below.
                    if (subType.Equals("") && subF.Contains(":")) {
                        subType = part;
                        continue;
                    }

                    if (subProperty.Equals("")) { 
                        subProperty = part;

                        // An ignored property skips the whole entry, so no child is created and
                        // the insert index i is not advanced, keeping the remaining children
                        // contiguous.
                        if (ignoredHierarchyProperties != null && ignoredHierarchyProperties.Contains(subProperty)) {
                            ignoreedProperty = true;
                            break;
                        }
                    }
                }

                if (ignoreedProperty) {
                    ignoreedProperty = false;
                    continue;
                }
                // The child's read-only flag is a copy of this definition's.
                var child = new SlabtributeDef(subProperty, OimUse, ReadOnly, Custom);
                // Unknown type names, including an empty one, become Enum with an empty choice
                // list. "blob" maps to Text just like "text".
                switch (subType.ToLower()) {
                    case "enum":
                        child.Type = FieldTypes.Enum;
                        child.Choices = new List<SlabtributeChoice>();
                        break;
                    case "label":
                        child.Type = FieldTypes.Label;
                        break;
                    case "boolean":
                        child.Type = FieldTypes.Boolean;
                        break;
                    case "numeric":
                        child.Type = FieldTypes.Numeric;
                        break;
                    case "datetime":
                    case "date": 
                        child.Type = FieldTypes.Date;
                        break;
                    case "text":
                        child.Type = FieldTypes.Text;
                        break;
                    case "blob":
                        child.Type = FieldTypes.Text;
                        break;
                    default:
                        child.Type = FieldTypes.Enum;
                        child.Choices = new List<SlabtributeChoice>();
                        break;
                }

                // Children share this definition's ParentChoice rather than getting one of their
                // own.
                child.ParentChoice = ParentChoice;
                
                // The return value is not checked; a child whose SpecialProperty is null is
                // silently dropped while i still advances, so a later index can exceed the list
                // count and throw.
                InsertHierarchyLevel(child,i);
                i++;
            }
            
        }

        /// <summary>
        /// Definition for a numerical field with a measurement type and unit selection.
        /// </summary>
        /// <param name="unitSelection"></param>
        /// <param name="measurementType"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetFieldDataNumeric(string unitSelection, string measurementType, double min = double.MinValue, double max = double.MaxValue) {
    
                base.Type = Slabtribute.FieldTypes.Numeric;
            
            NumericMin = min;
            NumericMax = max;
            // Both strings must parse, or both values fall back to None and _null; one valid
            // string alone is discarded. Min and max are applied either way.
            if (Enum.TryParse( unitSelection, out GarviZo.UnitSelection unitSelect ) &&
                Enum.TryParse(measurementType, out GarviZo.Measurement.MeasurementType msmntType)) {
                
                NumericUnit = unitSelect;
                NumericType = msmntType;
            }
            else {
                NumericType = GarviZo.Measurement.MeasurementType.None;
                NumericUnit = GarviZo.UnitSelection._null;
            }
        }
        
        /// <summary>
        /// Definition for a numerical field with a measurement type and unit selection.
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="type"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetFieldDataNumeric(GarviZo.UnitSelection unit, GarviZo.Measurement.MeasurementType type, double min = double.MinValue, double max = double.MaxValue ) {
            base.Type = Slabtribute.FieldTypes.Numeric;
            
            NumericMin = min;
            NumericMax = max;

            NumericUnit = unit;
            NumericType = type;
        }


        /// <summary>
        /// Definition for a text field, with another child property <see cref="Blob"/> which allows the field to be read as a set of values rather than wholly as a blob.
        /// </summary>
        /// <param name="blob"></param>
        /// <exception cref="NullReferenceException"></exception>
        public void SetFieldDataText(bool blob) {
            base.Type = FieldTypes.Text;
            
            // Type is changed to Text before the check, so a failed call still leaves the
            // definition marked Text.
            if (Data is not SlabtributeText text) {
                throw new NullReferenceException("To use this method to initialize, data must first be a SlabtributeText.");
            }
            text.Blob = blob;
        }

        /// <summary>
        /// Get the relative depth of a (domain or otherwise) hierarchy of definitions.
        /// </summary>
        /// <returns></returns>
        public int GetDepth() {
            // Non-domain definitions always report 0. A domain root reports 1 and each Parent link
            // above it adds one.
            if (Type != FieldTypes.Domain) { return 0; }

            int levels = 1;
            SlabtributeDef owner = this;
            while (owner.Parent != null) {
                levels += 1;
                owner = owner.Parent;
            }

            return levels;
        }

        public override string ToString() {
            if (Type != FieldTypes.Domain) {
                return $"{FieldName} ({Type})";
            }
            else {
                return $"{FieldName} ({Type}, {HierarchyFields?.Count ?? 0} subfields)";
            }
        }

        /// <summary>
        /// The definition as single-value filter queries: one range query for a numeric or date
        /// field, one query for a yes/no field, and one text query per choice otherwise.
        /// </summary>
        public List<SlabtributeQuery> Decompose() {
            switch (Type) {
                case FieldTypes.Numeric:
                    return new List<SlabtributeQuery> { new SlabtributeQuery(FieldName, Custom, new SlabtributeQuery.UnitSelection(null) { Unit = NumericUnit }, NumericType, new SlabtributeQuery.NumericRange(NumericMin, NumericMax)) };
                case FieldTypes.Date:
                    return new List<SlabtributeQuery> { new SlabtributeQuery(FieldName, Custom, new SlabtributeQuery.DateRange(DateMin, DateMax)) };
                case FieldTypes.Boolean:
                    return new List<SlabtributeQuery> { new SlabtributeQuery(FieldName, Custom, true, true) };
                default:
                    return GetAllChoices().Select(c => new SlabtributeQuery(FieldName, Custom, c.Choice) { Texts = new List<string> { c.Choice } }).ToList();
            }
        }

        /// <summary>
        /// The definition a database row holds.
        /// </summary>
        public SlabtributeDef(GallevanDatabase.SlabtributeDefinition definition) : this(definition.Name, definition.Internal, definition.ReadOnly, definition.Custom) {
            UniqueID = definition.DefinitionID;
            Heading = definition.DisplayName;
            Type = Enum.TryParse(definition.Type, out FieldTypes type) ? type : FieldTypes.Unknown;
            TypeString = definition.Type;
            Ordinal = definition.Ordinal;
            NumericUnit = definition.NumericUnit;
            NumericType = definition.MeasurementType;
            NumericUnitString = definition.NumericUnits;
            MetricsUnitString = definition.NumericType;
            ComputedDef = definition.Computed;
        }

        /// <summary>
        /// The table and column the value is stored in.
        /// </summary>
        public string DBTable { get; set; }

        public string DBColumn { get; set; }

        /// <summary>
        /// Reads definitions straight from a database.
        /// </summary>
        public static class MyDB {
            public static List<SlabtributeDef> LoadSlabtributeDefs(string connectionString) {
                using (var database = new ServiceContracts.GallevanDBDataContext(connectionString))
                    return database.GetCachedSlabtributeDefs();
            }
        }

        /// <summary>
        /// The value a slab gets from this definition (null while the definition holds no value).
        /// </summary>
        public object Value {
            get => Data?.GetData();
            set => Data?.SetData(value);
        }

        /// <summary>
        /// The choices of this definition, as read from the database, that stand at the given level
        /// of the choice tree (0: the top-level choices).
        /// </summary>
        public List<SlabtributeChoice> GetChoicesFrom(ServiceContracts.GallevanDBDataContext database, int level) {
            return GetAllChoices().Where(choice => choice.ChoiceLevel == level).ToList();
        }
    }
}
