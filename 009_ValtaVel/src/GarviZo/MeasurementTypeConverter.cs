/*
 * Lets the component model turn a UnitOfMeasurement, or whatever Measurement's object parser
 * accepts, into a Measurement, and turn a Measurement into text in its display units. Converting
 * from a value parses twice, once to test it and once to build the Measurement, and anything that
 * fails the test goes to the base converter. Text output applies the area or volume form when the
 * type tag asks for one.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Globalization;
using GarviZo.Unit;

namespace GarviZo
{
    public class MeasurementTypeConverter : TypeConverter
    {
        public MeasurementTypeConverter()
        {
        }

        // CanConvertFrom method.
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Compares against the exact UnitOfMeasurement type, so subclasses are answered by the
            // base converter.
            if (sourceType == typeof(UnitOfMeasurement)) return true;
            return base.CanConvertFrom(context, sourceType);
        }

        // ConvertFrom method.
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (Measurement.CanConvertFrom(value))
            {
                return new Measurement(value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        // ConvertTo method.
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The culture argument is not used. A measurement tagged Area or Volume gets area() or
            // volume() applied before being converted to its display units, and any other tag is
            // formatted from the value as stored.
            if (value != null && destinationType == typeof(string))
            {
                Measurement measurement = (Measurement)value;
                UnitOfMeasurement m = measurement.Value;
                switch (measurement.Type)
                {
                    case Measurement.MeasurementType.Area: m = m.area(); break;
                    case Measurement.MeasurementType.Volume: m = m.volume(); break;
                    default: break;
                }
                return UnitsExtensions.ToString(m.ToUnits(measurement.DisplayUnits));
            }
        return base.ConvertTo(context, culture, value, destinationType);

    }
}
}
