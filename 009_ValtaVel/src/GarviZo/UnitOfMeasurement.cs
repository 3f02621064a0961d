using Newtonsoft.Json;
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using PelleVio;



namespace GarviZo
{
    /// <summary>
    /// Provides an abstract base class for unit-of-measurement types.
    /// </summary>
    [Serializable()]
    public abstract partial class UnitOfMeasurement: IXmlSerializable, PelleVio.ITestCaptureSupport
    {
        #region - FENDETO20260107 -
        public abstract string BinarySerializeOut();
        #endregion

        #region FIELDS
        /// <summary>
        /// The value we store.
        /// </summary>
        protected double datum;

        /// <summary>
        /// The value read as a length along a curve.
        /// </summary>
        public double arc { get { return datum; } }

        /// <summary>
        /// Creates a new instance with a given value.
        /// </summary>
        /// <param name="d">The value to store.</param>
        protected UnitOfMeasurement(double d)
        {
            // The value is stored as given; NaN and infinity are accepted and can be checked later
            // with Valid.
            datum = d;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitOfMeasurement"/> class.
        /// </summary>
        protected UnitOfMeasurement()
        {
        }

        /// <summary>
        /// Provides a deep clone of this instance.
        /// </summary>
        /// <returns>The new instance cloned to this instance.</returns>
        public abstract UnitOfMeasurement Clone();
        #endregion

        #region METHODS
        /// <summary>
        /// Gets the most accurate representation of this object's value.
        /// </summary>
        /// <returns>The double representation</returns>
        public double GetDatum()
        {
            return Datum;
        }

        /// <summary>
        /// Returns the value as a double.
        /// </summary>
        /// <returns>The value as a double.</returns>
        public double AsDouble()
        {
            return Datum;
        }

        /// <summary>
        /// Gets the text of the unit of measurement, when overridden.
        /// </summary>
        public virtual string UnitsText
        {
            get { return null; }
        }

        /// <summary>
        /// Returns a human readable form of this object's value.
        /// </summary>
        /// <returns>The human readable form of this object's value.</returns>
        public override string ToString()
        {
            // The parameterless form always uses six decimals and EuropeanUnits, whatever the
            // culture.
            return ToString("F6", ParseStyle.EuropeanUnits,false);
        }

        public virtual string ToString(string format, ParseStyle style= ParseStyle.Standard, bool withoutUnits = false)
        {
            // This base version ignores withoutUnits; derived types may use it.
            return Datum.ZToString(format, style);
        }

        /// <summary>
        /// The hashcode for our dataum.
        /// </summary>
        /// <returns>The hashcode for our dataum.</returns>
        public override int GetHashCode()
        {
            // The hash depends only on the stored number, so units of different types holding the
            // same value hash alike.
            return datum.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to this one.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to this object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is UnitOfMeasurement value)
            {
                // A comparison with NaN is always false, so this branch never runs; any NaN still
                // ends as unequal through the next comparison.
                if (datum == double.NaN || value.datum == double.NaN)
                {
                    return false;
                }
                else
                {
                    // Only the numbers are compared, so two different unit types holding the same
                    // value are equal here.
                    return datum == value.datum;
                }
            }
            else
            {
                return false;
            }
        }

        protected bool BadNumberEqual(double odatum)
        {
            // True only when both values are NaN, the case that == and Equals report as unequal.
            return (IsNaN() && double.IsNaN(odatum));
        }

        /// <summary>
        /// Clones the object and sets the value to the given value.
        /// </summary>
        /// <param name="newValue">The value the new object should be initialized to.</param>
        /// <returns>The cloned and updated object.</returns>
        public virtual UnitOfMeasurement CloneWith(double newValue)
        {
            // The clone keeps the concrete unit type; only its value is replaced.
            UnitOfMeasurement value = Clone();
            value.datum = newValue;
            return value;
        }
        #endregion

        #region OPERATORS
        /// <summary>
        /// The value stored in the given unit of measure, as a decimal.
        /// </summary>
        public static explicit operator decimal(UnitOfMeasurement m)
        {
            return (decimal)m.datum;
        }

        /// <summary>
        /// Returns the value stored in the given unit of measure.
        /// </summary>
        /// <param name="m">The object of interest.</param>
        /// <returns>The value stored in the given unit of measure.</returns>
        public static explicit operator double(UnitOfMeasurement m)
        {
            // Returns the raw stored number with no unit conversion; a null argument throws.
            return m.datum;
        }

        public bool IsNaN()
        {
            return double.IsNaN(datum);
        }

        #region .NET WORK AROUND METHODS FOR NEWTONSOFT SERIALIZER BUG

        [JsonIgnore]
        public bool Valid
        {
            get 
            { 
                // False for NaN and for both infinities, such as the result of dividing by zero.
                return !(double.IsNaN(datum) || double.IsInfinity(datum)); 
            }
        }

        /// <summary>
        /// Gets the stored value.
        /// </summary>
        public double Datum
        {
            get { return datum; }
            private set
            {
                datum = value;
            }
        }

        /// <summary>
        /// The stored value, under the name most callers use (Datum).
        /// </summary>
        [JsonIgnore]
        public double Value => Datum;

        /// <summary>
        /// Adds <paramref name="b"/> to <paramref name="a"/>.
        /// </summary>
        private static void AddTo(ref double a, double b)
        {
            a += b;
        }

        /// <summary>
        /// Subtracts <paramref name="b"/> from <paramref name="a"/>.
        /// </summary>
        private static void SubtractFrom(ref double a, double b)
        {
            a -= b;
        }

        /// <summary>
        /// Multiplies <paramref name="a"/> by <paramref name="b"/>.
        /// </summary>
        private static void MultiplyBy(ref double a, double b)
        {
            a *= b;
        }

        /// <summary>
        /// Divides <paramref name="a"/> by <paramref name="b"/>.
        /// </summary>
        private static void DivideBy(ref double a, double b)
        {
            a /= b;
        }
        #endregion

        /// <summary>
        /// Stores the given value * our value in our storage.
        /// </summary>
        /// <param name="d">The value to multiply by.</param>
        public void Multiply(double d)
        {
            Datum *= d;
        }

        public void Multiply(Unit.TParameter d)
        {
            Datum *= (double)d.Datum;
        }

        /// <summary>
        /// Stores the given value + our value in our storage.
        /// </summary>
        /// <param name="d">The value to add.</param>
        public void Add(double d)
        {
            Datum += d;
        }

        /// <summary>
        /// Stores the given value - our value in our storage.
        /// </summary>
        /// <param name="d">The value to subtract.</param>
        public void Subtract(double d)
        {
            Datum -= d;
        }

        /// <summary>
        /// negates our value.
        /// </summary>
        public void Negate()
        {
            Datum = -Datum;
        }
        
        public void Pow(double value)
        {
            Datum = Math.Pow(Datum, value);
        }

        /// <summary>
        /// Calculates the absolute value of our value.
        /// </summary>
        public void Abs()
        {
            Datum = Math.Abs(Datum);
        }

        /// <summary>
        /// Calculates the ceiling of our value.
        /// </summary>
        public void Ceiling()
        {
            Datum = Math.Ceiling(Datum);
        }

        /// <summary>
        /// Calculates the floor of our value.
        /// </summary>
        public void Floor()
        {
            Datum = Math.Floor(Datum);
        }

        /// <summary>
        /// Calculates the square root of our value.
        /// </summary>
        public void Sqrt()
        {
            Datum = Math.Sqrt(Datum);
        }

        /// <summary>
        /// Calculates the square of our value.
        /// </summary>
        public void Sqr()
        {
            Datum = (Datum * Datum);
        }

        /// <summary>
        /// Less than operator.
        /// </summary>
        /// <param name="ml">The left side of the comparison.</param>
        /// <param name="mr">The right side ot the comparison.</param>
        /// <returns><c>true</c> if the left unit is less than the right unit; otherwise, <c>false</c>.</returns>
        public static bool operator <(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            // NaN on either side makes every ordering comparison false, so NaN is neither less nor
            // greater than anything.
            return (ml.datum < mr.datum);
        }

        /// <summary>
        /// Greater than operator.
        /// </summary>
        /// <param name="ml">The left side of the comparison.</param>
        /// <param name="mr">The right side ot the comparison.</param>
        /// <returns><c>true</c> if the left unit is greater than the right unit; otherwise, <c>false</c>.</returns>
        public static bool operator >(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            return (ml.datum > mr.datum);
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="ml">The left side of the comparison.</param>
        /// <param name="mr">The right side ot the comparison.</param>
        /// <returns><c>true</c> if the unit are equal; otherwise, <c>false</c>.</returns>
        public static bool operator ==(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            // Compares the numbers regardless of unit type; null equals only null.
            if (ml is null || mr is null) return ml is null && mr is null;
            return (ml.datum == mr.datum);
        }

        /// <summary>
        /// Ineqquality operator
        /// </summary>
        /// <param name="ml">The left hand side of the comparison.</param>
        /// <param name="mr">The right hand side of the comparison.</param>
        /// <returns><c>true</c> if the units are not equal; otherwise, <c>false</c>.</returns>
        public static bool operator !=(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            // True whenever either side is NaN, even a NaN compared with itself.
            if (ml is null || mr is null) return !(ml is null && mr is null);
            return (ml.datum != mr.datum);
        }

        /// <summary>
        /// Greater than or equal operator.
        /// </summary>
        /// <param name="ml">The left side of the comparison.</param>
        /// <param name="mr">The right side ot the comparison.</param>
        /// <returns><c>true</c> if the left unit is greater than or equal to the right unit; otherwise, <c>false</c>.</returns>
        public static bool operator >=(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            return (ml.datum >= mr.datum);
        }

        /// <summary>
        /// Lesser than or equal operator.
        /// </summary>
        /// <param name="ml">The left side of the comparison.</param>
        /// <param name="mr">The right side ot the comparison.</param>
        /// <returns><c>true</c> if the left unit is less than or equal to the right unit; otherwise, <c>false</c>.</returns>
        public static bool operator <=(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            return (ml.datum <= mr.datum);
        }

        /// <summary>
        /// Applies the given operation to a clone of <paramref name="a"/> with the value of <paramref name="b"/>.
        /// </summary>
        /// <param name="a">The left operand.</param>
        /// <param name="b">The right operand.</param>
        /// <param name="c">The operation to apply.</param>
        /// <returns>The new unit of measurement holding the result.</returns>
        private static UnitOfMeasurement ApplyOperation(UnitOfMeasurement a, UnitOfMeasurement b, BinaryOperation c)
        {
            // The result keeps the left operand's concrete type, whatever the type of the right
            // operand.
            var result = a.Clone();

            // both expressions must operate in terms of canonical units because each domain may define different units and ratios.
            double av = a.Datum;
            // The right operand's raw number is used as it is, so adding a 5 to a 3 gives 8 in the
            // left operand's type.
            c(ref av, b.Datum);
            result.Datum = av;

            return result;
        }
        
        public static UnitOfMeasurement operator +(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            return ApplyOperation(ml, mr, AddTo);
        }
        
        public static UnitOfMeasurement operator -(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            return ApplyOperation(ml, mr, SubtractFrom);
        }

        /// <summary>
        /// Overloads the equation operator on the unit of measurement.
        /// </summary>
        /// <param name="ml">The unit of measurement.</param>
        /// <param name="mr">The multiplier.</param>
        /// <returns>A new unit of measurement filled with the product of this object's components and the <paramref name="mr"/>.</returns>
        public static UnitOfMeasurement operator *(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            return ApplyOperation(ml, mr, MultiplyBy);
        }

        /// <summary>
        /// Overloads the equation operator on the unit of measurement
        /// </summary>
        /// <param name="ml">The unit of measurement.</param>
        /// <param name="mr">The divisor.</param>
        /// <returns>A new unit of measurement filled with the quotient of this object's components and the <paramref name="mr"/>.</returns>
        public static UnitOfMeasurement operator /(UnitOfMeasurement ml, UnitOfMeasurement mr)
        {
            // Dividing by a zero value does not throw; the result is infinity or NaN, which Valid
            // reports.
            return ApplyOperation(ml, mr, DivideBy);
        }

        public static UnitOfMeasurement operator *(UnitOfMeasurement ml, Unit.TParameter t)
        {
            UnitOfMeasurement clone = ml.Clone();
            // Scales a clone, so the left operand is left unchanged.
            clone.Datum = clone.Datum * (double) t.Datum;
            return clone;
        }

        public static UnitOfMeasurement operator *(UnitOfMeasurement ml, Ratio r)
        {
            var unit = ml.CloneWith(ml.datum * (double) r.Datum);
            unit.datum = unit.Datum;
            return unit;
        }

        public static UnitOfMeasurement operator /(UnitOfMeasurement ml, Ratio r)
        {
            // A zero ratio gives infinity or NaN rather than throwing.
            var unit = ml.CloneWith(ml.datum / (double) r.Datum);
            unit.datum = unit.Datum;
            return unit;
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
            // Throws if the element content is not a valid XML double.
            double d = reader.ReadElementContentAsDouble();

            // Writes the field directly so that no arithmetic or default value affects what is
            // read back.
            datum = d;
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteValue(datum);
        }
        #endregion

        #region - FENDETO20260107 -
        public virtual ITestCaptureSupport CreateFrom(BinaryReader reader)
        {
            // The base types return null, so only types that override this can be recreated from
            // captured bytes.
            return null;
        }
        public virtual void BinarySerializeOut(BinaryWriter writer)
        {
            writer.Write(datum);
        }
        public virtual string AsTestConstructor()
        {
            return "new " + GetType().Name + "(" + datum.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + ")";
        }
        #endregion
    }
}
