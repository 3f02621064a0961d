namespace GarviZo
{
    /// <summary>
    /// Represents a physical dimension (e.g., length, mass, time) and serves as the base class 
    /// for units used to calculate areas or volumes.
    /// <para>
    /// NOTE: This dimension tags the family of dimension units (i.e., units of measurement that 
    ///       measure the same physical dimension). The class <see cref="UnitDimension{TUnit}"/> 
    ///       is a dimension tag parameterized by the unit tag.
    /// </para>
    /// </summary>
    /// <typeparam name="TUnit">
    /// The type of the unit of measurement (e.g., a class derived from <see cref="UnitOfMeasurement"/>) 
    /// associated with this dimension.
    /// </typeparam>
    public class UnitDimension<TUnit>: UnitMeasurement<TUnit>
        where TUnit: UnitOfMeasurement, new()
    {
        /// <summary>
        /// Empty tag.
        /// </summary>
        public const string Tag = "";

        /// <summary>
        /// Returns the string representation of the unique tag for the dimension.
        /// </summary>
        /// <returns>The empty tag (an empty string).</returns>
        public override string GetTag()
        {
            // Every dimension has the same empty tag, so the tag alone cannot tell one dimension
            // from another.
            return Tag;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitDimension{TUnit}"/> class
        /// with a specified initial unit of measurement value.
        /// </summary>
        /// <param name="value">The initial measurement value of type <typeparamref name="TUnit"/>.</param>
        public UnitDimension(TUnit value) :
        base(value)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitDimension{TUnit}"/> class
        /// using the default constructor for the unit type <typeparamref name="TUnit"/>.
        /// </summary>
        public UnitDimension() : base()
        {
        }

        /// <summary>
        /// Takes the measurement's value in <typeparamref name="TUnit"/>; a measurement with no
        /// value yet gives a zero, as when XML reading sets the unit before the number.
        /// </summary>
        public UnitDimension(Measurement m) :
        base(m.Value == null ? new TUnit() : (TUnit)m.Value.ConvertTo(typeof(TUnit)))
        {
        }

        public UnitDimension(UnitOfMeasurement<TUnit> value) :
        base((TUnit)value.ConvertTo(typeof(TUnit)))
        {
        }

        public static explicit operator UnitDimension<TUnit>(UnitOfMeasurement m)
        {
            return new UnitDimension<TUnit>((TUnit)m.ConvertTo(typeof(TUnit)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitDimension{TUnit}"/> class
        /// by parsing a string representation of the unit measurement.
        /// </summary>
        /// <param name="s">The string representing the unit measurement and value.</param>
        /// <param name="style">The parsing style to be used for interpreting the string.</param>
        public UnitDimension(string s, ParseStyle style) :
            base(s, style)
        {
        }

        /// <summary>
        /// Creates a new instance of the current <see cref="UnitDimension{TUnit}"/> with the same value.
        /// </summary>
        /// <returns>A new <see cref="UnitMeasurement{TUnit}"/> object that is a copy of this instance.</returns>
        public override UnitMeasurement<TUnit> Clone()
        {
            // The base constructor clones the unit, so the copy shares no unit object with this
            // instance.
            return new UnitDimension<TUnit>(value);
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current <see cref="UnitDimension{TUnit}"/>
        /// object by comparing the dimension's and units' types and their underlying values.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The pattern match is false for null and for any other measurement class, so only
            // dimensions of the same unit type can be equal.
            if(obj is UnitDimension<TUnit> um)
            {
                if(um.Value is TUnit)
                {
                    if(um.Value is TUnit && value is TUnit)
                    {
                        // Delegates to the unit's Equals, so the result follows that unit's rules,
                        // including how NaN is handled.
                        return um.Value.Equals(value);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Serves as the hash function for the current <see cref="UnitDimension{TUnit}"/> object.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            // Must agree with Equals; the base hash is used rather than one based on the unit's
            // value.
            return base.GetHashCode();
        }

        /// <summary>
        /// Multiplies the current dimension (length) by a <see cref="UnitOfMeasurement"/> object 
        /// to calculate an area, validating that the input object is of the correct generic type.
        /// </summary>
        /// <param name="l">The current dimension (length).</param>
        /// <param name="r">The dimension measurement to multiply by (must be of type <typeparamref name="TUnit"/>).</param>
        /// <returns>
        /// A <see cref="UnitArea{TUnit}"/> representing the resulting area, or <c>null</c> if the 
        /// second object is not of the correct unit type. 
        /// </returns>
        public static UnitArea<TUnit> operator *(UnitDimension<TUnit> l, UnitOfMeasurement r)
        {
            // A right operand of any other unit type gives null rather than an exception, so
            // callers must check the result.
            if(r is TUnit)
            {
                // Working on a clone keeps the left operand unchanged; multiplying in place would
                // alter the caller's length.
                l = (UnitDimension<TUnit>)l.Clone();
                // Only the raw numbers are multiplied: 3 by 4 gives an area holding 12 in the same
                // unit type.
                l.Value.Multiply((double)r);
                return new UnitArea<TUnit>(l);
            }
            return null;
        }
    }
}
