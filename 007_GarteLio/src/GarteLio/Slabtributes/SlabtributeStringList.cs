using System;
using System.Collections.Generic;
using System.Linq;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// A slabtribute holding a list of strings: the values an editor shows or offers.
    /// </summary>
    [Serializable]
    public class SlabtributeStringList : SlabtributeData
    {
        /// <summary>
        /// The selection of an editor with nothing chosen: one empty value.
        /// </summary>
        public static List<string> defaultBlankSelection => new List<string>() { SlabtributeStandards.SPECIAL_NONE };

        public List<string> Data { get; set; }

        public SlabtributeStringList(int capacity) : base()
        {
            Data = new List<string>(capacity);
        }

        public SlabtributeStringList(string fieldName, bool oimUse, bool readOnly, bool custom, List<string> values) : base(fieldName, oimUse, readOnly, custom)
        {
            Data = new List<string>(values);
        }

        public override SlabtributeData Clone()
        {
            return new SlabtributeStringList(Name, OimUse, ReadOnly, Custom, Data);
        }

        public override object GetData()
        {
            return Data;
        }

        public override void SetData(object input)
        {
            switch (input)
            {
                case IEnumerable<string> values:
                    Data = values.ToList();
                    break;
                default:
                    throw new InvalidCastException();
            }
        }

        /// <summary>
        /// The values joined by commas.
        /// </summary>
        public override string DataAsText()
        {
            return string.Join(", ", Data);
        }

        public override void SetData(string input)
        {
            Data = (input ?? string.Empty).Split(',').Select(value => value.Trim()).ToList();
        }
    }
}
