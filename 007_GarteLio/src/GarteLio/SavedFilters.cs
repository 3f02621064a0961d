/*
 * Keeps a list of named filter sets stored as one XML value under a fixed user-data key. The
 * constructor reads and deserializes that value, using the optional file helper if one is given
 * and the storage's own serializer otherwise. It starts from an empty list when no record exists
 * or deserializing throws. It then drops entries named "Blank Default" and "Last filter" and
 * appends a fresh empty "Last filter", so exactly one such entry ends the list. AddFilterSet
 * changes the list in memory only; Save serializes it the same way and writes it back under the
 * same key.
 */
namespace GarteLio
{
    using System;
    using System.Collections.Generic;

    public class SavedFilters
    {
        public List<SavedFilterSet> FilterList { get; set; }

        public const string strLastFilter = "Last filter";

        /// <summary>
        /// Supports foreach over the filters. A null or empty list is replaced by one holding a
        /// single SavedFilterSet whose fields are all null, which ToString shows as the
        /// improperly-loaded text; this changes FilterList, so a later Save stores that entry.
        /// </summary>
        public IEnumerator<SavedFilterSet> GetEnumerator()
        {
            if (FilterList == null || FilterList.Count == 0)
            {
                FilterList = new List<SavedFilterSet>();
                FilterList.Add(new SavedFilterSet());
            }
            return FilterList.GetEnumerator();
        }

        /// <summary>
        /// The one key used for both loading and saving; filters stored under any other key are not
        /// read.
        /// </summary>
        private static string GetKey()
        {
            return "SavedFilter";
        }
        private PelleVio.FileHelper fileHelper;

        private UserDataStorage userDataStorage;

        private ServiceContracts.UserData LoadData()
        {
            return userDataStorage.RetrieveUserData(GetKey());            
        }

        public SavedFilters(ServiceContracts.GallevanDBDataContext database, PelleVio.FileHelper helper = null)
        {
            userDataStorage = new UserDataStorage(database);
            fileHelper = helper;

            ServiceContracts.UserData ud = userDataStorage.RetrieveUserData(GetKey());
            
            if (ud == null)
            {
                this.FilterList = new List<SavedFilterSet>();
            }
            else
            {
                // Any exception while deserializing discards the stored filters for this session;
                // the stored record itself stays until Save overwrites it.
                try
                {
                    FilterList = helper != null ? helper.DeserializeXML(
                      typeof(List<SavedFilterSet>), ud.XmlDoc) as List<SavedFilterSet>
                      : userDataStorage.DestoreXmlSerializeString(ud.XmlDoc, typeof(List<SavedFilterSet>)) as List<SavedFilterSet>;
                }
                catch (Exception e)
                {
                    this.FilterList = new List<SavedFilterSet>();
                }
                
            }
      
            // Remove blank defaults
            FilterList.RemoveAll(item => item.Name == "Blank Default");
 
            // Remove old filter
            FilterList.RemoveAll(item => item.Name == "Last filter");

            // Ensure that there is now one instance of strLastFilter
            if (FilterList.Exists(item => item.Name == strLastFilter) == false)
            {
                FilterList.Add(new SavedFilterSet() { Name = strLastFilter, Queries = new List<SlabtributeQuery>(),
                    SqlQuery = "" });
            }

        }

        public void Save()
        {
            // Uses the same serializer choice as the constructor. If serializing or storing fails,
            // the error reaches the caller and the stored value is left as it was.
            string xmlString = fileHelper != null ? fileHelper.SerializeXML(typeof(List<SavedFilterSet>), FilterList)
                : userDataStorage.StoreXmlSerializeString(FilterList, FilterList.GetType());

            userDataStorage.AssertByKey(GetKey(), xmlString);
        }


        public class SavedFilterSet
        {
            public string Name;
            public List<SlabtributeQuery> Queries;
            public string SqlQuery;

            public override string ToString()
            {
                return string.IsNullOrEmpty(Name) ? "Improperly Loaded Filter.  Null Name" : Name;
            }
        }

        /// <summary>
        /// Example: from [A, Last filter, B], adding C gives [A, B, C, Last filter] and returns
        /// true, while then adding a new A gives [B, C, Last filter, A] and returns false, leaving
        /// the Last filter entry untouched.
        /// </summary>
        public bool AddFilterSet(SavedFilterSet filter)
        {
            if (FilterList == null)
            {
                FilterList = new List<SavedFilterSet>();
            }

            // Remove old filters and append to end of list
            if (FilterList.Exists(item => item.Name == filter.Name))
            {
                FilterList.RemoveAll(item => item.Name == filter.Name);
                FilterList.Add(filter);
                return false;
            }
                     
            // Remove last filter and reappend to end of list
            int loc = FilterList.FindIndex(item => item.Name == strLastFilter);
            if (loc >= 0)
            {
                FilterList.Remove(FilterList[loc]);
            }
            SavedFilterSet lastFilter = new SavedFilterSet();
            lastFilter.Name = strLastFilter;
            string sqlquery = null;
            // Taken before AddToFront below changes filter.Queries, so the rebuilt Last filter is
            // made from the queries as passed in, not from the list with the added entry.
            lastFilter.Queries = filter.Queries.CloneLocal(out sqlquery);

            // Only the stored filter gets this leading query with Operator "{" and an empty
            // Parenthesis.
            SlabtributeQuery.AddToFront(filter.Queries, new SlabtributeQuery()
            {
                Operator = "{",
                Parenthesis = ""
            });
            // The filter is appended, then the rebuilt "Last filter", always at the end. The method
            // returns true for a name not already in the list.
            FilterList.Add(filter);
            FilterList.Add(lastFilter);

            return true;
        }
    }
}
