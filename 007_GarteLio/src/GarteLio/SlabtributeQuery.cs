/*
 * Holds the search criteria for one attribute: filter types, texts, numeric and date ranges,
 * booleans, an L value and negation flags, each kept in its own list. A query is either custom,
 * identified by Name, or default, identified by a collection name. Every typed constructor first
 * calls InitCustom or InitDefault, which reset the lists to one-entry defaults, and then sets the
 * values for its own QueryType. The single-value properties read and write the first entry of
 * those lists, and QueryAsText and QueryOptions turn them into display strings. Decompose splits a
 * default query into one query per text, and Combine merges one criterion from another query per
 * call.
 */
using PririRen;
using GarviZo;
using Newtonsoft.Json.Serialization;
using GarteLio.Slabtributes;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GarteLio
{
    [XmlInclude(typeof(NumericRange))]
    [XmlInclude(typeof(DateRange))]
    public partial class SlabtributeQuery
    {
        /// <summary>
        /// Is is the value every Init method and every Combine branch adds; the other values are
        /// only rendered by name in QueryAsText, for example "GreaterThan 5".
        /// </summary>
        public enum FilterType { Is, Not, GreaterThan, LessThan }

        /// <summary>
        /// The first entry backs FilterMethod and the prefix in QueryAsText. Decompose produces one
        /// query per entry for each text.
        /// </summary>
        List<FilterType> queryFilterTypes;
        public List<FilterType> QueryFilterTypes { get { return queryFilterTypes; } set { queryFilterTypes = value; } }

        string name;
        public string Name { get { return name; } set { name = value; } }
        public static string AllMatchText { get { return "all match"; } } //used internally for checkbox and display purposes

        QueryType type;
        public QueryType Type { get { return type; } set { type = value; } }

        public enum QueryType { Text, Numeric, Date, L, Boolean, Explicit, Hierarchy, Exact, Currency }

        public bool IsCustom { get { return isCustom; } set { isCustom = value; } }
        bool isCustom;

        UnitSelection unitSelection; //MeasurementType can always be inferred from number, assuming unit is set correctly by user
        
        public List<string> Texts { get { return texts; } set { texts = value; } }
        List<string> texts;
        
        public List<bool?> BoolTrues { get { return boolTrues; } set { boolTrues = value; } }
        List<bool?> boolTrues;

        public BasicL2D L { get { return l; } set { l = value; } }
        BasicL2D l;

        public string ExplicitQuery { get { return explicitQuery; } set { explicitQuery = value; } }
        string explicitQuery;
        
        FilterCollection defaultDefinition;
        FilterCollection customDefinition;
        
        /// <summary>
        /// Set only for default queries, from the id passed to InitDefault. Decompose passes it to
        /// each piece, and Combine adopts the joined query's value when this one has none.
        /// </summary>
        string collectionName;

        public SlabtributeQuery() { }

        public SlabtributeQuery(SlabtributeDef definition)
        {
            foreach (SlabtributeQuery query in definition.Decompose())
            {
                this.Combine(query);
            }
        }

        /// <summary>
        /// The lists are assigned by reference, so this query and the source share the same list
        /// instances, and a change made through one shows in the other.
        /// </summary>
        public SlabtributeQuery(SlabtributeQuery query)
        {
            isCustom = query.isCustom;
            name = query.name;

            collectionName = query.collectionName;
            texts = query.texts;
            unitSelection = query.unitSelection;
            type = query.type;
            queryFilterTypes = query.queryFilterTypes;
            dateRanges = query.dateRanges;
            numberRanges = query.numberRanges;
            notQuerys = query.notQuerys;
            boolTrues = query.boolTrues;
            l = query.l;
        }

        void CopyQueryValues(SlabtributeQuery source)
        {
            this.texts = source.texts;
            this.unitSelection = source.unitSelection;
            this.boolTrues = source.boolTrues;
            this.l = source.l;
        }

        /// <summary>
        /// Seeds notQuerys and boolTrues with one entry each and dateRanges with one entry for
        /// today, so NotQuerys[0], BoolTrue and Date have a value right after construction. texts
        /// stays null until a caller sets Texts.
        /// </summary>
        void InitCustom(string id)
        {
            this.isCustom = true; this.name = id; this.collectionName = null;
            this.texts = null;
            this.unitSelection = null;
            this.type = QueryType.Text;
            this.queryFilterTypes = new List<FilterType> { FilterType.Is };
            this.dateRanges = new List<DateRange> { new DateRange(System.DateTime.Today, System.DateTime.Today) };
            this.numberRanges = new List<NumericRange> { };
            this.notQuerys = new List<bool> { false };
            this.boolTrues = new List<bool?> { null };
            this.l = null;
        }

        /// <summary>
        /// Same seeding as InitCustom, except the query is keyed by collection instead of name and
        /// starts as QueryType.Exact.
        /// </summary>
        void InitDefault(string collection)
        {
            this.isCustom = false; this.name = null; this.collectionName = collection;
            this.texts = null;
            this.unitSelection = null;
            this.type = QueryType.Exact; // just some random designation
            this.queryFilterTypes = new List<FilterType> { FilterType.Is };
            this.dateRanges = new List<DateRange> { new DateRange(System.DateTime.Today, System.DateTime.Today) };
            this.numberRanges = new List<NumericRange> { };
            this.notQuerys = new List<bool> { false };
            this.boolTrues = new List<bool?> { null };
            this.l = null;
        }

        //text query, either custom (isCustom) or default (not isCustom)
        public SlabtributeQuery(string id, bool custom, string substringSearch)
        {
            // After this, texts is null. Decompose assigns Texts through an object initializer
            // right after calling this constructor.
            if (custom)
                InitCustom(id);
            else
                InitDefault(id);

            this.explicitQuery = null;
        }

        /// <summary>
        /// Adds a false negation flag for each new range. After the numeric constructor,
        /// numberRanges holds [range] and notQuerys holds [false, false], because Init already
        /// seeded one flag.
        /// </summary>
        void AddNumberRange(NumericRange range)
        {
            this.numberRanges.Add(range);
            this.notQuerys.Add(false);
        }

        //numeric query, either custom (isCustom) or default (not isCustom)
        public SlabtributeQuery(string id, bool custom,
            UnitSelection unitSelection,
            Measurement.MeasurementType measurementType,
            NumericRange range)
        {
            if (custom)
                InitCustom(id);
            else
                InitDefault(id);

            // Type must be set after Init, because both Init methods overwrite it.
            this.unitSelection = new UnitSelection(unitSelection);
            this.type = QueryType.Numeric;

            AddNumberRange(range);
        }

        void AddDateRange(DateRange range)
        {
            this.dateRanges.Add(range);
            this.notQuerys.Add(false);
        }

        //date query, either custom (isCustom) or default (not isCustom)
        public SlabtributeQuery(string id, bool custom,
            DateRange range)
        {
            if (custom)
                InitCustom(id);
            else
                InitDefault(id);

            this.type = QueryType.Date;

            // Init already seeded a today-to-today range, so the given range goes in at index 1.
            // Date and QueryAsText still read index 0.
            AddDateRange(range);
        }

        //L query, either custom (isCustom) or default (not isCustom)
        public SlabtributeQuery(string id, bool custom,
            BasicL2D l)
        {
            if (custom)
                InitCustom(id);
            else
                InitDefault(id);

            this.type = QueryType.L;

            // Only the L field and the type differ from the Init defaults.
            this.l = l;
        }

        //Boolean query, either custom (isCustom) or default (not isCustom)
        public SlabtributeQuery(string id, bool custom,
            bool b, bool active)
        {
            if (custom)
                InitCustom(id);
            else
                InitDefault(id);

            this.type = QueryType.Boolean;

            // Replaces the seeded [null] list, so BoolTrue returns b.
            this.boolTrues = new List<bool?>{ b };
        }
        
        /// <summary>
        /// Builds a Measurement from the selected amount only when Conform() returns false, and
        /// returns null otherwise. The setter ignores null and otherwise hands the value to the
        /// unit selection.
        /// </summary>
        [XmlIgnore()] public Measurement Measurement
        {
            get
            {
                return (!this.unitSelection.Conform()) ?
                    new Measurement(unitSelection.SelectedAmount.Amount, unitSelection.SelectedAmount.Unit) :
                    null;
            }
            set
            {
                if (value != null)
                    this.unitSelection.SelectAmountAccordingOn(value);
            }
        }
        /// <summary>
        /// Reads and writes index 0, so it throws ArgumentOutOfRangeException when queryFilterTypes
        /// is empty.
        /// </summary>
        public FilterType FilterMethod { get { return queryFilterTypes[0]; } set { queryFilterTypes[0] = value; } }
        
        /// <summary>
        /// Returns the first text, or null when the list is empty. The setter overwrites index 0,
        /// or appends when the list is empty.
        /// </summary>
        [XmlIgnore()]
        public string Text
        {
            get
            {
                if (this.Texts.Count > 0)
                {
                    return texts[0];
                }
                return null;
            }

            set
            {
                if (this.Texts.Count > 0)
                {
                    texts[0] = value;
                }
                else { texts.Add(value); }
            }
        }
        
        /// <summary>
        /// Returns null when there is no unit selection, and the setter does nothing in that case.
        /// The setter strips every '+', so "+12" is stored as "12".
        /// </summary>
        [XmlIgnore()]
        public string Number
        {
            get => unitSelection?.Number;

            set
            {
                if (unitSelection != null) unitSelection.Number = value.Replace("+", string.Empty);
            }
        }
        
        /// <summary>
        /// Returns the sentinel (-1, -1) when no range exists, the same value Combine inserts for
        /// explicit queries. The setter replaces index 0, or appends when the list is empty.
        /// </summary>
        [XmlIgnore()]
        public NumericRange NumberRange
        {
            get
            {
                if (this.NumberRanges.Count > 0)
                {
                    return numberRanges[0];
                }
                return new NumericRange(-1, -1);
            }

            set
            {
                if (this.NumberRanges.Count > 0)
                {
                    numberRanges[0] = value;
                }
                else { numberRanges.Add(value); }
            }
        }

        /// <summary>
        /// The getter returns the start of the first range, or today when there is none. The setter
        /// keeps the existing end date, and when no range exists it adds one that ends today.
        /// </summary>
        [XmlIgnore()]
        public System.DateTime Date
        {
            get
            {
                if (this.DateRanges.Count > 0)
                {
                    return dateRanges[0].start;
                }
                return System.DateTime.Today;
            }
            set
            {
                if (this.DateRanges.Count > 0)
                {
                    dateRanges[0] = new DateRange(value, dateRanges[0].end);
                }
                else { dateRanges.Add(new DateRange(value, System.DateTime.Today)); }
            }
        }
        
        /// <summary>
        /// Returns null when the list is null or empty. The setter does nothing in those cases
        /// instead of creating an entry.
        /// </summary>
        [XmlIgnore()] public bool? BoolTrue
        {
            get { return boolTrues == null ? null : (boolTrues.Count == 0 ? null : boolTrues[0]); }
            set { if (boolTrues != null && boolTrues.Count > 0) boolTrues[0] = value; }
        }
        
        /// <summary>
        /// Flattens the query into strings in this order: all texts, one number string if there is
        /// at least one number range (one string however many ranges there are), each date range as
        /// "start end" in short date form, each boolean as "true" or "false" (null counts as
        /// "false"), then L if it is set.
        /// </summary>
        [XmlIgnore()] public List<string> QueryOptions { get {
                var qo = new List<string>();

                qo.AddRange(Texts);
                if (NumberRanges.Count > 0)
                {
                    qo.Add(unitSelection?.Number);
                }
                qo.AddRange(DateRanges.Select(dr => dr.start.ToShortDateString() + " " + dr.end.ToShortDateString()));
                qo.AddRange(BoolTrues.Select(bt => bt == true ? "true" : "false"));
                if (l != null) qo.Add(l.ToString());

                return qo;
            } 
        }

        /// <summary>
        /// The getter formats only the first criterion of each type. For example, Numeric with
        /// NotQuerys[0] false, filter Is and Number "12" gives "Is 12". Text without negation gives
        /// Contains  "x" with two spaces. Boolean gives "" when true and "Not" when false or null,
        /// and other types give "Any". The setter ignores the value passed in and rewrites the
        /// current first text or number, which removes '+' from the number.
        /// </summary>
        [XmlIgnore()]
        public string QueryAsText
        {
            get
            {
                if (type == QueryType.Text)
                {
                    if (Texts.Count == 0)
                    {
                        return "Any";
                    }
                    else
                    {
                        return "Contains " + (NotQuerys[0] ? "Not" : "") + " \"" + Texts[0] + "\"";
                    }
                }
                else if (type == QueryType.Numeric)
                {
                    if (NumberRanges.Count == 0)
                    {
                        return "Any";
                    }
                    else
                    {
                        return (NotQuerys[0] ? "Not" : "") + queryFilterTypes[0].ToString() + " " + Number;
                    }
                }
                else if (type == QueryType.Date)
                {
                    if (DateRanges.Count == 0)
                    {
                        return "Any";
                    }
                    else
                    {
                        return (NotQuerys[0] ? "Not" : "") + queryFilterTypes[0].ToString() + " " + Date.ToShortDateString();
                    }
                }
                else if (type == QueryType.Boolean)
                {
                    if (BoolTrues.Count == 0)
                    {
                        return "Any";
                    }
                    else
                    {
                        return (BoolTrue == true ? "" : "Not");
                    }
                }
                return "Any";
            }
            set
            {
                if (type == QueryType.Text)
                {
                    this.Text = Texts[0];
                }
                else if (type == QueryType.Numeric)
                {
                    this.Number = Number.Replace("+", string.Empty);
                }
            }
        }
        
        /// <summary>
        /// A custom query comes back unchanged, inside a one-entry list. A default query yields one
        /// text query for each text, repeated once per filter type, so 2 filter types and 3 texts
        /// give 6 queries. Each piece gets Is from InitDefault, not the loop's filter type.
        /// </summary>
        public List<SlabtributeQuery> Decompose()
        {
            List<SlabtributeQuery> queries = new List<SlabtributeQuery>();

            if (isCustom) return new List<SlabtributeQuery>{ this };
            foreach (FilterType filtertype in queryFilterTypes)
            {
                foreach (string text in texts)
                {
                    var entry = new SlabtributeQuery(collectionName, false, text) { Texts = new string[] { text }.ToList() };
                    queries.Add(entry);
                }
            }
            return queries;
        }
        
        /// <summary>
        /// The branches are tried in order, and only the first that matches is applied, returning
        /// true. A later criterion therefore needs another call, as the SlabtributeDef constructor
        /// does for each decomposed piece.
        /// </summary>
        public bool Combine(SlabtributeQuery join)
        {
            if (this.collectionName == null) this.collectionName = join.collectionName;

            // A first text starting with "QRY" marks an explicit query. It is placed at the front
            // of all four lists so that index 0 stays aligned across them. The text stored is
            // join.ExplicitQuery, not the "QRY" text.
            if (join.texts != null && join.texts.Count > 0 && join.texts[0].Length >= 3 && join.texts[0].Substring(0, 3) == "QRY")
            {
                queryFilterTypes.Insert(0, FilterType.Is);
                texts.Insert(0, join.ExplicitQuery);
                numberRanges.Insert(0, new NumericRange(-1, -1));
                dateRanges.Insert(0, new DateRange(System.DateTime.Today, System.DateTime.Today));
                return true;
            }
            else if (join.name != null)
            {
                this.name = join.name;
                return true;
            }
            else if (texts != null && join.texts != null && this.texts.Count > this.queryFilterTypes.Count)
            {
                this.queryFilterTypes.Add(FilterType.Is);
                this.texts.InsertRange(0, join.texts);
                return true;
            }
            else if (unitSelection != null && join.unitSelection != null && unitSelection.Number != "")
            {
                this.queryFilterTypes.Add(FilterType.Is);
                this.unitSelection.Number = join.unitSelection.Number;
                return true;
            }
            else if (boolTrues != null && join.boolTrues != null && this.boolTrues.Count > 0)
            {
                this.queryFilterTypes.Add(FilterType.Is);
                this.boolTrues[0] = join.boolTrues[0];
                return true;
            }
            else if (l != null && join.l != null)
            {
                this.queryFilterTypes.Add(FilterType.Is);
                this.L = join.L;
                return true;
            }
            else if (join.numberRanges != null && join.numberRanges.Count > 0)
            {
                this.queryFilterTypes.Add(FilterType.Is);
                this.numberRanges.Add(join.numberRanges[0]);
                return true;
            }
            else if (join.dateRanges != null && join.dateRanges.Count > 0)
            {
                this.queryFilterTypes.Add(FilterType.Is);
                this.dateRanges.Add(join.dateRanges[0]);
                return true;
            }

            // Each loop adds only the first value not already present and returns. notQuerys holds
            // only true and false, so it can grow by at most two distinct values this way.
            foreach (string text in join.texts)
            {
                if (!this.texts.Contains(text))
                {
                    this.texts.Add(text);
                    this.queryFilterTypes.Add(FilterType.Is);
                    return true; // assume small combination queries
                }
            }
            foreach (bool numq in join.notQuerys)
            {
                if (!this.notQuerys.Contains(numq))
                {
                    this.notQuerys.Add(numq);
                    return true; // assume small combination queries
                }
            }
            // DateRange is a struct, so Contains compares start, end and notCheck by value.
            foreach (DateRange daterange in join.dateRanges)
            {
                if (!this.dateRanges.Contains(daterange))
                {
                    this.dateRanges.Add(daterange);
                    return true; // assume small combination queries
                }
            }
            return false;
        }
     
        void ExtractNumberRanges()
        {
        }

        /// <summary>
        /// True only when one of the texts is AllMatchText exactly.
        /// </summary>
        public bool AllMatch()
        {
            // The null-conditional call and "== true" make a null Texts list return false instead
            // of throwing.
            return Texts?.Contains(AllMatchText) == true;
        }
        /// <summary>
        /// Uses the same rendering as QueryAsText, so only the first criterion appears.
        /// </summary>
        public override string ToString()
        {
            return QueryAsText;
        }

        public string ToXML()
        {
            // Serialization goes through Slabxml.ReadWriteSlabtricks with convertUnitsOut set to
            // true.
            return Slabxml.ReadWriteSlabtricks.WriteSlabtributeQuery(this, convertUnitsOut:true);
        }

        /// <summary>
        /// List.Sort reorders the stored list itself, not a copy. After this getter is read,
        /// NumberRanges and NumberRange (index 0) follow ascending min order.
        /// </summary>
        [XmlIgnore()] public List<NumericRange> SortedNumericRanges {
            get
            {
                var ranges = NumberRanges;
                ranges.Sort((x, y) => x.min.CompareTo(y.min));
                return ranges;
            }
        }
        /// <summary>
        /// Sorts the stored date list in place by start date, which changes which range Date reads
        /// from index 0.
        /// </summary>
        [XmlIgnore()]
        public List<DateRange> SortedDateRanges {
            get
            {
                var ranges = DateRanges;
                ranges.Sort((x, y) => x.start.CompareTo(y.start));
                return ranges;
            }
        }

        public List<NumericRange> NumberRanges { get { return numberRanges; } set { numberRanges = value; } }
        List<NumericRange> numberRanges;
        public List<DateRange> DateRanges { get { return dateRanges; } set { dateRanges = value; } }
        List<DateRange> dateRanges;

        /// <summary>
        /// Holds one negation flag per criterion. Entry 0 decides the "Not" prefix in QueryAsText.
        /// </summary>
        public List<bool> NotQuerys { get { return notQuerys; } set { notQuerys = value; } }
        List<bool> notQuerys;

        /// <summary>
        /// Appends one flag without adding a range, unlike AddNumberRange and AddDateRange.
        /// </summary>
        void AddNotQuery(bool notQuery)
        {
            this.notQuerys.Add(notQuery);
        }

        /// <summary>
        /// Whether a range is matched as given or negated.
        /// </summary>
        public enum RangeNotCheck { IS, NOT }

        /// <summary>
        /// The constructor sets only min and max, so notCheck keeps its default value, IS. Min and
        /// Max are read-only views of the public fields.
        /// </summary>
        public struct NumericRange
        {
            public double min;
            public double max;
            public RangeNotCheck notCheck;

            public double Min => min;
            public double Max => max;

            public NumericRange(double min, double max)
            {
                this.min = min;
                this.max = max;
            }
        }

        /// <summary>
        /// As with NumericRange, notCheck defaults to IS. DateMin and DateMax wrap the fields as
        /// nullable values but are never null.
        /// </summary>
        public struct DateRange
        {
            public System.DateTime start;
            public System.DateTime end;
            public RangeNotCheck notCheck;

            public System.DateTime? DateMin => start;
            public System.DateTime? DateMax => end;

            public DateRange(System.DateTime start, System.DateTime end)
            {
                this.start = start;
                this.end = end;
            }
        }
    }
}
