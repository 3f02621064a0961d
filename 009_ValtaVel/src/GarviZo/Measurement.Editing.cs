using GarviZo.Unit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace GarviZo
{
    /// <summary>
    /// What the unit text boxes use: per-unit denominators, samples of readings and text that
    /// reads back as the same value.
    /// </summary>
    public partial class Measurement
    {
        /// <summary>
        /// The values set through SetValue since the last ResetSample, in the units of each.
        /// </summary>
        private List<UnitOfMeasurement> sample = new List<UnitOfMeasurement>();

        /// <summary>
        /// Reads text typed into a control: a number with no units is in the given units. Null or
        /// empty text throws ArgumentNullException, unknown or mixed units BadUnitsException and
        /// a bad number FormatException.
        /// </summary>
        public Measurement(string stringToParse, SizedUnit defaultUnits)
        {
            if (string.IsNullOrWhiteSpace(stringToParse)) throw new ArgumentNullException(nameof(stringToParse));
            switch (Parse(stringToParse, ParseStyle.Localized, out value, out type, out string[] units, out UnitSelection preferredUnits, defaultUnits.Units))
            {
                case ParseResult.Success: return;
                case ParseResult.UnknownUnits:
                case ParseResult.MixedUnits: throw new BadUnitsException(stringToParse);
                default: throw new FormatException(stringToParse);
            }
        }

        /// <summary>
        /// The denominator of a per-unit value, such as the square foot of a price per square
        /// foot; null for a plain measurement.
        /// </summary>
        public Measurement PerUnitDenominator { get; set; }

        /// <summary>
        /// The measurement over its denominator: the measurement itself.
        /// </summary>
        [XmlIgnore]
        public Measurement Numerator { get { return this; } }

        [XmlIgnore]
        public UnitSelection Units
        {
            get { return DisplayUnits; }
            set { DisplayUnits = value; }
        }

        [XmlIgnore]
        public MeasurementType MeasurementUnitType
        {
            get { return Type; }
            set { Type = value; }
        }

        /// <summary>
        /// The control that is showing this measurement while it converts it, if any.
        /// </summary>
        [XmlIgnore]
        public object ParentUnitsMixin { get; set; }

        /// <summary>
        /// A copy with its own value, denominator and sample, and no handlers.
        /// </summary>
        public object Clone()
        {
            Measurement copy = (Measurement)MemberwiseClone();
            copy.value = value == null ? null : value.Clone();
            copy.PerUnitDenominator = PerUnitDenominator == null ? null : (Measurement)PerUnitDenominator.Clone();
            copy.sample = new List<UnitOfMeasurement>(sample);
            copy.OnValueChanged = null;
            copy.PropertyChanged = null;
            return copy;
        }

        /// <summary>
        /// The value in its own units with every digit kept, e.g. "12.375 in", so that it reads
        /// back as the same value.
        /// </summary>
        public string AsMeasuredString()
        {
            return InternalToString(UnitSelection.Unitless, ParseStyle.Localized, "R");
        }

        /// <summary>
        /// Takes the number of the given unit in the units this measurement already has, and adds
        /// it to the sample.
        /// </summary>
        /// <summary>
        /// The number of the measurement in the given units.
        /// </summary>
        public decimal GetValue(UnitSelection units)
        {
            return (decimal)ConvertTo(units).Value.Datum;
        }

        public void SetValue(UnitOfMeasurement newValue)
        {
            Value = value == null ? newValue.Clone() : newValue.ConvertTo(value.GetType());
            sample.Add(Value.Clone());
        }

        /// <summary>
        /// Reads the text in the units this measurement already has (the culture's when it has
        /// none yet), as SetValue of a unit does.
        /// </summary>
        public void SetValue(string text)
        {
            SetValue(new Measurement(text, new SizedUnit(value == null ? UnitSelection.System : value.Units)).Value);
        }

        public void ResetSample()
        {
            sample.Clear();
        }

        /// <summary>
        /// Sets the value to the mean of the sample; an empty sample leaves it as it is.
        /// </summary>
        public void InsertAverageIntoSample()
        {
            if (sample.Count == 0) return;
            Value = value.CloneWith(sample.Average(s => s.ConvertTo(value.GetType()).Datum));
        }

        /// <summary>
        /// Sets the value to the median of the sample (the mean of the middle two for an even
        /// count); an empty sample leaves it as it is.
        /// </summary>
        public void InsertMedianIntoSample()
        {
            if (sample.Count == 0) return;
            List<double> sorted = sample.Select(s => s.ConvertTo(value.GetType()).Datum).OrderBy(d => d).ToList();
            int middle = sorted.Count / 2;
            Value = value.CloneWith(sorted.Count % 2 == 1 ? sorted[middle] : (sorted[middle - 1] + sorted[middle]) / 2);
        }
    }
}
