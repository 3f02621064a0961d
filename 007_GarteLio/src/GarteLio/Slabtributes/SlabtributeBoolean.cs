/*
 * Holds a nullable boolean as a SlabtributeData subtype, and is marked serializable so instances
 * can go through .NET serialization. The value is read and written only through the Data property,
 * which passes it straight to and from the private field.
 */
namespace GarteLio.Slabtributes
{
    [global::System.Serializable]
    public class SlabtributeBoolean : SlabtributeData
    {
        /// <summary>
        /// Null means no value has been set, which is distinct from false. A new instance starts
        /// null because none of the constructors assign this field.
        /// </summary>
        private bool? dataValue;

        /// <summary>
        /// Has no validation, so true, false or null is stored exactly as given.
        /// </summary>
        public bool? Data
        {
            get
            {
                return dataValue;
            }
            set
            {
                dataValue = value;
            }
        }


        public override object GetData()
        {
            return null;
        }

        public override void SetData(object input)
        {
        }

        public SlabtributeBoolean()
        {
        }

        public SlabtributeBoolean(string fieldName, bool? fieldValue, bool readOnly, bool custom)
        {
        }

        public SlabtributeBoolean(string fieldName, bool oimUse, bool readOnly, bool custom, bool? value)
        {
        }

        public override SlabtributeData Clone()
        {
            return null;
        }

        public override string DataAsText()
        {
            return null;
        }

        public override void SetData(string input)
        {
        }

        public override string ToString()
        {
            return null;
        }

        public override int CompareTo(SlabtributeData other)
        {
            return 0;
        }
    }
}
