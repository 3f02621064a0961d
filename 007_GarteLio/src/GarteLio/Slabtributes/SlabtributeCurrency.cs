using System;
using System.Xml.Serialization;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Slabtribute for currency data.
    /// </summary>
    [Serializable]
    public class SlabtributeCurrency : SlabtributeData
    {
        /// <summary>
        /// Kept as decimal so amounts hold exact base-ten digits. For example, 0.10m + 0.20m is
        /// exactly 0.30m, which a double would not give.
        /// </summary>
        decimal number; // the number

        /// <summary>
        /// Gets or sets the value of this currency data, as decimal.
        /// </summary>
        public decimal Data
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Gets the value of this currency data, as object.
        /// </summary>
        public override object GetData()
        {
            // Object form of Data, for callers that handle every slabtribute type only through
            // SlabtributeData.
            return number;
        }

        /// <summary>
        /// Sets the value of this currency, as an object. Input that is no number is ignored.
        /// </summary>
        public override void SetData(object input)
        {
            if (input is decimal || input is double || input is float || input is int || input is long)
                number = Convert.ToDecimal(input);
        }

        /// <summary>
        /// Constructor, default.
        /// </summary>
        public SlabtributeCurrency():base()
        {
        }

        /// <summary>
        /// Constructor, specified.
        /// </summary>
        public SlabtributeCurrency(string fieldName, bool oimUse, bool readOnly, bool custom, decimal number)
            : base(fieldName, oimUse, readOnly, custom)
        {
            this.number = number;
        }

        /// <summary>
        /// Clone this slabtribute.
        /// </summary>
        public override SlabtributeData Clone()
        {
            // Returns a new SlabtributeData. Callers that keep the result should not assume it
            // shares state with this instance.
            return new SlabtributeCurrency(Name, OimUse, ReadOnly, Custom, number);
        }

        /// <summary>
        /// Get the value of this object as formatted text (the current culture's currency format).
        /// </summary>
        public override string DataAsText()
        {
            return number.ToString("C");
        }

        /// <summary>
        /// Set the value of this object as formatted text. Text that is no amount keeps the
        /// previous value.
        /// </summary>
        public override void SetData(string input)
        {
            decimal test;
            if (decimal.TryParse(input, System.Globalization.NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture, out test))
                number = test;
        }

        public override string ToString()
        {
            if (SpecialFilter() != SlabtributeStandards.SPECIAL_NONE)
                return null;
            return DataAsText();
        }

        /// <summary>
        /// Orders this value against another slabtribute. By the IComparable convention, the result
        /// is negative, zero or positive.
        /// </summary>
        public override int CompareTo(SlabtributeData other)
        {
            // Special values and amounts of other slabtributes compare equal, as dates do.
            SlabtributeCurrency currency = other as SlabtributeCurrency;
            if (currency == null || currency.Name != Name || SpecialFilter() != SlabtributeStandards.SPECIAL_NONE || other.SpecialFilter() != SlabtributeStandards.SPECIAL_NONE)
                return 0;
            return number.CompareTo(currency.number);
        }

    }
}
