using System;
using System.Globalization;

namespace GarviZo.Unit
{
    /// <summary>
    /// A length unit; the base of <see cref="UnitOfMeasurement{T}"/>.
    /// </summary>
    [Serializable()]
    public abstract class Dimension : UnitOfMeasurement
    {
        protected Dimension(double d) : base(d) { }

        protected Dimension() { }
    }

    [Serializable()]
    public class Millimeter : UnitOfMeasurement<Millimeter>
    {
        public Millimeter() { }

        public Millimeter(double d) : base(d) { }

        /// <summary>
        /// The length measurement of these millimetres.
        /// </summary>
        public static implicit operator Measurement(Millimeter m) { return new Measurement(m, Measurement.MeasurementType.Dimension); }

        public override string UnitsText { get { return "mm"; } }

        /// <summary>
        /// A number of millimetres, written (Millimeter)d.
        /// </summary>
        public static explicit operator Millimeter(double d) { return new Millimeter(d); }
    }

    [Serializable()]
    public class Centimeter : UnitOfMeasurement<Centimeter>
    {
        public Centimeter() { }

        public Centimeter(double d) : base(d) { }

        protected internal override double Scale { get { return 10; } }

        public override string UnitsText { get { return "cm"; } }
    }

    [Serializable()]
    public class Meter : UnitOfMeasurement<Meter>
    {
        public Meter() { }

        public Meter(double d) : base(d) { }

        protected internal override double Scale { get { return 1000; } }

        public override string UnitsText { get { return "m"; } }

        /// <summary>
        /// A length given in feet, in metres.
        /// </summary>
        public static Meter Feet(double feet) { return new Meter(feet * GarviZo.Unit.Units.foottomm / 1000); }

        /// <summary>
        /// A length in metres, in feet.
        /// </summary>
        public static float Feet(Meter m) { return (float)(m.Millimeters / GarviZo.Unit.Units.foottomm); }
    }

    /// <summary>
    /// Printed with a fraction to the nearest 1/64 when no number format is given, e.g. "12 3/8 in".
    /// </summary>
    [Serializable()]
    public class Inch : UnitOfMeasurement<Inch>
    {
        private const int FractionDenominator = 64;

        public Inch() { }

        public Inch(double d) : base(d) { }

        protected internal override double Scale { get { return GarviZo.Unit.Units.inchtomm; } }

        public override string UnitsText { get { return "in"; } }

        public override string ToString(string format, ParseStyle style = ParseStyle.Standard, bool withoutUnits = false)
        {
            if (!string.IsNullOrEmpty(format) || !Valid) return base.ToString(format, style, withoutUnits);
            long sixtyFourths = (long)Math.Round(Math.Abs(datum) * FractionDenominator, MidpointRounding.AwayFromZero);
            long whole = sixtyFourths / FractionDenominator, numerator = sixtyFourths % FractionDenominator, denominator = FractionDenominator;
            while (numerator != 0 && numerator % 2 == 0) { numerator /= 2; denominator /= 2; }
            string text = (datum < 0 && sixtyFourths != 0 ? "-" : "") +
                (numerator == 0 ? whole.ToString(CultureInfo.InvariantCulture) :
                (whole == 0 ? "" : whole.ToString(CultureInfo.InvariantCulture) + " ") + numerator + "/" + denominator);
            return WithUnits(text, withoutUnits);
        }
    }

    [Serializable()]
    public class Foot : UnitOfMeasurement<Foot>
    {
        public Foot() { }

        public Foot(double d) : base(d) { }

        protected internal override double Scale { get { return GarviZo.Unit.Units.foottomm; } }

        public override string UnitsText { get { return "ft"; } }
    }

    /// <summary>
    /// Conversion factors.
    /// </summary>
    public static class Units
    {
        public const double inchtomm = 25.4;
        public const double foottomm = 12 * inchtomm;
    }

    [Serializable()]
    public class Degree : Angle
    {
        public Degree() { }

        public Degree(double degrees) : base(degrees) { }

        public static Degree Zero { get { return new Degree(0); } }

        /// <summary>
        /// The rotation that leaves everything where it is.
        /// </summary>
        public static Degree Null { get { return new Degree(0); } }

        public double DoubleValue { get { return datum; } }

        public static implicit operator Degree(Radians r) { return new Degree(r.Degrees); }
    }

    /// <summary>
    /// An angle in radians.
    /// </summary>
    [Serializable()]
    public class Radians : UnitOfMeasurement
    {
        public Radians() { }

        public Radians(double radians) : base(radians) { }

        public double Degrees { get { return datum * 180 / Math.PI; } }

        public override UnitOfMeasurement Clone() { return new Radians(datum); }

        public override string BinarySerializeOut() { return DatumAsHex(); }

        public static implicit operator Radians(Angle a) { return new Radians(a.Radians); }
    }

    /// <summary>
    /// A parameter along a curve; NaN stands for "no location".
    /// </summary>
    [Serializable()]
    public class TParameter : UnitOfMeasurement
    {
        public TParameter() { }

        public TParameter(double t) : base(t) { }

        public static TParameter NaN { get { return new TParameter(double.NaN); } }

        public static TParameter Zero { get { return new TParameter(0); } }

        public override UnitOfMeasurement Clone() { return new TParameter(datum); }

        public override string BinarySerializeOut() { return DatumAsHex(); }

        public static implicit operator double(TParameter t) { return t.datum; }

        /// <summary>
        /// The parameter truncated to a whole number (as through double).
        /// </summary>
        public static explicit operator int(TParameter t) { return (int)t.datum; }

        /// <summary>
        /// A parameter read as a fraction of the geometry's range (Relative) or as a position on it.
        /// </summary>
        public TParameter(double t, TType type) : base(t) { Type = type; }

        public TType Type { get; set; }

        /// <summary>
        /// A chord read as a parameter span: its length.
        /// </summary>
        public static explicit operator TParameter(BasicVector v) { return new TParameter(v.Length); }

        /// <summary>
        /// One over the parameter, of the same kind.
        /// </summary>
        public TParameter Reciprocal() { return new TParameter(1 / datum, Type); }
    }

    public enum TType
    {
        Absolute,
        Relative
    }

    /// <summary>
    /// A plain number, such as the ratio of two lengths.
    /// </summary>
    [Serializable()]
    public class Unitless : UnitOfMeasurement
    {
        public Unitless() { }

        public Unitless(double d) : base(d) { }

        public double Number { get { return datum; } }

        public override UnitOfMeasurement Clone() { return new Unitless(datum); }

        public override string BinarySerializeOut() { return DatumAsHex(); }
    }

    /// <summary>
    /// The units a number written without units is read in.
    /// </summary>
    public class SizedUnit
    {
        public SizedUnit(UnitSelection units) { Units = units; }

        public UnitSelection Units { get; }
    }

    /// <summary>
    /// Text names units that are unknown or of different kinds.
    /// </summary>
    public class BadUnitsException : FormatException
    {
        public BadUnitsException(string message) : base(message) { }
    }

    /// <summary>
    /// A direction with no value of its own; a Measurement may not hold it.
    /// </summary>
    public sealed class Horizontal
    {
    }
}
