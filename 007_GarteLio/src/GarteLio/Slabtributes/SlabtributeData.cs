using System;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Base type for one attribute value. Subclasses supply their own copy, text and typed data
    /// handling.
    /// </summary>
    [Serializable]
    public abstract class SlabtributeData : Slabtribute, IComparable<SlabtributeData>
    {
        public abstract SlabtributeData Clone();

        protected SlabtributeData(): base() { }

        protected SlabtributeData(string fieldName, bool oimUse, bool readOnly, bool custom) : base(fieldName, oimUse, readOnly, custom) { }

        /// <summary>
        /// The definition this value follows.
        /// </summary>
        protected SlabtributeDef def;

        /// <summary>
        /// Set when the value is changed through its Data property.
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// Whether the value is ticked in its editor (the template editor keeps only those).
        /// </summary>
        public bool Selected { get; set; }

        /// <summary>
        /// The module installation and location the value belongs to.
        /// </summary>
        public string ModuleInstall { get; set; }

        public string ModuleLocation { get; set; }

        /// <summary>
        /// The special marker the value holds in place of data, or SPECIAL_NONE for an ordinary value.
        /// </summary>
        public virtual string SpecialFilter()
        {
            return DataAsText() == SlabtributeStandards.SPECIAL_UNKNOWN ? SlabtributeStandards.SPECIAL_UNKNOWN : SlabtributeStandards.SPECIAL_NONE;
        }

        public void SetDefinitionByFieldType(SlabtributeDef newDef)
        {
            // The check is by reference and ignores null, so assigning the same definition or null
            // leaves def unchanged.
            if (newDef == def || newDef is null)
            {
                return;
            }
            def = newDef;
        }

        public virtual string DataAsText()
        {
            return null;
        }

        /// <summary>
        /// The value as text; setting it parses the text the way SetData does.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Text { get => DataAsText(); set => SetData(value); }

        /// <summary>
        /// Orders slabtribute names by their text, ignoring case.
        /// </summary>
        public class SlabtributeDefDictionaryCategoryComparer : System.Collections.Generic.IComparer<string>
        {
            public int Compare(string x, string y)
            {
                return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
            }
        }

        public virtual void SetData(string input)
        {
            return;
        }

        public override string ToString()
        {
            // Special values, meaning anything other than SPECIAL_NONE, show as null instead of
            // text.
            if (SpecialFilter() != SlabtributeStandards.SPECIAL_NONE)
            {
                return null;
            }
            return DataAsText();
        }

        /// <summary>
        /// This should be overridden in every inheriting type.
        /// </summary>
        /// <returns></returns>
        public virtual object GetData()
        {
            return null;
        }

        /// <summary>
        /// This should be overridden in every inheriting type.
        /// </summary>
        /// <param name="input"></param>
        public virtual void SetData(object input)
        {
            return;
        }

        /// <summary>
        /// Returns 0 for null, the same instance, or a different module or name. Otherwise it
        /// returns -1, and it never returns 1.
        /// </summary>
        public virtual int CompareTo(SlabtributeData other)
        {
            if(other is null)
                return 0;

            if(other == this)
                return 0;

            if(other.ModuleInstall != this.ModuleInstall || other.ModuleLocation != this.ModuleLocation || other.Name != this.Name)
                return 0;

            return -1;
        }
    }

    [Serializable]
    public class SlabtributeDate : SlabtributeData
    {
        DateTime dat = new DateTime();

        public DateTime Data
        {
            get { return dat; }
            // Only the property setter marks the value as Modified. The constructor and the
            // SetData overloads do not.
            set { dat = value; Modified = true; }
        }

        public override object GetData()
        {
            return dat;
        }

        /// <summary>
        /// Input that is not a DateTime is ignored silently.
        /// </summary>
        public override void SetData(object input)
        {
            if(input is DateTime)
            {
                dat = (DateTime)input;
            }
        }

        public SlabtributeDate() : base() { }
        public SlabtributeDate(string fieldName, bool oimUse, bool readOnly, bool custom, DateTime date) : base(fieldName, oimUse, readOnly, custom) { this.dat = date; }

        public override SlabtributeData Clone()
        {
            return new SlabtributeDate(Name, OimUse, ReadOnly, Custom, dat);
        }

        public override string DataAsText()
        {
            // "g" gives the current culture's short date plus short time, so seconds are lost in
            // the text form.
            return dat.ToString("g");
        }

        public override void SetData(string input)
        {
            DateTime test;

            // When the text cannot be parsed, the previous value is kept.
            if (DateTime.TryParse(input, out test))
            {
                dat = test;
            }
        }

        public override string ToString()
        {
            if (SpecialFilter() != SlabtributeStandards.SPECIAL_NONE)
            {
                return null;
            }
            return dat.ToString();
        }

        /// <summary>
        /// Values only order against dates with the same name and the same special state, and
        /// special values always compare equal. The rest compare by timestamp: earlier sorts first.
        /// </summary>
        public override int CompareTo(SlabtributeData other)
        {
            if (other is null)
                return 0;

            if (SpecialFilter() != other.SpecialFilter())
            {
                return 0;
            }

            if (SpecialFilter() != SlabtributeStandards.SPECIAL_NONE)
            {
                return 0;
            }

            if (other == this)
                return 0;

            if (other.Name != this.Name)
                return 0;

            if (!(other is SlabtributeDate))
                return 0;

            if (dat == (other as SlabtributeDate).Data)
                return 0;

            if (dat < (other as SlabtributeDate).Data)
                return -1;

            return 1;
        }
    }
}
