/*
 * Holds an optional boolean for a named slabtribute and converts it to and from objects and text.
 * The object overload of SetData takes only boxed bools, while the string overload parses with
 * bool.TryParse and clears the value when parsing fails. Clone rebuilds the entry through the
 * five-argument constructor. ToString and CompareTo treat entries whose SpecialFilter is not
 * SPECIAL_NONE as having no text and as equal to anything.
 */
using System;

namespace GarteLio.Slabtributes
{
    [Serializable]
    public class SlabtributeBoolean : SlabtributeData
    {
        /// <summary>
        /// Null means no value is set, and it is kept apart from false.
        /// </summary>
        public bool? Data { get; set; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object GetData()
        {
            return Data;
        }

        /// <summary>
        /// Input that is no bool is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetData(object input)
        {
            // Any other input, such as a boxed int or a string passed as object, leaves Data as it
            // was instead of clearing it.
            if (input is bool)
                Data = (bool)input;
        }

        #region Constructors
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SlabtributeBoolean()
            : base()
        {
        }

        /// <summary>
        /// This overload always passes false for oimUse to the base.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SlabtributeBoolean(string fieldName, bool? fieldValue, bool readOnly, bool custom)
            : base(fieldName, false, readOnly, custom)
        {
            Data = fieldValue;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SlabtributeBoolean(string fieldName, bool oimUse, bool readOnly, bool custom, bool? value)
            : base(fieldName, oimUse, readOnly, custom)
        {
            Data = value;
        }

        #endregion Constructors

        #region ISlabtribute

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override SlabtributeData Clone()
        {
            // It goes through the five-argument constructor so that OimUse is copied along with
            // the name, the flags and the value.
            return new SlabtributeBoolean(Name, OimUse, ReadOnly, Custom, Data);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string DataAsText()
        {
            // A null value gives null rather than an empty string, and true gives "True".
            return Data?.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetData(string input)
        {
            // Text that is no true or false leaves the value unset.
            Data = bool.TryParse(input, out bool value) ? value : (bool?)null;
        }

        #endregion ISlabtribute

        #region IComparable
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // A special entry has no text of its own, so null is returned even when Data is set.
            if (SpecialFilter() != SlabtributeStandards.SPECIAL_NONE)
                return null;
            return DataAsText();
        }

        /// <summary>
        /// No value sorts before false, false before true; special values and values of other
        /// slabtributes compare equal, as dates do.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int CompareTo(SlabtributeData other)
        {
            SlabtributeBoolean boolean = other as SlabtributeBoolean;
            // Entries with different names also compare as 0, so only values of the same
            // slabtribute are ordered.
            if (boolean == null || boolean.Name != Name || SpecialFilter() != SlabtributeStandards.SPECIAL_NONE || other.SpecialFilter() != SlabtributeStandards.SPECIAL_NONE)
                return 0;
            // Nullable.Compare puts null first, so null against true gives a negative result and
            // false against false gives 0.
            return Nullable.Compare(Data, boolean.Data);
        }
        #endregion IComparable
    }
}
