/*
 * Reads the change history of one database row through the sp_GetRecordHistory stored procedure
 * and turns it into a list of Activity entries, ordered by timestamp, each saying which property
 * changed, from what, to what and by whom. The History getter drives the work on first read.
 * GetRecords fills a DataTable and reshapes it into a header list followed by one text list per
 * history row. ProcessRecords then compares each row with the one before it, column by column. The
 * result is cached in m_history, so the history query runs once per instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace GarteLio
{
    /// <summary>
    /// Retrieves and parses the history log for a row of data
    /// </summary>
    public class HistoryLog
    {
        /// <summary>
        /// The same connection serves the history procedure in GetRecords and the descriptor
        /// lookups in ProcessRecords; this class never opens or disposes it.
        /// </summary>
        SqlConnection m_sqlCon;

        // Table identifiers
        Guid m_uniqueID;
        string m_table;

        List<Activity> m_history;

        /// <summary>
        /// Only stores the identifiers; nothing touches the database until History is read.
        /// </summary>
        public HistoryLog(SqlConnection sqlCon, string table, Guid uniqueID)
        {
            m_sqlCon = sqlCon;

            m_uniqueID = uniqueID;
            m_table = table;
        }

        /// <summary>
        /// Processes the fetched records
        /// </summary>
        public List<Activity> History
        {
            get
            {
                // Process the records if not already done
                if (m_history == null)
                {
                    // Both steps run on the first read; if either throws, m_history stays null and
                    // the next read tries again.
                    m_history = this.ProcessRecords(this.GetRecords());
                }

                return m_history;
            }
        }

        private static void ParseCommand(List<List<object>> a, string b)
        {
        }

        private static void ParseCommand(List<Activity> a, string b)
        {
        }

        /// <summary>
        /// Fetches a flat record from the history log
        /// </summary>
        private List<List<object>> GetRecords()
        {
            // Command to get the records
            SqlCommand command = new SqlCommand("sp_GetRecordHistory", m_sqlCon);
            command.CommandType = CommandType.StoredProcedure;
            // CommandTimeout is in seconds, so 3000 allows the procedure fifty minutes.
            command.CommandTimeout = 3000;

            command.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier) { Value = m_uniqueID });
            command.Parameters.Add(new SqlParameter("@TableName", SqlDbType.VarChar) { Value = m_table });


            // Load the data to a data table
            SqlDataAdapter adapter = new SqlDataAdapter(command);
            var tbl = new System.Data.DataTable();
            // Fill opens the connection if it is closed and returns it to its earlier state
            // afterwards.
            adapter.Fill(tbl);

            // Transpose the data into a 2D array with each column (first index) being a collection of states and each row being a collection of column attributes (first two being the entry # and column name);
            var records = new List<List<object>>();

            // With no rows the list is returned without even a header, and ProcessRecords treats
            // that as nothing to report because it needs at least two entries.
            if (tbl.Rows.Count == 0)
            {
                return records;
            }

            // Cells holding several values separate them with this marker; pieces are split on it
            // and empty pieces are dropped.
            string[] breakChar = new string[] { "#`#" };

            // Runs one extra pass: index 0 builds the header and index i reads table row i - 1, so
            // records ends with Rows.Count + 1 entries.
            for (int i = 0; i < tbl.Rows.Count + 1; i++)
            {
                // Header names come only from column 1 of the first table row, after the literal
                // "Entry #".
                if (i == 0)
                {
                    // Column headers
                    records.Add(new List<object>() { "Entry #" });

                    // Get original column names
                    records[0].AddRange(tbl.Rows[0].ItemArray[1].ToString().Split(breakChar, StringSplitOptions.RemoveEmptyEntries));
                }
                else
                {
                    // Each cell becomes text, is split on the marker and rejoined with ", ", so
                    // "A#`#B" becomes "A, B" and a cell holding only the marker becomes an empty
                    // string.
                    records.Add(tbl.Rows[i - 1].ItemArray.Select(x => x.ToString().Split(breakChar, StringSplitOptions.RemoveEmptyEntries)).Select(x => string.Join(", ", x).ToString()).ToList<object>());
                }
            }

            return records;
        }

        /// <summary>
        /// Process all database records into an activity log
        /// </summary>
        private List<Activity> ProcessRecords(List<List<object>> records)
        {
            List<Activity> activity = new List<Activity>();

            // Needs the header plus at least one data row.
            if (records.Count < 2)
            {
                return activity;
            }

            // Find column indexes
            int dateChangedIndex = records[0].IndexOf("DateChanged");
            // The header must contain DateChanged, ChangedBy and "Last command"; a missing name
            // gives index -1, and the row lookups in the loop below then throw
            // ArgumentOutOfRangeException.
            int changedByIndex = records[0].IndexOf("ChangedBy");
            int sqlExecIndex = records[0].IndexOf("Last command");

            // Collects the header positions to compare, leaving out position 0, the three metadata
            // columns and the listed names.
            List<int> columnIndexes = new List<int>();
            for (int i = 0; i < records[0].Count; i++)
            {
                var columnName = records[0][i].ToString();

                // Do not add these columns to the activity
                if (columnName == "Quote" || columnName == "Priority" || columnName == "Equipment" || columnName == "ProdID" || columnName == "Printed" || columnName == "Complete" || columnName == "ActualWasteMaterial" || columnName == "DateDeleted"
                    || i == 0 || i == dateChangedIndex || i == changedByIndex || i == sqlExecIndex)
                {
                    continue;
                }

                columnIndexes.Add(i);
            }

            // Data row i + 1 is compared with row i; for the first data row From is empty, so any
            // non-empty tracked value is reported as a change.
            for (int i = 0; i < records.Count - 1; i++)
            {
                // DateTime.Parse uses the current culture and throws on text it cannot read, which
                // ends the whole History read.
                DateTime DateChanged = DateTime.Parse(records[i + 1][dateChangedIndex].ToString());
                string ChangedBy = records[i + 1][changedByIndex].ToString();
                string Command = records[i + 1][sqlExecIndex].ToString();

                // Check if record was deleted
                if (DateChanged.Date == Utilities.GetNullDateTimeValue().Date)
                {
                    // A row dated on the day of Utilities.GetNullDateTimeValue yields only a
                    // DateDeleted entry with that column's value; column comparison and command
                    // parsing are skipped for it.
                    activity.Add(new Activity()
                    {
                        Timestamp = DateChanged,
                        Property = "DateDeleted",
                        From = "",
                        To = records[i + 1][records[0].IndexOf("DateDeleted")].ToString(),
                        User = ChangedBy
                    });

                    continue;
                }
                if (Command.Contains("Command: UPDATE")
                    && Command.Contains("update")
                    && Command.Contains("where")
                    && Command.Contains("['DateDeleted'],'N/A')")
                    )
                {
                    // An UPDATE command matching all four fragments yields one Done entry whose
                    // From and To both hold this row's Done value, and the row's other columns are
                    // not compared.
                    activity.Add(new Activity()
                    {
                        Timestamp = DateChanged,
                        Property = "Done",
                        From = records[i + 1][records[0].IndexOf("Done")].ToString(),
                        To = records[i + 1][records[0].IndexOf("Done")].ToString(),
                        User = ChangedBy
                    });
                    continue;
                }

                // Look through all of the other columns to identify changes
                foreach (var item in columnIndexes)
                {
                    string attribute = records[0][item].ToString();

                    var from = i == 0 ? "" : records[i][item].ToString();
                    var to = records[i + 1][item].ToString();

                    int hyphenIndex = 0;

                    // Check the range, flooring or cutback properties
                    if (attribute == "Range" ||
                        attribute == "FlooringWaste" ||
                        attribute == "Cutback" ||
                        attribute == "StreetPosition"
                        )
                    {
                        // These four columns are compared on raw text, and an unchanged value
                        // produces no entry.
                        if (from == to)
                        {
                            continue;
                        }
                        try
                        {
                            if(to.Contains("Cutback,"))
                            {
                                hyphenIndex = to.IndexOf('-');
                                // Takes hyphenIndex + 5 characters starting two before the first
                                // hyphen, then removes spaces; a hyphen at index 3 reads 8
                                // characters from index 1. If that range leaves the string,
                                // Substring throws and the catch below drops this column.
                                var val = ("" + to.Substring(hyphenIndex - 2, hyphenIndex + 5)).Replace(" ","");
                                activity.Add(new Activity()
                                {
                                    Timestamp = DateChanged,
                                    Property = attribute,
                                    From = from,
                                    To = val,
                                    User = ChangedBy
                                });
                            }
                            else if (to.Contains("Flooring,"))
                            {
                                // Flooring values are recorded whole, without extraction.
                                activity.Add(new Activity()
                                {
                                    Timestamp = DateChanged,
                                    Property = attribute,
                                    From = from,
                                    To = to,
                                    User = ChangedBy
                                });
                            }
                            else
                            {
                                hyphenIndex = to.IndexOf('-');
                                // Same extraction as the cutback branch, applied to Range,
                                // StreetPosition and any other value without the two prefixes.
                                var val = ("" + to.Substring(hyphenIndex - 2, hyphenIndex + 5)).Replace(" ", "");
                                activity.Add(new Activity()
                                {
                                    Timestamp = DateChanged,
                                    Property = attribute,
                                    From = from,
                                    To = val,
                                    User = ChangedBy
                                });
                            }
                        }
                        catch
                        {
                            // A failure skips only this column; the remaining columns of the row
                            // are still checked.
                            continue;
                        }
                    }
                    else
                    {
                        var tothis = "" + to;
                        // Translate job status codes into their descriptions
                        if (attribute == "JobStatus")
                        {
                            // Codes 0, 1 and 2 become readable text and any other value passes
                            // through; only To is translated, so From keeps the raw code.
                            switch (tothis)
                            {
                                case "0":
                                    tothis = "Not Started";
                                    break;
                                case "1":
                                    tothis = "In Progress";
                                    break;
                                case "2":
                                    tothis = "Completed";
                                    break;
                                default:
                                    break;
                            }
                        }
                        if (attribute == "Sref" || attribute == "Street")
                        {
                            // No Sref or Street property set against street items
                            continue;
                        }

                        // Query Descriptors
                        if (attribute == "Descriptors")
                        {
                            // For example "4, 7," yields IDs "4" and "7" and a query with @id0 and
                            // @id1; text with no IDs leaves To empty.
                            var descriptorIds = tothis.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => id.Trim()).ToList();
                            tothis = string.Empty;
                            if (descriptorIds.Count > 0)
                            {
                                // One parameter is generated per ID, so the ID text is never
                                // placed into the SQL string.
                                SqlCommand descCommand = new SqlCommand("SELECT UserCode FROM Descriptors WHERE DescriptorID in (" + string.Join(", ", descriptorIds.Select((id, index) => "@id" + index)) + ")", m_sqlCon);
                                for (int n = 0; n < descriptorIds.Count; n++)
                                {
                                    descCommand.Parameters.AddWithValue("@id" + n, descriptorIds[n]);
                                }
                                DataTable desc = new DataTable();
                                new SqlDataAdapter(descCommand).Fill(desc);
                                for (int x = 0; x < desc.Rows.Count; x++)
                                {
                                    // User codes are joined with no separator, in the order the
                                    // query returns them; IDs with no matching row add nothing.
                                    tothis += desc.Rows[x]["UserCode"].ToString();
                                }
                            }
                        }
                        // The test uses raw texts, so translating JobStatus or resolving
                        // Descriptors never creates or hides an entry on its own.
                        if (from != to)
                        {
                            activity.Add(new Activity()
                            {
                                Timestamp = DateChanged,
                                Property = attribute,
                                From = from,
                                To = tothis,
                                User = ChangedBy
                            });
                        }
                    }
                }

                // Parse the insert, update, and delete commands
                HistoryLog.ParseCommand(activity, Command);
            }

            // OrderBy is stable, so entries sharing a timestamp keep the column order in which
            // they were added.
            return activity.OrderBy(a => a.Timestamp).ToList();
        }

        /// <summary>
        /// One reported change to one property of the row, as produced by ProcessRecords.
        /// </summary>
        public class Activity
        {
            public DateTime Timestamp { get; set; }

            /// <summary>
            /// Property within the tab that has been recorded as changed
            /// </summary>
            public string Property { get; set; }

            /// <summary>
            /// The "old" / initial / starting value for the property. Empty for new records
            /// </summary>
            public string From { get; set; }

            /// <summary>
            /// The present/ final value for the property.
            /// </summary>
            public string To { get; set; }

            /// <summary>
            /// The user that created/edited the property
            /// </summary>
            public string User { get; set; }

            public string AdditionalInfo { get; set; }

            /// <summary>
            /// Sets additional info and returns the object.
            /// </summary>
            /// <param name="info"></param>
            /// <returns></returns>
            public Activity WithAdditionalInfo(string info)
            {
                // Returns the same instance so the call can be chained onto an object initializer.
                AdditionalInfo = info;
                return this;
            }
        }
    }
}
