using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GarviZo
{
    /// <summary>
    /// Represents a generic measurement that encapsulates a single unit (e.g., length, volume, currency).
    /// This base class handles core behavior common to all measurements, including XML serialization
    /// and simple string representations.
    /// </summary>
    /// <typeparam name="TUnit">
    /// The base unit of measurement for this measurement. Must be a concrete class, derived
    /// from <see cref="GarviZo.UnitOfMeasurement"/>, implement value equality comparison,
    /// a parameterless constructor, and override <see cref="object.ToString()"/> to display only
    /// the unit name, with a maximum length of about eight characters.
    /// </typeparam>
    [Serializable()]
    public abstract class UnitMeasurement<TUnit>: IXmlSerializable
        where TUnit: UnitOfMeasurement, new()
    {
        /// <summary>
        /// The measured value.
        /// </summary>
        protected TUnit value;

        /// <summary>
        /// Derived types return a copy with its own unit object, which the unary minus then changes
        /// in place.
        /// </summary>
        public abstract UnitMeasurement<TUnit> Clone();

        public abstract string GetTag();

        #region Initialization

        protected UnitMeasurement()
        {
            // A new measurement starts from the unit's parameterless constructor, which is why
            // TUnit must have one.
            this.value = new TUnit();
        }

        protected UnitMeasurement(TUnit measurement)
        {
            // The argument is cloned, so later changes to the caller's unit do not reach this
            // measurement; a null argument throws here.
            value = measurement.Clone() as TUnit;
        }

        protected UnitMeasurement(string s, ParseStyle style)
        {
            // The text may name any unit of the same kind; it is converted to TUnit.
            value = (TUnit)new Measurement(s, style).Value.ConvertTo(typeof(TUnit));
        }
        #endregion

        #region Properties
        [XmlIgnore]
        public TUnit Value
        {
            get { return value; }
            // The setter stores a clone, but the getter returns the stored object itself, so
            // calling mutating methods through Value changes this measurement.
            set { this.value = value.Clone() as TUnit; }
        }
        #endregion

        #region Operators
        public static UnitMeasurement<TUnit> operator-(UnitMeasurement<TUnit> m)
        {
            // Negating a clone leaves the operand unchanged, which holds only if Clone gives a
            // separate unit object.
            var result = m.Clone();
            result.Value.Negate();
            return result;
        }

        public static UnitMeasurement<TUnit> operator+(UnitMeasurement<TUnit> m)
        {
            return m;
        }

        /// <summary>
        /// Lets a measurement stand wherever its unit is wanted; the unit itself is handed over,
        /// not a copy.
        /// </summary>
        public static implicit operator UnitOfMeasurement(UnitMeasurement<TUnit> m)
        {
            return m.value;
        }
        #endregion

        #region Standard methods
        public override string ToString()
        {
            return value.ToString();
        }

        public string ToString(string format, ParseStyle style)
        {
            return value.ToString(format, style);
        }

        public string ToString(string format)
        {
            // With no style given, formatting uses EuropeanUnits.
            return value.ToString(format, ParseStyle.EuropeanUnits);
        }
        #endregion

        #region IXmlSerializable Members
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            // Only the number is read back, and the XML holds no unit or tag.
            double d = reader.ReadElementContentAsDouble();

            // A fresh unit starts from its default value and has the number added to it, so the
            // result is the number only when that default is zero.
            value = new TUnit();
            value.Add(d);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Writes the bare number, matching what ReadXml expects.
            writer.WriteValue(value.AsDouble());
        }
        #endregion
    }
}
