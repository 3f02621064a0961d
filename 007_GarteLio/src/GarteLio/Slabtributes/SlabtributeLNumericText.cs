/*
 * Holds one slab value in each of three kinds: a BasicL2D object, a double and a string. Each type
 * answers the same SlabtributeData calls: GetData and SetData(object) for boxed values,
 * SetData(string) and DataAsText for text, and Clone. Clone builds a new instance from the field
 * name, the OimUse, ReadOnly and Custom flags, and the current value. Values that cannot be taken
 * raise InvalidCastException, except on SlabtributeL, which ignores text while it holds no object.
 */
using System;
using PririRen;

namespace GarteLio.Slabtributes {
    public class SlabtributeL : SlabtributeData
    {
        public BasicL2D Data { get; set; }

        public override object GetData() {
            return Data;
        }

        /// <summary>
        /// Only a BasicL2D is accepted; any other object, null included, falls out of the switch
        /// and throws.
        /// </summary>
        public override void SetData(object input) {
            switch (input) {
                case BasicL2D l:
                    Data = l;

                    return;
            }

            throw new InvalidCastException();
        }

        public SlabtributeL() {
            
        }

        /// <summary>
        /// Represent an L-CAD SOlids tribute.
        /// <param name="fieldName"></param>
        /// <param name="oimUse"></param>
        /// <param name="readOnly"></param>
        /// <param name="custom"></param>
        /// <param name="l"></param>
        /// </summary>
        public SlabtributeL(string fieldName, bool oimUse, bool readOnly, bool custom, BasicL2D l) {
            base.FieldName = fieldName;
            base.OimUse = oimUse;
            base.ReadOnly = readOnly;
            base.Custom = custom;
            Data = l;
        }

        

        public override SlabtributeData Clone() {
            return new SlabtributeL(FieldName,OimUse,ReadOnly,Custom,(BasicL2D)GetData());
        }

        public override string DataAsText() { 
            return Data.Belongs;
        }

        /// <summary>
        /// Text is handed to the held object to parse; while Data is null the text is silently
        /// dropped rather than creating an object.
        /// </summary>
        public override void SetData(string input) {
            if (Data != null) {
                Data.SetData(input);
            }
        }

        public override string ToString() {
            return $"Data: {DataAsText()}";
        }
    }
    
    [Serializable]
    public class SlabtributeNumeric : SlabtributeData
    {
        public double Data { get => doubleData; set => doubleData = value; }
        private double doubleData;

        public override object GetData() {
            return Data;
        }

        /// <summary>
        /// Set the data of this numeric based on a boxed object.
        /// </summary>
        /// <param name="input"></param>
        /// <exception cref="InvalidCastException">Thrown when the given data is not a valid double (underlying cast types are fine, say <see cref="float"/>.</exception>
        public override void SetData(object input) {

            if (input is double d) {
                Data = d;
                return;
            }

            double castedValue = default(double);
            try {
                castedValue = Convert.ToDouble(input);
            }
            catch (Exception t) when (t is InvalidCastException || t is FormatException || t is OverflowException) {
                // Only these three conversion failures are rewrapped, with the original kept as
                // the inner exception; any other exception passes through unchanged.
                throw new InvalidCastException("Could not try to cast given object to Double",t);
            }
            Data = castedValue;
        }
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SlabtributeNumeric() {
            
        }

        public SlabtributeNumeric(string fieldName, bool oimUse, bool readOnly, bool custom,double number) {
            
            base.FieldName = fieldName;
            base.OimUse = oimUse;
            base.ReadOnly = readOnly;
            base.Custom = custom;
            Data = number;
        }

        public override SlabtributeData Clone() {
            return new SlabtributeNumeric(FieldName,OimUse,ReadOnly,Custom, (double)GetData());
        }

        public override string DataAsText() {
            return Data.ToString();
        }

        /// <summary>
        /// Unlike the object overload, null or unparsable text is not turned into 0; for example
        /// "abc" throws here and leaves Data unchanged.
        /// </summary>
        public override void SetData(string input) {
            if (double.TryParse(input,out double d)) {
                Data = d;
            }
            else {
                throw new InvalidCastException("Could not try to cast string to Double");
            }
        }

        public override string ToString() {
            return $"Data: {Data}";
        }

        /// <summary>
        /// Comparison.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override int CompareTo(SlabtributeData other) {
            // The other value must also be a SlabtributeNumeric, or the cast throws; 2.0 against
            // 3.5 gives a negative result.
            SlabtributeNumeric s = (SlabtributeNumeric)other;
            return Data.CompareTo(  s.Data);
        }
    }

    [Serializable]
    public class SlabtributeText : SlabtributeData
    {
        private string stringData;
        public string Data { get => stringData; set { stringData = value;}}

        /// <summary>
        /// Whether the text is read wholly as one blob rather than as a set of values.
        /// </summary>
        public bool Blob { get; set; }
        
        public override object GetData() {
            return Data;
        }

        /// <summary>
        /// A null input does not match the string pattern, so it throws here, while SetData(string)
        /// accepts null.
        /// </summary>
        public override void SetData(object input) {
            
            switch (input) {
                case string text:
                    Data = text;
                    break;
                default:
                    throw new InvalidCastException();
            }
        }

        public SlabtributeText() {
            
        }

        /// <summary>
        /// OimUse is always false for text made this way, and Type is left unset.
        /// </summary>
        public SlabtributeText(string fieldName, string fieldValue, bool readOnly, bool custom) {
            base.FieldName = fieldName;
            base.OimUse = false;
            base.ReadOnly = readOnly;
            base.Custom = custom;
            Data = fieldValue;
        }

        /// <summary>
        /// Type is stored here and passed on by Clone, so a copy keeps the field type given here.
        /// </summary>
        public SlabtributeText(string fieldName, bool oimUse, bool readOnly, bool custom, FieldTypes type, string text) {
            base.FieldName = fieldName;
            base.OimUse = oimUse;
            base.Type = type;
            base.ReadOnly = readOnly;
            base.Custom = custom;
            Data = text;
        }

        /// <summary>
        /// Blob is not passed to the new instance, so a clone starts with Blob false.
        /// </summary>
        public override SlabtributeData Clone() {
            return new SlabtributeText(FieldName, OimUse, ReadOnly, Custom, Type, (string)GetData());
        }

        public override string DataAsText() {
            return Data;
        }

        public override void SetData(string input) {
            Data = input;
        }

        public override string ToString() {
            return $"Data: {Data}";
        }
    }
}
