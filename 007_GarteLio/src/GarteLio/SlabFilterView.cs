/*
 * Builds a named slab filter view from a database row that gives a schema. It reads that schema's
 * column names over the supplied SQL connection and uses them to decide which slabtribute
 * definitions are enabled and which get autocomplete queries. The constructor does all loading.
 * Without a schema, the view has no enabled fields and no queries. ToString joins the queries, and
 * ViewDisplayName derives a short label from the name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using GarteLio.Slabtributes;
using System.Runtime.CompilerServices;

namespace GarteLio
{
    public sealed partial class SlabFilterView : IDisposable
    {
        SqlConnection _SqlConnection;
        /// <summary>
        /// Built in the constructor. LoadViewEnabledFields removes the status definitions from it
        /// and may add back one ID 13 definition.
        /// </summary>
        readonly List<SlabtributeDef> _SlabtributeDefSet;
        List<SlabtributeDef> _enabledSlabtributes;
        string _Name;

        FilterType _type;
        List<SlabtributeDef> displayGroupItems;
        string _schema;

        public string Description { get; set; }

        public FilterType ViewType { get => _type; set => _type = value; }
        public string Schema => _schema;

        public List<SlabtributeDef> EnabledSlabtributes { get => _enabledSlabtributes; set => _enabledSlabtributes = value; }
        public string Name { get => _Name; set => _Name = value; }
        public List<SlabtributeQuery> Queries { get => _selectedQueryParts; set => _selectedQueryParts = value; }

        private class QueryPart
        {
            private string _hierarchy;
            private string _query;

            public string Hierarchy { get => _hierarchy; set => _hierarchy = value; }
            public string Query { get => _query; set => _query = value; }
        }
        /// <summary>
        /// Created before LoadViewEnabledFields runs, because that method appends to it.
        /// </summary>
        List<SlabtributeQuery> _selectedQueryParts;
        bool _disposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlabFilterView(ServiceContracts.GallevanDBDataContext database, string name, SqlConnection sqlConnection, SlabtributeDefinitionSet sds, FilterType type)
        {
            // The name is trimmed before the filter row lookup, so " Stock " matches a row named
            // "Stock". A null name throws here.
            _Name = name.Trim();
            _type = type;

            _SqlConnection = sqlConnection;

            var view = database.defs_SlabtributesFilters.FirstOrDefault(c => c.name == _Name);
            // Without a matching filter row _schema stays null, and the view loads no fields.
            if (view != default)
            {
                _schema = view.schema;
            }

            // Drops definitions with ID below -1 or with Status 5 before they are grouped into the
            // working set.
            _SlabtributeDefSet = SlabtributeDefinitionSet.GenerateSetsFromGroups(sds.Where(c => c.ID >= -1 && !(c.Status == 5)));

            _selectedQueryParts = new List<SlabtributeQuery>();

            if (_schema != null)
            {
                LoadViewEnabledFields();
            }
            else
            {
                _enabledSlabtributes = new List<SlabtributeDef>();
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            // Each query is followed by one space, so two queries give "q1 q2 " and no queries
            // give an empty string.
            foreach (var item in _selectedQueryParts)
            {
                sb.Append(item);
                sb.Append(' ');
            }
            return sb.ToString();
        }

        public string ViewDisplayName
        {
            get
            {
                var trimmedName = _Name;

                var trimParts = new string[] { "filter", "analysis" };

                foreach (var trimPart in trimParts)
                {
                    // The search is case-sensitive. The name is cut from the first match to its
                    // end, so "Slabsfilter" becomes "Slabs", while "Slabs Filter" is unchanged.
                    var trim = trimmedName.IndexOf(trimPart);
                    if (trim >= 0)
                    {
                        trimmedName = trimmedName.Remove(trim);
                    }
                }
                return trimmedName;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void LoadViewEnabledFields()
        {
            // The first character of the trimmed schema is replaced by "vs", so a schema "xABC" is
            // searched as "vsABC". It is passed as a LIKE parameter, so wildcards in it still
            // match.
            var schema = $"vs{_schema.Trim().Remove(0, 1)}";

            var query = "SELECT c.COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS c WHERE c.TABLE_SCHEMA LIKE @schema;";
            var cmd = _SqlConnection.CreateCommand();
            cmd.CommandText = query;
            cmd.Parameters.AddWithValue("@schema", schema);

            var dr = cmd.ExecuteReader();
            var fieldSet = new List<string>();
            while (dr.Read())
            {
                fieldSet.Add(dr.GetValue(0).ToString());
            }
            dr.Close();

            var statusTypes = SlabtributeDefinitionSet.GetStatusDefs();
            // Status definitions and the ID 13 definitions are captured before the status
            // definitions are removed from the working set, so status definitions never get
            // autocomplete queries.
            var statusItems = _SlabtributeDefSet.Where(c => statusTypes.Contains(c.DISPLAY)).ToList();

            var invStatusItems = _SlabtributeDefSet.Where(c => c.ID == 13).ToList();
            _SlabtributeDefSet.RemoveAll(c => statusTypes.Contains(c.DISPLAY));

            var t = new List<SlabtributeQuery>();
            foreach (var item in _SlabtributeDefSet)
            {
                if (fieldSet.Contains(item.DatabaseRule))
                {
                    var dd = new QueryPart();

                    dd.Query = item.Display.Replace(" ", string.Empty);
                    dd.Hierarchy = item.Hierarchy;

                    // The hierarchy is split on '|' and empty segments are dropped, so "a||b|"
                    // gives the path a, b.
                    t.Add(new SlabtributeQuery(item, Models.SqlQueryTemplates.AutoComplete, dd.Hierarchy.Split('|').Where(c => c.Length > 0), 1));
                }
            }
            _selectedQueryParts.AddRange(t);

            _enabledSlabtributes = _SlabtributeDefSet.Where(c => fieldSet.Any(cc => cc == c.DatabaseRule)).ToList();

            // Orders the enabled definitions by Display with the culture-aware string comparison.
            _enabledSlabtributes.Sort((a, b) => a.Display.CompareTo(b.Display));

            Predicate<SlabtributeDef> matchingBehavior = def =>
            {
                return SlabtributeDef.TagExclusions.Contains(def.Display);
            };

            // When no enabled definition is in TagExclusions, the connection reference is dropped
            // and none of the grouping or status filtering below runs.
            if (_enabledSlabtributes.Exists(matchingBehavior) == false)
            {
                _SqlConnection = null;
            }
            else
            {
                var gst = _SlabtributeDefSet.Where(c => c.Parent == 5);

                // add the grouping options

                var fst = gst.Where(c => { var status = (StockType)c.ID; return true; });
                // The filter lets every Parent 5 definition through, so displayGroupItems holds
                // all of them.
                displayGroupItems = fst.ToList();
                _enabledSlabtributes.AddRange(displayGroupItems);
                _enabledSlabtributes.AddRange(fst);

                var invStatusItem = invStatusItems.GetEnumerator();
                // Only the first ID 13 definition captured earlier is added back to the working
                // set.
                if (invStatusItem.MoveNext())
                {
                    _SlabtributeDefSet.Add(invStatusItem.Current);
                }

                // A lazy query. It reads the working set when enumerated at the Except below,
                // after the ID 13 definition has been added.
                var notExculudedSlabtributes = _SlabtributeDefSet.Where(c => SlabtributeDef.StatusExcludedList.Contains(c.Display) == false);
                var statussesPast = statusItems.Where(c => SlabtributeDef.StatusExcludedList.Contains(c.Display) == false);

                // remove product classes from consideration
                statussesPast = statussesPast.Where(c => c.Parent != 4 && c.Whitelist.Contains(4) == false);

                var excludes = _SlabtributeDefSet.Where(c => SlabtributeDef.TagExclusions.Contains(c.Display));
                {
                    Func<SlabtributeDef, bool> exclude = c =>
                    {
                        // Keeps status definitions that are not grouping options (Parent 5) and
                        // are not themselves tag-excluded definitions.
                        return c.Parent != 5 && excludes.Contains(c) == false;
                    };
                    statussesPast = statussesPast.Where(exclude);
                }

                // Takes the qualifying status definitions out of the set that will be removed, so
                // those definitions are not stripped from the enabled list.
                notExculudedSlabtributes = notExculudedSlabtributes.Except(statussesPast.ToList(), new SlabtributeDef.Comparer());

                // Except yields distinct elements under the Comparer, so the grouping definitions
                // appended twice above survive at most once. Any enabled definition matching an
                // item in the removal set is dropped.
                _enabledSlabtributes = _enabledSlabtributes.Except(notExculudedSlabtributes.ToList(), new SlabtributeDef.Comparer()).ToList();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Delete()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool DeleteFilterDefinitionFromDB()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveQueryFilter()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            // Only Internal filters reach the save path; other types do nothing.
            switch(_type)
            {
                case FilterType.Internal:
                    SaveQueryFilter();
                    break;
                default:
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
        }

        public bool Disposed => _disposed;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(bool disposing)
        {
            // Only sets the flag read by Disposed; the SQL connection is left untouched.
            if (_disposed == false)
            {
                _disposed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsAccessible(SlabtributeDef item)
        {
            var access = true;

            switch (_type)
            {
                case FilterType.Internal:
                    break;
                case FilterType.Inventory:
                    break;
                case FilterType.SlabManagement:
                    break;
                case FilterType.StockManagement:
                    break;
                default:
                    break;
            }
            return access;
        }
    }
}
