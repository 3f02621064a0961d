using Newtonsoft.Json;
using System;
using GarviZo.Unit;

namespace GarviZo
{
    /// <summary>
    /// Applies an arithmetic step to <paramref name="a"/> in place.
    /// </summary>
    public delegate void BinaryOperation(ref double a, double b);

    /// <summary>
    /// Units, conversion and printing of a unit of measurement.
    /// </summary>
    public abstract partial class UnitOfMeasurement
    {
        /// <summary>
        /// The stored number, in this unit's own terms (inches for an Inch, square metres for a
        /// UnitArea of Meter).
        /// </summary>
        [JsonIgnore]
        public double value
        {
            get { return datum; }
            set { datum = value; }
        }

        /// <summary>
        /// Millimetres in one of this unit, squared for areas and cubed for volumes; 1 for units
        /// that do not convert.
        /// </summary>
        protected internal virtual double Scale { get { return 1; } }

        /// <summary>
        /// 1 for a length, 2 for an area, 3 for a volume, 0 for anything else.
        /// </summary>
        protected internal virtual int Dimensions { get { return 0; } }

        /// <summary>
        /// The length unit an area or volume is built on; the type itself for every other unit.
        /// </summary>
        protected virtual Type BaseUnitType { get { return GetType(); } }

        /// <summary>
        /// NaN marks a unit that has no value yet.
        /// </summary>
        [JsonIgnore]
        public bool HasDefinedValue { get { return !double.IsNaN(datum); } }

        [JsonIgnore]
        public UnitSelection Units
        {
            get
            {
                UnitSelection units;
                return Measurement.UnitSelectionTypeDictionary.TryGetValue(BaseUnitType, out units) ? units : UnitSelection.Unitless;
            }
        }

        /// <summary>
        /// The same amount in the given unit type; a length converts only to a length, an area
        /// to an area and a volume to a volume.
        /// </summary>
        public UnitOfMeasurement ConvertTo(Type unitType)
        {
            if (unitType == GetType()) return Clone();
            UnitOfMeasurement result = (UnitOfMeasurement)Activator.CreateInstance(unitType);
            if (result.Dimensions != Dimensions)
            {
                throw new InvalidCastException(GetType().Name + " cannot be converted to " + unitType.Name);
            }
            result.datum = datum * Scale / result.Scale;
            return result;
        }

        /// <summary>
        /// The same amount in the given units, keeping the kind (length, area or volume); System
        /// stands for the culture's units. Units that do not convert are copied as they are.
        /// </summary>
        public UnitOfMeasurement ToUnits(UnitSelection units)
        {
            Type unitType = LinearUnitType(units.UnitDimension());
            if (unitType == null || Dimensions == 0) return Clone();
            if (Dimensions == 2) unitType = typeof(UnitArea<>).MakeGenericType(unitType);
            if (Dimensions == 3) unitType = typeof(UnitVolume<>).MakeGenericType(unitType);
            return ConvertTo(unitType);
        }

        internal static Type LinearUnitType(UnitSelection units)
        {
            switch (units)
            {
                case UnitSelection.Inch: return typeof(Inch);
                case UnitSelection.Foot: return typeof(Foot);
                case UnitSelection.Millimeter: return typeof(Millimeter);
                case UnitSelection.Centimeter: return typeof(Centimeter);
                case UnitSelection.Meter: return typeof(Meter);
                default: return null;
            }
        }

        /// <summary>
        /// A length read as the side of a square; other units are copied as they are.
        /// </summary>
        public virtual UnitOfMeasurement area() { return Clone(); }

        /// <summary>
        /// A length read as the side of a cube; other units are copied as they are.
        /// </summary>
        public virtual UnitOfMeasurement volume() { return Clone(); }

        public static UnitOfMeasurement operator -(UnitOfMeasurement m)
        {
            return m.CloneWith(-m.datum);
        }

        public static UnitOfMeasurement operator +(UnitOfMeasurement m)
        {
            return m.Clone();
        }

        /// <summary>
        /// The number followed by the units text, e.g. "12.5 mm".
        /// </summary>
        protected string WithUnits(string number, bool withoutUnits)
        {
            return withoutUnits || string.IsNullOrEmpty(UnitsText) ? number : number + " " + UnitsText;
        }

        /// <summary>
        /// The eight bytes of the stored double, written as \x escapes.
        /// </summary>
        protected string DatumAsHex()
        {
            return BitConverter.GetBytes(datum).ZToHexString("\\x", "");
        }
    }
}
