using System;
using GarviZo.Unit;

namespace GarviZo
{
    /// <summary>
    /// The base of the length units: <typeparamref name="T"/> is the unit itself, and the stored
    /// number is in that unit.
    /// </summary>
    [Serializable()]
    public abstract class UnitOfMeasurement<T> : Dimension where T : UnitOfMeasurement, new()
    {
        protected UnitOfMeasurement(double d) : base(d) { }

        protected UnitOfMeasurement() { }

        protected internal override int Dimensions { get { return 1; } }

        public double Millimeters
        {
            get { return datum * Scale; }
            set { datum = value / Scale; }
        }

        public override UnitOfMeasurement Clone()
        {
            return CloneWith(datum);
        }

        public override UnitOfMeasurement CloneWith(double newValue)
        {
            T clone = new T();
            clone.value = newValue;
            return clone;
        }

        public override UnitOfMeasurement area() { return new UnitArea<T>(datum); }

        public override UnitOfMeasurement volume() { return new UnitVolume<T>(datum); }

        public override string ToString(string format, ParseStyle style = ParseStyle.Standard, bool withoutUnits = false)
        {
            return WithUnits(datum.ZToString(format, style), withoutUnits);
        }

        public override string BinarySerializeOut()
        {
            return DatumAsHex();
        }

        public static implicit operator double(UnitOfMeasurement<T> u)
        {
            return u.datum;
        }
    }

    /// <summary>
    /// An area in square <typeparamref name="T"/>.
    /// </summary>
    [Serializable()]
    public class UnitArea<T> : UnitOfMeasurement where T : UnitOfMeasurement, new()
    {
        private static readonly T unit = new T();

        public UnitArea() { }

        public UnitArea(double d) : base(d) { }

        /// <summary>
        /// The number of the dimension read as square units, as the product of two lengths is.
        /// </summary>
        public UnitArea(UnitDimension<T> d) : base(d.Value.Datum) { }

        protected internal override double Scale { get { return unit.Scale * unit.Scale; } }

        protected internal override int Dimensions { get { return 2; } }

        protected override Type BaseUnitType { get { return typeof(T); } }

        public override string UnitsText { get { return unit.UnitsText + "²"; } }

        public override UnitOfMeasurement Clone() { return new UnitArea<T>(datum); }

        public override string ToString(string format, ParseStyle style = ParseStyle.Standard, bool withoutUnits = false)
        {
            return WithUnits(datum.ZToString(format, style), withoutUnits);
        }

        public override string BinarySerializeOut() { return DatumAsHex(); }
    }

    /// <summary>
    /// A volume in cubic <typeparamref name="T"/>.
    /// </summary>
    [Serializable()]
    public class UnitVolume<T> : UnitOfMeasurement where T : UnitOfMeasurement, new()
    {
        private static readonly T unit = new T();

        public UnitVolume() { }

        public UnitVolume(double d) : base(d) { }

        protected internal override double Scale { get { return unit.Scale * unit.Scale * unit.Scale; } }

        protected internal override int Dimensions { get { return 3; } }

        protected override Type BaseUnitType { get { return typeof(T); } }

        public override string UnitsText { get { return unit.UnitsText + "³"; } }

        public override UnitOfMeasurement Clone() { return new UnitVolume<T>(datum); }

        public override string ToString(string format, ParseStyle style = ParseStyle.Standard, bool withoutUnits = false)
        {
            return WithUnits(datum.ZToString(format, style), withoutUnits);
        }

        public override string BinarySerializeOut() { return DatumAsHex(); }
    }

    /// <summary>
    /// A plain number standing for numerator / denominator, such as millimetres per pixel.
    /// </summary>
    [Serializable()]
    public class Ratio : UnitOfMeasurement
    {
        public Ratio() { }

        public Ratio(double numerator, double denominator) : base(numerator / denominator) { }

        public override UnitOfMeasurement Clone() { return (UnitOfMeasurement)MemberwiseClone(); }

        public override string BinarySerializeOut() { return DatumAsHex(); }
    }

    /// <summary>
    /// An angle in degrees.
    /// </summary>
    [Serializable()]
    public class Angle : UnitOfMeasurement
    {
        public Angle() { }

        public Angle(double degrees) : base(degrees) { }

        public override string UnitsText { get { return "°"; } }

        protected override Type BaseUnitType { get { return typeof(Angle); } }

        public double Radians { get { return datum * Math.PI / 180; } }

        /// <summary>
        /// The heading of +Y, 90 degrees from +X.
        /// </summary>
        public static Angle North { get { return new Angle(90); } }

        public override UnitOfMeasurement Clone() { return CloneWith(datum); }

        public override UnitOfMeasurement CloneWith(double newValue)
        {
            Angle clone = (Angle)MemberwiseClone();
            clone.datum = newValue;
            return clone;
        }

        public override string ToString(string format, ParseStyle style = ParseStyle.Standard, bool withoutUnits = false)
        {
            return withoutUnits ? datum.ZToString(format, style) : datum.ZToString(format, style) + UnitsText;
        }

        public override string BinarySerializeOut() { return DatumAsHex(); }

        public static implicit operator double(Angle a) { return a.datum; }
    }

    /// <summary>
    /// Lengths in each unit.
    /// </summary>
    public static class Length
    {
        public static Inch inch(double d) { return new Inch(d); }
        public static Foot foot(double d) { return new Foot(d); }
        public static Millimeter mm(double d) { return new Millimeter(d); }
        public static Centimeter cm(double d) { return new Centimeter(d); }
        public static Meter meter(double d) { return new Meter(d); }
    }

    /// <summary>
    /// Areas in each unit.
    /// </summary>
    public static class Area
    {
        public static UnitArea<Inch> sqIn(double d) { return new UnitArea<Inch>(d); }
        public static UnitArea<Foot> sqft(double d) { return new UnitArea<Foot>(d); }
        public static UnitArea<Millimeter> sqmm(double d) { return new UnitArea<Millimeter>(d); }
        public static UnitArea<Centimeter> sqcm(double d) { return new UnitArea<Centimeter>(d); }
        public static UnitArea<Meter> sqm(double d) { return new UnitArea<Meter>(d); }
    }

    /// <summary>
    /// Volumes in each unit.
    /// </summary>
    public static class Volume
    {
        public static UnitVolume<Inch> cuIn(double d) { return new UnitVolume<Inch>(d); }
        public static UnitVolume<Foot> cuft(double d) { return new UnitVolume<Foot>(d); }
        public static UnitVolume<Millimeter> cumm(double d) { return new UnitVolume<Millimeter>(d); }
        public static UnitVolume<Centimeter> cucm(double d) { return new UnitVolume<Centimeter>(d); }
        public static UnitVolume<Meter> cum(double d) { return new UnitVolume<Meter>(d); }
    }
}
