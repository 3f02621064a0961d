using GarviZo.Unit;
using PelleVio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace GarviZo
{
    /// <summary>
    /// Parsing, printing and unit factories of a measurement.
    /// </summary>
    public partial class Measurement
    {
        public enum ParseResult { Success, mustBeMeasurementOrStringer, Empty, BadNumber, UnknownUnits, MixedUnits };

        /// <summary>
        /// The unit a per-unit value is counted against, e.g. the square foot of a price per
        /// square foot; a unitless 1 when there is none.
        /// </summary>
        [XmlIgnore]
        public UnitOfMeasurement Denominator { get; set; } = new Unitless(1);

        /// <summary>
        /// BinarySerializeOut writes no measurement, so there is nothing to read back.
        /// </summary>
        public ITestCaptureSupport CreateFrom(BinaryReader reader) { return null; }

        public static UnitOfMeasurement inch(double d) { return Length.inch(d); }
        public static UnitOfMeasurement foot(double d) { return Length.foot(d); }
        public static UnitOfMeasurement mm(double d) { return Length.mm(d); }
        public static UnitOfMeasurement cm(double d) { return Length.cm(d); }
        public static UnitOfMeasurement meter(double d) { return Length.meter(d); }
        public static UnitOfMeasurement angle(double d) { return new Angle(d); }
        public static UnitOfMeasurement currency(double d) { return new Currency(d); }

        /// <summary>
        /// Reads text such as "12.5 mm", "12 3/8 in", "5' 3 1/2\"", "1 m 20 cm", "3 sq ft", "2 m³",
        /// "45°" or "$12.50" in the current culture.
        /// </summary>
        public static Measurement Parse(string s)
        {
            return new Measurement(s, ParseStyle.Localized);
        }

        public static implicit operator UnitOfMeasurement(Measurement m)
        {
            return m.Value;
        }

        public static ParseResult Parse(object measurementOrUnit, out UnitOfMeasurement value, out MeasurementType type)
        {
            switch (measurementOrUnit)
            {
                case Measurement m:
                    value = m.Value == null ? null : m.Value.Clone();
                    type = m.Type;
                    return ParseResult.Success;
                case UnitOfMeasurement u:
                    value = u.Clone();
                    type = TypeOf(u);
                    return ParseResult.Success;
                case string s:
                    return Parse(s, ParseStyle.Localized, out value, out type, out string[] units, out UnitSelection preferredUnits);
                default:
                    value = null;
                    type = MeasurementType.Dimension;
                    return ParseResult.mustBeMeasurementOrStringer;
            }
        }

        private static MeasurementType TypeOf(UnitOfMeasurement u)
        {
            return u.Dimensions == 2 ? MeasurementType.Area : u.Dimensions == 3 ? MeasurementType.Volume : MeasurementType.Dimension;
        }

        // One number (signed decimal, or whole and fraction as in "12 3/8" or "3-1/2") and its units.
        private static readonly Regex component = new Regex(
            @"\G\s*(?<sign>[-+])?\s*(?:(?:(?<whole>\d+)(?:\s+|-))?(?<num>\d+)/(?<den>\d+)|(?<dec>\d+(?:\.\d*)?(?:[eE][-+]?\d+)?|\.\d+(?:[eE][-+]?\d+)?))" +
            @"\s*(?<unit>(?:(?:square|sq|cubic|cu)\.?\s*)?[A-Za-zµ°'""″′]+\.?(?:\^?[23](?!\d)|[²³])?)?\s*");

        /// <summary>
        /// Several parts add up in the units of the last one ("5' 3\"" is 63 in); a part with no
        /// units after feet is in inches, after anything else in the units before it, and alone in
        /// the default units (System: the culture's).
        /// </summary>
        public static ParseResult Parse(string stringToParse, ParseStyle parseStyle, out UnitOfMeasurement value, out MeasurementType type,
            out string[] units, out UnitSelection preferredUnits, UnitSelection defaultUnits = UnitSelection.System)
        {
            value = null;
            type = MeasurementType.Dimension;
            units = new string[0];
            preferredUnits = UnitSelection.System;
            string s = (stringToParse ?? "").Trim();
            if (s.Length == 0) return ParseResult.Empty;
            if (s.Contains("$"))
            {
                double amount;
                if (!double.TryParse(NWNumber.TidyNumber(s, parseStyle), NumberStyles.Float, CultureInfo.CurrentCulture, out amount)) return ParseResult.BadNumber;
                value = new Currency(amount);
                units = new[] { "$" };
                preferredUnits = UnitSelection.Currency;
                return ParseResult.Success;
            }
            NumberFormatInfo format = NWNumber.Culture(parseStyle).NumberFormat;
            // A group separator counts only between digits, so a foot mark that is also the separator (de-CH's ') stays a unit.
            if (!string.IsNullOrWhiteSpace(format.NumberGroupSeparator)) s = Regex.Replace(s, @"(?<=\d)" + Regex.Escape(format.NumberGroupSeparator) + @"(?=\d)", "");
            s = s.Replace(format.NumberDecimalSeparator, ".");

            List<UnitOfMeasurement> parts = new List<UnitOfMeasurement>();
            List<string> unitTexts = new List<string>();
            bool negative = false;
            int at = 0;
            while (at < s.Length)
            {
                Match m = component.Match(s, at);
                if (!m.Success || m.Length == 0) return ParseResult.BadNumber;
                at += m.Length;
                if (parts.Count == 0) negative = m.Groups["sign"].Value == "-";
                double number = m.Groups["den"].Success
                    ? (m.Groups["whole"].Success ? double.Parse(m.Groups["whole"].Value, CultureInfo.InvariantCulture) : 0) +
                      double.Parse(m.Groups["num"].Value, CultureInfo.InvariantCulture) / double.Parse(m.Groups["den"].Value, CultureInfo.InvariantCulture)
                    : double.Parse(m.Groups["dec"].Value, CultureInfo.InvariantCulture);
                UnitOfMeasurement part;
                if (m.Groups["unit"].Success)
                {
                    part = UnitFromText(m.Groups["unit"].Value);
                    if (part == null) return ParseResult.UnknownUnits;
                    unitTexts.Add(m.Groups["unit"].Value);
                }
                else if (parts.Count == 0) part = GetCreatedValue(defaultUnits.UnitDimension());
                else if (parts[parts.Count - 1] is Foot) part = new Inch();
                else part = parts[parts.Count - 1].Clone();
                parts.Add(part.CloneWith(negative ? -number : number));
            }
            UnitOfMeasurement last = parts[parts.Count - 1];
            double sum = 0;
            try
            {
                foreach (UnitOfMeasurement part in parts) sum += part.ConvertTo(last.GetType()).Datum;
            }
            catch (InvalidCastException) { return ParseResult.MixedUnits; }
            value = last.CloneWith(sum);
            type = TypeOf(value);
            units = unitTexts.ToArray();
            preferredUnits = value.Units;
            return ParseResult.Success;
        }

        /// <summary>
        /// A zero unit for the text, or null when the text names no unit.
        /// </summary>
        private static UnitOfMeasurement UnitFromText(string text)
        {
            string t = text.Trim().ToLowerInvariant().TrimEnd('.');
            int power = 1;
            foreach (string prefix in new[] { "square", "sq", "cubic", "cu" })
            {
                if (t.StartsWith(prefix) && t.Length > prefix.Length)
                {
                    power = prefix.StartsWith("s") ? 2 : 3;
                    t = t.Substring(prefix.Length).TrimStart('.', ' ');
                    break;
                }
            }
            if (power == 1)
            {
                if (t.EndsWith("²") || t.EndsWith("2")) power = 2;
                if (t.EndsWith("³") || t.EndsWith("3")) power = 3;
                if (power > 1) t = t.Substring(0, t.Length - 1).TrimEnd('^');
            }
            Type unitType;
            switch (t)
            {
                case "mm": case "millimeter": case "millimeters": case "millimetre": case "millimetres": unitType = typeof(Millimeter); break;
                case "cm": case "centimeter": case "centimeters": case "centimetre": case "centimetres": unitType = typeof(Centimeter); break;
                case "m": case "meter": case "meters": case "metre": case "metres": unitType = typeof(Meter); break;
                case "in": case "inch": case "inches": case "\"": case "″": case "''": unitType = typeof(Inch); break;
                case "ft": case "foot": case "feet": case "'": case "′": unitType = typeof(Foot); break;
                case "°": case "deg": case "degree": case "degrees": return power == 1 ? new Angle() : null;
                default: return null;
            }
            if (power == 2) unitType = typeof(UnitArea<>).MakeGenericType(unitType);
            if (power == 3) unitType = typeof(UnitVolume<>).MakeGenericType(unitType);
            return (UnitOfMeasurement)Activator.CreateInstance(unitType);
        }

        /// <summary>
        /// Converts the value to the given units in place and returns this measurement.
        /// </summary>
        public Measurement ConvertTo(UnitSelection units)
        {
            DisplayUnits = units;
            return this;
        }

        /// <summary>
        /// a + b in the units of a.
        /// </summary>
        public static Measurement Sum(Measurement a, Measurement b)
        {
            return new Measurement(a.Value + b.Value.ConvertTo(a.Value.GetType()), a.Type);
        }

        public static Measurement operator +(Measurement a, Measurement b) { return Sum(a, b); }

        public double InMillimeters { get { return value.ConvertTo(typeof(Millimeter)).Datum; } }

        public double InDegrees { get { return value is Radians r ? r.Degrees : value.Datum; } }

        /// <summary>
        /// A value per area or per volume is counted against an area or a volume; anything else
        /// against a length.
        /// </summary>
        public static MeasurementType MeasurementTypeToDefaultDenominatorType(MeasurementType type)
        {
            return type == MeasurementType.Area || type == MeasurementType.Volume ? type : MeasurementType.Dimension;
        }

        /// <summary>
        /// The value as text: an Area or Volume measurement prints as square or cubic units, and
        /// Unitless keeps the units the value is held in.
        /// </summary>
        private string InternalToString(UnitSelection units, ParseStyle style, string format = null)
        {
            if (value == null) return string.Empty;
            UnitOfMeasurement m = type == MeasurementType.Area ? value.area() : type == MeasurementType.Volume ? value.volume() : value;
            if (units != UnitSelection.Unitless) m = m.ToUnits(units);
            return m.ToString(format ?? DefaultFormat, style);
        }

        /// <summary>
        /// The largest unit of the system the given units belong to: feet for inches and feet,
        /// metres for millimetres, centimetres and metres; other units stay as they are.
        /// </summary>
        private static UnitSelection LargestUnit(UnitSelection units)
        {
            switch (units)
            {
                case UnitSelection.Inch: case UnitSelection.Foot: case UnitSelection.Feet: return UnitSelection.Foot;
                case UnitSelection.Millimeter: case UnitSelection.Centimeter: case UnitSelection.Meter: return UnitSelection.Meter;
                default: return units;
            }
        }

        /// <summary>
        /// The value in the largest unit of the system of units, e.g. 30 inches as 2.5 (feet).
        /// </summary>
        public double inLargestUnitValue(UnitSelection units)
        {
            return value.ToUnits(LargestUnit(units)).Datum;
        }

        /// <summary>
        /// The unit text of the largest unit of the system of units.
        /// </summary>
        public string inLargestUnitString(UnitSelection units)
        {
            return value.ToUnits(LargestUnit(units)).UnitsText;
        }

        /// <summary>
        /// The unit selection a stored unit name (e.g. "Inch", "millimeter") stands for; Unsupported
        /// for a name that is none.
        /// </summary>
        public static UnitSelection GetUnitSelection(string unitName)
        {
            return Enum.TryParse(unitName, true, out UnitSelection units) ? units : UnitSelection.Unsupported;
        }

        /// <summary>
        /// Which measurement type and unit pairs a kind of value may take.
        /// </summary>
        public static class UnitData
        {
            /// <summary>
            /// The pairs a currency value may take: an amount of money, counted against nothing.
            /// </summary>
            public static readonly List<Tuple<MeasurementType, UnitSelection>> CurrencyMeasures = new List<Tuple<MeasurementType, UnitSelection>>
            {
                Tuple.Create(MeasurementType.None, UnitSelection.US_dollar),
                Tuple.Create(MeasurementType.None, UnitSelection.Currency),
            };
        }
    }

    public static class MeasurementExtensions
    {
        /// <summary>
        /// A length given in micrometres, as a measurement in millimetres.
        /// </summary>
        public static Measurement MicronMeasurement(this float microns)
        {
            return new Measurement(new Millimeter(microns / 1000.0));
        }
    }
}
