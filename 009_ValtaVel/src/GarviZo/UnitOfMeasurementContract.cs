using System;
using System.Globalization;
using System.IO;

using PelleVio;


namespace GarviZo
{
    /// <summary>
    /// An abstract unit of measurement contract which classes may impliment to define the behavior of their contractual unit of measurement.
    /// </summary>
    public abstract class UnitOfMeasurementContract: UnitOfMeasurement
    {
        /// <summary>
        /// Provides a deep clone of this instance.
        /// </summary>
        /// <returns>
        /// The new instance cloned to this instance.
        /// </returns>
        public override UnitOfMeasurement Clone()
        {
            // This base version returns null, so any type derived from it must override Clone
            // before the operators that clone will work.
            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitOfMeasurementContract"/> class.
        /// </summary>
        protected UnitOfMeasurementContract()
        {
        }
    }

    /// <summary>
    /// A currency unit of measurement.
    /// </summary>
    public class Currency: UnitOfMeasurement
    {
        #region Initialization

        public Currency()
          : base()
        {
        }

        /// <summary>
        /// Instantiates a new currency
        /// </summary>
        /// <param name="d">The value the new currency should be in Dollars.</param>
        public Currency(Double d)
          : base(d)
        {
        }

        /// <summary>
        /// Instantiates a new currency
        /// </summary>
        /// <param name="d">The value the new currency should be in Dollars.</param>
        public Currency(Decimal d)
          : base((double)d)
        {
        }

        /// <summary>
        /// Creates a currency from a string.
        /// </summary>
        /// <param name="s">The given currency string.</param>
        /// <param name="style">The parse style.</param>
        public Currency(string s, ParseStyle style) :
          base(double.Parse(NWNumber.TidyNumber(s, style), CultureInfo.CurrentCulture))
        {
        }
        #endregion

        /// <summary>
        /// Any string converts silently using EuropeanUnits, and a string that does not parse
        /// throws here.
        /// </summary>
        public static implicit operator Currency(String str)
        {
            return new Currency(str, ParseStyle.EuropeanUnits);
        }
        
        /// <summary>
        /// Returns the US dollar symbol.
        /// </summary>
        public override string UnitsText
        {
            get
            {
                return "$";
            }
        }

        /// <summary>
        /// Deep copies the instance instance.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public override UnitOfMeasurement Clone()
        {
            return new Currency(datum);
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
            if (obj is Currency value)
            {
                if (!(value is null))
                {
                    // Uses the == inherited from UnitOfMeasurement, so two currencies are equal
                    // exactly when their numbers match, and NaN never equals itself.
                    return this == value;
                }
            }
            return false;
        }

        /// <summary>
        /// The hashcode for our dataum.
        /// </summary>
        /// <returns>The hashcode for our dataum.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString(string format, ParseStyle style = ParseStyle.Standard, bool withoutUnits = false)
        {
            // A format of five characters or fewer is padded to six so that the Substring below has
            // characters to take.
            if (!(format.Length > 5))
            {
                format = format.PadRight(6);
            }

            // Converting to decimal throws for NaN, infinity or values beyond the decimal range.
            decimal e = (decimal) datum;
            // Decimal.Round rounds halves to even, so 2.345 becomes 2.34 and 2.355 becomes 2.36.
            e = Decimal.Round(e, 2);

            // The new format is the first format character, then "0.0", then characters three to
            // five of the format.
            var val = e.ToString(format[0] + "0.0" + format.Substring(3, 3));
            // Inserts a space every three characters after the third digit past the point,
            // stopping three characters before the end; values without a point start from index 2.
            for (int i = val.LastIndexOf(".")+3; i < val.Length-3 ; i += 3)
            {
                val = val.Insert(i, " ");
}

            return (val);
        }
        /// <summary>
        /// The amount in whole cents, rounded.
        /// </summary>
        public long Cents => (long)Math.Round(datum * 100, MidpointRounding.AwayFromZero);

        /// <summary>
        /// Parses an amount such as "$1,234.50"; false and null for text that is no amount.
        /// </summary>
        public static bool TryParse(string s, out Currency currency)
        {
            currency = null;
            if (string.IsNullOrWhiteSpace(s) || !decimal.TryParse(s.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out decimal d))
                return false;
            currency = new Currency(d);
            return true;
        }

        #region OPERATORS
        /// <summary>
        /// The amount in dollars.
        /// </summary>
        public static implicit operator double(Currency c)
        {
            return c.datum;
        }

        /// <summary>
        /// Less than operator.
        /// </summary>
        /// <param name="cl">The left side of the comparison.</param>
        /// <param name="cr">The right side ot the comparison.</param>
        /// <returns><c>true</c> if the left item is less than the right item; otherwise, <c>false</c>.</returns>
        public static bool operator <(Currency cl, Currency cr)
        {
            return (cl.datum < cr.datum);
        }

        /// <summary>
        /// Greater than operator.
        /// </summary>
        /// <param name="cl">The left side of the comparison.</param>
        /// <param name="cr">The right side ot the comparison.</param>
        /// <returns><c>true</c> if the left item is greater than the right item; otherwise, <c>false</c>.</returns>
        public static bool operator >(Currency cl, Currency cr)
        {
            return (cl.datum > cr.datum);
        }

        /// <summary>
        /// negates a currency.
        /// </summary>
        /// <param name="um">The currency to negate.</param>
        /// <returns>The negate value of the given currency.</returns>
        public static Currency operator -(Currency um)
        {
            // Each operator builds a new Currency, so the operands are never changed.
            return (new Currency(-(um.datum)));
        }

        /// <summary>
        /// Un-negates a currency.
        /// </summary>
        /// <param name="um">The currency to unnegate.</param>
        /// <returns>The given currency.</returns>
        public static Currency operator +(Currency um)
        {
            return um;
        }

        /// <summary>
        /// Adds two currency values.
        /// </summary>
        /// <param name="l">The left currency.</param>
        /// <param name="r">The right currency.</param>
        /// <returns>The sum of the given values.</returns>
        public static Currency operator +(Currency l, Currency r)
        {
            return (new Currency(l.datum + r.datum));
        }

        /// <summary>
        /// Subtracts two currencies.
        /// </summary>
        /// <param name="l">The left item.</param>
        /// <param name="r">The right item.</param>
        /// <returns>The difference of the given currency.</returns>
        public static Currency operator -(Currency l, Currency r)
        {
            return (new Currency(l.datum - r.datum));
        }
        #endregion

        #region - FENDETO20260107 -
        public override ITestCaptureSupport CreateFrom(BinaryReader reader)
        {
            Currency currency = new Currency();
            // Reads exactly one eight-byte double, the same layout BinarySerializeOut writes.
            currency.datum = reader.ReadDouble();
            return currency;
        }
        public override void BinarySerializeOut(BinaryWriter writer)
        {
            // Writes the raw double with no rounding, so a read and write round trip gives back
            // the same bits.
            writer.Write(datum);
        }
        public override string BinarySerializeOut()
        {
            BinaryWriter writer;
            MemoryStream stream;
            string outString=null;
            ;
            using (stream = new MemoryStream())
            {
                // The stream is read only after the writer has written its eight bytes.
                writer = new BinaryWriter(stream);
                BinarySerializeOut(writer);
                outString = stream.ToArray().ZToHexString ("\\x", "");
            }
            return outString;
        }
        public override string AsTestConstructor()
        {
            // The R format with the invariant culture writes enough digits to get the same double
            // back, and the d suffix makes it a double literal, for example new Currency(12.5d).
            return $"new Currency({datum.ToString("R", CultureInfo.InvariantCulture)}d)";
        }
        #endregion
    }
}
