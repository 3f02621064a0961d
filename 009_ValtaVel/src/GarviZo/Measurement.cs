/*
 * Wraps one unit-of-measure value together with a MeasurementType tag that says whether it is a
 * length, area, volume or some other kind of quantity. Instances are built from text or objects
 * through Parse, from a number and a unit selection, or from an existing unit value. The Value
 * setter checks in debug builds that the stored object is one of the accepted concrete unit types,
 * then fires OnValueChanged. The * and / operators derive the result's tag by arithmetic on the
 * operands' tags, so the enum order of Dimension, Area and Volume matters.
 */
using GarviZo.Unit;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using PelleVio;
using System.Linq;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.IO;
using System.Xml;

namespace GarviZo
{
    [TypeConverter(typeof(MeasurementTypeConverter)), DebuggerDisplay("Measurement: {Value} ({DisplayString}) {Type}")]
    public partial class Measurement : ITestCaptureSupport, INotifyPropertyChanged
    {
        /// <summary>
        /// The wrapped quantity. The parsing constructors fill this field directly through out
        /// arguments, so on their success path neither the debug type check nor OnValueChanged
        /// runs; DisplayUnits also writes it directly.
        /// </summary>
        protected UnitOfMeasurement value;

        /// <summary>
        /// The operators treat Dimension, Area and Volume as 0, 1 and 2, so reordering these three
        /// or inserting a member before them changes every product and quotient tag.
        /// </summary>
        public enum MeasurementType { Dimension, Area, Volume, Unknown, Other, Generic, None };
        /// <summary>
        /// Both "Dimension" and "Linear" map to Dimension, so going from a tag back to a name finds
        /// two candidates, and the other tags have no name here.
        /// </summary>
        static public readonly List<Tuple<string, MeasurementType>> MeasureTypeStringTable = new List<Tuple<string, MeasurementType>>()
        {
            Tuple.Create("Dimension", MeasurementType.Dimension),
            Tuple.Create("Linear", MeasurementType.Dimension),
            Tuple.Create("Area", MeasurementType.Area),
            Tuple.Create("Volume", MeasurementType.Volume)
        };

        //-----------------------------------------------------------------------------
        private MeasurementType type, denominatorType;
        /// <summary>
        /// The exact runtime types the Value setter accepts in debug builds: bare lengths, angle
        /// and currency, plus the dimension, area and volume wrappers for each of the five length
        /// units. Contains compares types exactly, so a subclass of one of these fails the check.
        /// </summary>
        private static readonly List<Type> UnitOfMeasurementTypes = new List<Type> { typeof(Angle), typeof(Currency),
            typeof(Inch),                 typeof(Foot),                  typeof(Millimeter),            typeof(Centimeter),            typeof(Meter),
            typeof(UnitDimension<Inch>),  typeof(UnitDimension<Foot>),   typeof(UnitDimension<Millimeter>), typeof(UnitDimension<Centimeter>), typeof(UnitDimension<Meter>),
            typeof(UnitArea<Inch>),       typeof(UnitArea<Foot>),        typeof(UnitArea<Millimeter>),  typeof(UnitArea<Centimeter>),  typeof(UnitArea<Meter>),
            typeof(UnitVolume<Inch>),     typeof(UnitVolume<Foot>),      typeof(UnitVolume<Millimeter>),typeof(UnitVolume<Centimeter>),typeof(UnitVolume<Meter>),
        };
        /// <summary>
        /// A NaN length in millimetres stands for "no value", and the parse failure paths use the
        /// same value. Declared after the type list, which its construction reads.
        /// </summary>
        static public readonly Measurement Invalid = UnitsExtensions.dimension(UnitsExtensions.mm(double.NaN));
        //-----------------------------------------------------------------------------
        private void typeAssert()
        {
        }
        //-----------------------------------------------------------------------------
        [XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UnitOfMeasurement Value
        {
            get { return value; }
            set
            {
                Debug.Assert(value.GetType() != typeof(Horizontal)); // invalid: does not have a meaningful data type
                
                // Null skips this check; a non-null value must be exactly one of the listed types,
                // and its type name becomes the assert message.
                if (value != null) { Debug.Assert(UnitOfMeasurementTypes.Contains(value.GetType()), value.GetType().Name); }              
                this.value = value;
                // Fires after the store on every assignment, even when the new value equals the
                // old one; PropertyChanged is not raised here.
                if (OnValueChanged != null) OnValueChanged();
            }
        }
        /// <summary>
        /// A plain delegate field rather than an event, so assigning it replaces any earlier
        /// handler; it is left out of XML and designer serialization.
        /// </summary>
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action OnValueChanged;

        /// <summary>
        /// Re-wraps the value as a UnitDimension of the same unit, testing Inch, Foot, Millimeter
        /// and Centimeter in that order; a value of none of those four types yields null.
        /// </summary>
        public object GetSpecificUnitMeasurement()
        {
            if (value is UnitOfMeasurement<Inch>)
            {
                return new UnitDimension<Inch>((UnitOfMeasurement<Inch>)(Value));
            }
            else if (value is UnitOfMeasurement<Foot>)
            {
                return new UnitDimension<Foot>((UnitOfMeasurement<Foot>)(Value));
            }
            else if (value is UnitOfMeasurement<Millimeter>)
            {
                return new UnitDimension<Millimeter>((UnitOfMeasurement<Millimeter>)(Value));
            }
            else if (value is UnitOfMeasurement<Centimeter>)
            {
                return new UnitDimension<Centimeter>((UnitOfMeasurement<Centimeter>)(Value));
            }
            return null;
        }

        [XmlAttribute]
        public virtual MeasurementType Type
        {
            // Both accessors assert in debug builds that the tag is a declared enum member, which
            // catches integers cast into the enum.
            get { Debug.Assert(Enum.IsDefined(typeof(MeasurementType), type)); return type; }
            set { Debug.Assert(Enum.IsDefined(typeof(MeasurementType), value)); type = value; }
        }
        public virtual MeasurementType DenominatorType
        {
            get { Debug.Assert(Enum.IsDefined(typeof(MeasurementType), denominatorType)); return denominatorType; }
            set { Debug.Assert(Enum.IsDefined(typeof(MeasurementType), value)); denominatorType = value; }
        }
        /// <summary>
        /// Under the component model's ShouldSerialize/Reset naming pattern, Dimension is the
        /// default for Type: the tag is written out only when it differs from Dimension, and a
        /// reset sets it back.
        /// </summary>
        public bool ShouldSerializeType() { return type != MeasurementType.Dimension; }
        public void ResetType() { type = MeasurementType.Dimension; }
        //-----------------------------------------------------------------------------
        public Measurement() {}

        /// <summary>
        /// Copies only the value, through the Value setter, so the debug check and OnValueChanged
        /// run; the type tag stays as it was, and the result reports whether the copied value has a
        /// defined value.
        /// </summary>
        public bool AssignFrom(Measurement m)
        {
            Value = m.Value;
            return Value.HasDefinedValue;
        }

        /// <summary>
        /// Handles a same-unit pair where one side is the bare unit U and the other is a dimension,
        /// area or volume wrapper of U: both sides are converted to that wrapper type and compared
        /// with its == operator. Pairs with Currency or Angle compare through U against those
        /// types. Each branch has a mirror with the sides swapped, and any other pair gives false.
        /// </summary>
        private bool EqualsOrMismatch<U>(object a) where U : UnitOfMeasurement, new()
        {
            if (value is U && a is UnitDimension<U>) return ((UnitDimension<U>)value) == ((UnitDimension<U>)a);
            if (a is U && value is UnitDimension<U>) return ((UnitDimension<U>)a) == ((UnitDimension<U>)value);
            if (value is U && a is UnitArea<U>) return ((UnitArea<U>)value) == ((UnitArea<U>)a);
            if (a is U && value is UnitArea<U>) return ((UnitArea<U>)a) == ((UnitArea<U>)value);
            if (value is U && a is UnitVolume<U>) return ((UnitVolume<U>)value) == ((UnitVolume<U>)a);
            if (a is U && value is UnitVolume<U>) return ((UnitVolume<U>)a) == ((UnitVolume<U>)value);
            if (value is U && a is Currency) return ((U)value) == ((Currency)a);
            if (a is U && value is Currency) return ((U)a) == ((Currency)value);
            if (value is U && a is Angle) return ((U)value) == ((Angle)a);
            if (a is U && value is Angle) return ((U)a) == ((Angle)value);
            return false;
        }

        /// <summary>
        /// Compares only when this value is a bare Inch, Foot, Millimeter or Centimeter and the
        /// other object is a Dimension, handing off to EqualsOrMismatch for that unit; a Meter
        /// value or any other combination gives false.
        /// </summary>
        private bool valueEquals(object a)
        {
            if (value is Inch && a is Dimension) return EqualsOrMismatch<Inch>(a);
            if (value is Foot && a is Dimension) return EqualsOrMismatch<Foot>(a);
            if (value is Millimeter && a is Dimension) return EqualsOrMismatch<Millimeter>(a);
            if (value is Centimeter && a is Dimension) return EqualsOrMismatch<Centimeter>(a);
            return false;
        }

        /// <summary>
        /// Passes m's value object through the Value setter and copies m's type tag;
        /// DenominatorType, format and OnValueChanged are not copied.
        /// </summary>
        public Measurement(Measurement m)
        {
            Value = m.Value;
            type = m.type;
        }

        /// <summary>
        /// The tag is Dimension whatever the unit value is, so an area value passed here is still
        /// tagged Dimension; the four-argument constructor takes an explicit tag.
        /// </summary>
        public Measurement(UnitOfMeasurement m)
        {
            Value = m;
            type = MeasurementType.Dimension;
        }

        private void mustBeMeasurementOrStringer()
        {
        }

        /// <summary>
        /// Parse writes value and type straight into the fields, and Success keeps them. The
        /// mustBeMeasurementOrStringer result calls the method of that name and keeps whatever
        /// Parse wrote. Any other result replaces both with a NaN millimetre length tagged
        /// Dimension. The units and preferred-unit outputs are discarded.
        /// </summary>
        public Measurement(string stringToParse, ParseStyle parseStyle = ParseStyle.Localized)
        {
            switch (Parse(stringToParse, parseStyle, out value, out type,
                out string[] units, out UnitSelection preferredUnits))
            {
                case ParseResult.Success: return;
                case ParseResult.mustBeMeasurementOrStringer: mustBeMeasurementOrStringer(); break;
                default: Value = Length.mm(double.NaN); type = MeasurementType.Dimension; break;
            }
        }

        /// <summary>
        /// Handles results the same way as the string constructor, using the Parse overload for any
        /// object, which CanConvertFrom also uses.
        /// </summary>
        public Measurement(object measurementOrUnit)
        {
            switch (Parse(measurementOrUnit, out value, out type))
            {
                case ParseResult.Success: return;
                case ParseResult.mustBeMeasurementOrStringer: mustBeMeasurementOrStringer(); break;
                default: Value = Length.mm(double.NaN); type = MeasurementType.Dimension; break;
            }
        }
        /// <summary>
        /// The type picks the family and units.UnitDimension() picks the unit. A type other than
        /// Area or Volume takes the length branch through the default label, and a unit outside the
        /// five listed becomes inches. The given type is stored as is, so Other with Meter holds a
        /// meter length tagged Other. Example: 2.5 with Millimeter and Area gives Area.sqmm(2.5).
        /// </summary>
        public Measurement(double value, UnitSelection units, MeasurementType type = MeasurementType.Dimension)
        {
            this.type = type;
            switch (type)
            {
                default:
                case MeasurementType.Dimension:
                    switch (units.UnitDimension())
                    {
                        default:
                        case UnitSelection.Inch: Value = Length.inch(value); break;
                        case UnitSelection.Millimeter: Value = Length.mm(value); break;
                        case UnitSelection.Centimeter: Value = Length.cm(value); break;
                        case UnitSelection.Foot: Value = Length.foot(value); break;
                        case UnitSelection.Meter: Value = Length.meter(value); break;
                    }
                    break;
                case MeasurementType.Area:
                    switch (units.UnitDimension())
                    {
                        default:
                        case UnitSelection.Inch: Value = Area.sqIn(value); break;
                        case UnitSelection.Millimeter: Value = Area.sqmm(value); break;
                        case UnitSelection.Centimeter: Value = Area.sqcm(value); break;
                        case UnitSelection.Foot: Value = Area.sqft(value); break;
                        case UnitSelection.Meter: Value = Area.sqm(value); break;
                    }
                    break;
                case MeasurementType.Volume:
                    switch (units.UnitDimension())
                    {
                        default:
                        case UnitSelection.Inch: Value = Volume.cuIn(value); break;
                        case UnitSelection.Millimeter: Value = Volume.cumm(value); break;
                        case UnitSelection.Centimeter: Value = Volume.cucm(value); break;
                        case UnitSelection.Foot: Value = Volume.cuft(value); break;
                        case UnitSelection.Meter: Value = Volume.cum(value); break;
                    }
                    break;

            }
        }

        /// <summary>
        /// Sets the tag first, then Value through its setter, then the denominator settings; with
        /// the default Unitless, the DenominatorUnits setter matches no case and leaves Denominator
        /// unchanged.
        /// </summary>
        public Measurement(UnitOfMeasurement measurement, MeasurementType type = MeasurementType.Dimension, UnitSelection denominatorUnits = UnitSelection.Unitless, MeasurementType denominatorType = MeasurementType.Dimension)
        {
            this.type = type;
            Value = measurement;
            DenominatorUnits = denominatorUnits;
            DenominatorType = denominatorType;
        }

        /// <summary>
        /// Runs a full parse and discards its outputs; only ParseResult.Success counts, so
        /// mustBeMeasurementOrStringer gives false.
        /// </summary>
        public static bool CanConvertFrom(object obj) { return Parse(obj, out UnitOfMeasurement value, out MeasurementType type) == ParseResult.Success; }

        //-----------------------------------------------------------------------------
        public static Measurement operator -(Measurement m) { return new Measurement(-(m.Value), m.type); }
        /// <summary>
        /// Both sign operators rebuild through the four-argument constructor, so the result keeps
        /// the type tag but takes that constructor's default denominator arguments and has no
        /// format or OnValueChanged.
        /// </summary>
        public static Measurement operator +(Measurement m) { return new Measurement(+(m.Value), m.type); }

        public static Measurement operator *(Measurement l, Measurement r)
        {
            // Starting from a copy of l means the product is stored through the Value setter, so
            // in debug builds it must be one of the accepted unit types.
            Measurement answer = new Measurement(l);
            // The operands' dimensions add up: a length by a length is an Area, an area by a
            // length a Volume; any other pair is marked Area.
            answer.Value *= r.Value;
            // Worked: Dimension (0) times Area (1) sums to 1, below Volume's 2, so the tag is 1 +
            // 1 = 2, Volume. Dimension times Dimension gives 0 + 0 + 1, Area. Area times Area sums
            // to 2, which is not below Volume, so it falls to Area, as does any operand tagged
            // after Volume.
            answer.type = l.type <= MeasurementType.Volume && r.type <= MeasurementType.Volume && l.type + (int)r.type < MeasurementType.Volume
                ? l.type + (int)r.type + 1 : MeasurementType.Area;
            return answer;
        }

        /// <summary>
        /// Worked: Volume (2) over Dimension (0) gives 2 - 0 - 1 = 1, Area, and Area (1) over
        /// Dimension gives 0, Dimension. A divisor whose tag is at least the dividend's, such as
        /// Dimension over Dimension, gives None. A tag after Volume on either side keeps l's tag.
        /// </summary>
        public static Measurement operator /(Measurement l, Measurement r)
        {
            Measurement answer = new Measurement(l);
            answer.Value /= r.Value;
            // The divisor's dimensions come off the dividend's: an area over a length is a
            // Dimension, and a length over a length has none; other types keep l's type.
            answer.type = l.type <= MeasurementType.Volume && r.type <= MeasurementType.Volume
                ? (l.type > r.type ? l.type - (int)r.type - 1 : MeasurementType.None) : l.type;
            return answer;
        }

        /// <summary>
        /// Runs the same same-unit comparisons as the single-argument overload but writes the
        /// result to b; every path returns false, so the outcome is only in b.
        /// </summary>
        private bool EqualsOrMismatch<U>(object a, out bool b) where U : GarviZo.UnitOfMeasurement, new()
        {
            if (value is U && a is UnitDimension<U>) { b = ((UnitDimension<U>)value) == ((UnitDimension<U>)a); return false; }
            if (a is U && value is UnitDimension<U>) { b = ((UnitDimension<U>)a) == ((UnitDimension<U>)value); return false; }
            if (value is U && a is UnitArea<U>) { b = ((UnitArea<U>)value) == ((UnitArea<U>)a); return false; }
            if (a is U && value is UnitArea<U>) { b = ((UnitArea<U>)a) == ((UnitArea<U>)value); return false; }
            if (value is U && a is UnitVolume<U>) { b = ((UnitVolume<U>)value) == ((UnitVolume<U>)a); return false; }
            if (a is U && value is UnitVolume<U>) { b = ((UnitVolume<U>)a) == ((UnitVolume<U>)value); return false; }
            if (value is U && a is Currency) { b = ((U)value) == ((Currency)a); return false; }
            if (a is U && value is Currency) { b = ((U)a) == ((Currency)value); return false; }
            if (value is U && a is Angle) { b = ((U)value) == ((Angle)a); return false; }
            if (a is U && value is Angle) { b = ((U)a) == ((Angle)value); return false; }
            b = false; return false;
        }

        //-----------------------------------------------------------------------------
        public override bool Equals(object obj)
        {
            // Compares only the wrapped values with UnitOfMeasurement's == operator and ignores
            // the type tags, so a length and an area holding equal value objects are equal;
            // GetHashCode likewise hashes only the value, using 0 for null.
            Measurement a = obj as Measurement;
            if (a == null) return false;
            return value == a.value;
        }
        public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }

        //-----------------------------------------------------------------------------
        public UnitSelection DisplayUnits
        {
            get { return value.Units; }
            // Converts through ToUnits and writes the field directly, bypassing the debug type
            // check and OnValueChanged.
            set { this.value = this.value.ToUnits(value); }
        }

        public UnitSelection DenominatorDisplayUnits
        {
            get { return Denominator.Units; }
            // Same pattern applied to Denominator, which is replaced by its converted form.
            set { Denominator = Denominator.ToUnits(value); }
        }

        //-----------------------------------------------------------------------------
        public string DisplayString
        {
            // Reads as unitless text in the localized style; writing parses the text with the
            // single-argument Parse and stores the result through Value, leaving the type tag
            // unchanged.
            get { return InternalToString(UnitSelection.Unitless, ParseStyle.Localized); }
            set { Value = Parse(value); }
        }
        private UnitSelection PreferredUnitSelection()
        {
            // A null value has no units, so Unitless stands in; otherwise the value's own units
            // are kept.
            return value == null ? UnitSelection.Unitless : value.Units;
        }

        public string DisplayStringUnformatted { get { return InternalToString(PreferredUnitSelection(), ParseStyle.Localized); } }

        /// <summary>
        /// Shared by all instances; DebuggerToString falls back to it when the instance format is
        /// null, while ToString passes the instance format as is, null included.
        /// </summary>
        private static string defaultFormat;
        public static string DefaultFormat { get { return defaultFormat; } set { defaultFormat = value; } }
        public string Format { get { return format; } set { format = value; } }

        public override string ToString() { return ToString(format); }

        public string ToString(string format)
        {
            return InternalToString(PreferredUnitSelection(), ParseStyle.Localized, format);
        }

        public string ToString(string format, ParseStyle style)
        {
            return InternalToString(PreferredUnitSelection(), style, format);
        }


        /// <summary>
        /// Uses the invariant style so the debugger text doesn't vary with culture, and shows
        /// {null} instead of formatting a missing value.
        /// </summary>
        public string DebuggerToString()
        {
            if (value == null) return "{null}";
            return InternalToString(UnitSelection.Unitless, ParseStyle.Invariant, format == null ? DefaultFormat : format);
        }

        /// <summary>
        /// Builds a NaN placeholder in the selected unit; Unitless and any other selection without
        /// a case get millimetres.
        /// </summary>
        public static UnitOfMeasurement GetCreatedValue(UnitSelection localValue)
        {
            switch (localValue)
            {
                case UnitSelection.Inch: return inch(double.NaN);
                case UnitSelection.Millimeter: return mm(double.NaN);
                case UnitSelection.Centimeter: return cm(double.NaN);
                case UnitSelection.Foot: return foot(double.NaN);
                case UnitSelection.Meter: return meter(double.NaN);
                case UnitSelection.Angle: return angle(double.NaN);
                case UnitSelection.Currency: return currency(double.NaN);
                default: return mm(double.NaN);
            }
        }

        /// <summary>
        /// Serialized as the XML attribute Unit and read back from DisplayUnits; assigning re-wraps
        /// this measurement as a UnitDimension of the chosen unit through the Value setter, so
        /// OnValueChanged fires.
        /// </summary>
        [XmlAttribute("Unit")]
        public UnitSelection UnitsType
        {
            get { return DisplayUnits; }
            set
            {
                // Angle, Currency and Unitless match no case, so setting them leaves Value
                // unchanged.
                switch (value)
                {
                    case UnitSelection.Inch: Value = new UnitDimension<Inch>(this); break;
                    case UnitSelection.Millimeter: Value = new UnitDimension<Millimeter>(this); break;
                    case UnitSelection.Centimeter: Value = new UnitDimension<Centimeter>(this); break;
                    case UnitSelection.Foot: Value = new UnitDimension<Foot>(this); break;
                    case UnitSelection.Meter: Value = new UnitDimension<Meter>(this); break;
                }
            }
        }

        /// <summary>
        /// Only Inch, Millimeter, Centimeter and Foot are handled; Meter, Unitless and every other
        /// selection leave Denominator unchanged.
        /// </summary>
        public UnitSelection DenominatorUnits
        {
            get { return Denominator.Units; }
            set
            {
                switch (value)
                {
                    case UnitSelection.Inch: Denominator = new UnitDimension<Inch>(this); break;
                    case UnitSelection.Millimeter: Denominator = new UnitDimension<Millimeter>(this); break;
                    case UnitSelection.Centimeter: Denominator = new UnitDimension<Centimeter>(this); break;
                    case UnitSelection.Foot: Denominator = new UnitDimension<Foot>(this); break;
                }
            }
        }

        /// <summary>
        /// A raw number view of bare lengths, angle and currency, each read through that type's
        /// conversion to double.
        /// </summary>
        public double Data
        {
            get
            {
                // Only these types are read; any other value, including area and volume, gives
                // NaN.
                if (value is Inch inch) return inch;
                if (value is Millimeter mm) return mm;
                if (value is Centimeter cm) return cm;
                if (value is Meter meter) return meter;
                if (value is Foot foot) return foot;
                if (value is Angle angle) return angle;
                if (value is Currency currency) return currency;
                return double.NaN;
            }
            // Writes the number into the matched object's value field with no unit conversion and
            // no OnValueChanged, so setting 3 on a Millimeter value makes it 3 mm; values of any
            // other type are left untouched.
            set
            {
                if (this.value is Inch inch) inch.value = value;
                if (this.value is Millimeter mm) mm.value = value;
                if (this.value is Centimeter cm) cm.value = value;
                if (this.value is Meter meter) meter.value = value;
                if (this.value is Foot foot) foot.value = value;
                if (this.value is Angle angle) angle.value = value;
                if (this.value is Currency currency) currency.value = value;
            }
        }
        //-----------------------------------------------------------------------------
        public void BinarySerializeOut(BinaryWriter writer)
        {
            switch (value)
            {
                default: throw new InvalidDataException(value.ToString());
            }
        }

        public string BinarySerializeOut()
        {
            switch (value)
            {
                default: throw new InvalidDataException(value.ToString());
            }
        }

        /// <summary>
        /// Produces source text that rebuilds the value through the matching Measurement factory,
        /// such as Measurement.mm(n) for a Millimeter, with n written by ToInvariantString; the
        /// area and volume wrappers map to the area_ and volume_ factories. Angle, currency,
        /// UnitDimension wrappers and anything else throw InvalidDataException.
        /// </summary>
        public string AsTestConstructor()
        {
            switch (Value)
            {
                case Inch inch:
                        return $"Measurement.inch({inch.value.ToInvariantString()})";
                case Foot foot:
                        return $"Measurement.foot({foot.value.ToInvariantString()})";
                case Millimeter mm:
                        return $"Measurement.mm({mm.value.ToInvariantString()})";
                case Centimeter cm:
                        return $"Measurement.cm({cm.value.ToInvariantString()})";
                case Meter meter:
                        return $"Measurement.meter({meter.value.ToInvariantString()})";
                case UnitArea<Inch> area:
                        return $"Measurement.area_sqin({area.value.ToInvariantString()})";
                case UnitArea<Foot> area:
                        return $"Measurement.area_sqft({area.value.ToInvariantString()})";
                case UnitArea<Millimeter> area:
                        return $"Measurement.area_sqmm({area.value.ToInvariantString()})";
                case UnitArea<Centimeter> area:
                        return $"Measurement.area_sqcm({area.value.ToInvariantString()})";
                case UnitArea<Meter> area:
                        return $"Measurement.area_sqm({area.value.ToInvariantString()})";
                case UnitVolume<Inch> area:
                        return $"Measurement.volume_cuin({area.value.ToInvariantString()})";
                case UnitVolume<Foot> area:
                        return $"Measurement.volume_cuft({area.value.ToInvariantString()})";
                case UnitVolume<Millimeter> area:
                        return $"Measurement.volume_cumm({area.value.ToInvariantString()})";
                case UnitVolume<Centimeter> area:
                        return $"Measurement.volume_cucm({area.value.ToInvariantString()})";
                case UnitVolume<Meter> area:
                        return $"Measurement.volume_cum({area.value.ToInvariantString()})";
                default: throw new InvalidDataException(value.ToString());
            }
        }

        //-----------------------------------------------------------------------------
        public static readonly Dictionary<Type, UnitSelection> UnitSelectionTypeDictionary =
            new Dictionary<Type, UnitSelection>
            {
                {typeof(Inch),        UnitSelection.Inch},
                {typeof(Foot),        UnitSelection.Foot},
                {typeof(Millimeter),  UnitSelection.Millimeter},
                {typeof(Centimeter),  UnitSelection.Centimeter},
                {typeof(Meter),  UnitSelection.Meter},
                {typeof(Angle),       UnitSelection.Angle},
                {typeof(Currency),    UnitSelection.Currency},
                {typeof(Unitless),    UnitSelection.Unitless}
            };

        private UnitSelection preferredValueUnits;
        /// <summary>
        /// Per-instance format string; it is null until Format is set.
        /// </summary>
        private string format;

        /// <summary>
        /// Both explicit conversions call ConvertTo on the value with the target type and cast the
        /// returned object to it.
        /// </summary>
        public static explicit operator Millimeter(Measurement m) { return (GarviZo.Unit.Millimeter)m.Value.ConvertTo(typeof(Millimeter)); }
        public static explicit operator Meter(Measurement m) { return (GarviZo.Unit.Meter)m.Value.ConvertTo(typeof(Meter)); }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the value and raises PropertyChanged with no equality check, so it fires even
        /// when the value is unchanged; it always returns true, and CallerMemberName supplies the
        /// property name.
        /// </summary>
        private bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            NotifyPropertyChanged(propertyName);
            return true;
        }

        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The null-conditional call skips raising the event when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
