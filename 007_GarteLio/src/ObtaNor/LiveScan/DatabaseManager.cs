using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using TelbeRo;
using PelleVio;
using NWDClasslib;
using static ObtaNor.AppConstants;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Manages database connections for live scanning
    /// </summary>
    public class DatabaseManager
    {
        private readonly string _connectionString;
        internal bool ServerConnected { get; set; } = false;
        /// <summary>
        /// While true, IsServerConnected returns true without probing and never raises
        /// ConnectionStateChanged.
        /// </summary>
        public bool DisableServerDetection { get; set; } = true;

        public event Action<bool> ConnectionStateChanged;
        
        public DatabaseManager(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Execute a database operation using the standard Gallevan SQL pattern
        /// </summary>
        /// <param name="action">Database operation to execute</param>
        /// <param name="timeout">Connection timeout in seconds</param>
        public void WithDatabase(Action<SqlConnection, SqlCommand> action, int timeout = 15)
        {
            // The connection and command are disposed when the action returns, so the action must
            // not keep or use them afterwards.
            using var opener = new SQLConnectionOpener();
            opener.Open(_connectionString, typeof(SqlConnection));
            using var connection = opener.Connection as SqlConnection;
            // The command is bound to the opener's transaction when there is one. Nothing here
            // commits it.
            using var command = new SqlCommand(string.Empty, connection, opener.Transaction as SqlTransaction);
            action(connection, command);
        }

        /// <summary>
        /// Async version of database operation for background processing
        /// </summary>
        /// <param name="action">Database operation to execute</param>
        /// <param name="operation">Operation name for error handling</param>
        public async Task WithDatabaseAsync(Func<SqlConnection, SqlCommand, Task> action, string operation = null)
        {
            using var opener = new SQLConnectionOpener();
            opener.Open(_connectionString, typeof(SqlConnection));
            
            var transaction = opener.Transaction as SqlTransaction;
            // The action gets a command that shares the opener's transaction. The opener is
            // disposed only after the awaited action finishes.
            await action(opener.Connection as SqlConnection, new SqlCommand(string.Empty, opener.Connection as SqlConnection, transaction));
        }

        /// <summary>
        /// Execute a database operation and return result
        /// </summary>
        /// <param name="command">SQL command to execute</param>
        /// <param name="text">Query text</param>
        /// <returns>Number of rows affected</returns>
        public async Task<int> ExecuteCommandAsync(SqlCommand command, string text)
        {
            // Overwrites any text already on the command, so one command can be reused for several
            // statements.
            command.CommandText = text;
            return await command.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// Get list of values from a query
        /// </summary>
        /// <param name="query">SQL SELECT query</param>
        /// <returns>List of string values</returns>
        public List<string> GetListFromQuery(string query)
        {
            var result = new List<string>();
            var schema = query;
            
            WithDatabase((connection, command) =>
            {
                command.CommandText = schema;
                using var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Use ordinal access for speed (column 0 is the value)
                    // Handle DBNull to avoid exceptions
                    if (!reader.IsDBNull(0))
                    {
                        // GetString requires column 0 to be a string type. Other column types
                        // throw here.
                        result.Add(reader.GetString(0));
                    }
                }
            });
            return result;
        }

        /// <summary>
        /// Check if server connection is available
        /// </summary>
        /// <returns>True if server is reachable</returns>
        public bool IsServerConnected()
        {
            if (DisableServerDetection)
                return true;
            
            bool isConnected = false;
            try
            {
                using var opener = new SQLConnectionOpener();
                // Appending timeout=2 keeps the probe to about two seconds instead of the default
                // connection timeout.
                opener.Open(_connectionString! + ";timeout=2", typeof(SqlConnection));
                opener.Close();
                isConnected = true;
            }
            catch
            {
                // Any failure to open counts as unreachable, whatever its cause.
                isConnected = false;
            }

            // Check if state changed and fire event
            if (isConnected != ServerConnected)
            {
                // The event fires only on a change. ServerConnected starts false, so the first
                // successful probe raises it with true.
                ServerConnected = isConnected;
                ConnectionStateChanged?.Invoke(isConnected);
            }

            return isConnected;
        }

        /// <summary>
        /// Initialize database and load all required data
        /// </summary>
        /// <returns>DatabaseInitializationResult with all loaded dropdown data</returns>
        /// <exception cref="Exception">Throws exception if critical components fail to load</exception>
        public DatabaseInitializationResult InitializeDatabase()
        {
            var result = new DatabaseInitializationResult();
            
            WithDatabase((connection, command) =>
            {
                var databaseName = connection.Database;
                
                // Validate database context
                if (!DB_NAME.Equals(databaseName))
                {
                    // The comparison is ordinal and case-sensitive, so a name that differs only in
                    // case is rejected.
                    throw new Exception($"Could not connect to {DB_NAME} database. Connected to {databaseName} instead. Check network connection and confirm that Classlib is installed to the computer and correctly configured (Start » Programs » Sample Vendor » ConnectionConfig.Net).");
                }

                // Load username directly from database
                try
                {
                    var tempUser = new User(command);
                    result.Username = tempUser.Field("login_id")?.Trim() ?? "unknown";
                }
                catch (Exception ex)
                {
                    // If query fails, set username to unknown and exit operation
                    result.Username = "unknown";
                    // A username failure aborts the whole initialization. The partly filled result
                    // is never returned.
                    throw new Exception($"Critical error loading username from database: {ex.Message}");
                }
                
                // Load statuses - from VpSoftwareProp1 with SQL split trick like BillBack.cs
                string rawStatuses = VpSoftwareProp.ScanStatusOptions;
                // STRING_SPLIT needs SQL Server compatibility level 130 or higher. Parts are not
                // trimmed, so "A, B" yields "A" and " B".
                result.Statuses = @"SELECT [value] FROM STRING_SPLIT(@csv, ',')".GetListFromQuery(command, new { csv = rawStatuses });
                
                // Load inventory views exactly like InventoryViewer does
                var aPlu = new IBucketDescriptor();
                aPlu.Fields.BucketSet = @"plu_maintenance_vp";
                aPlu.Fields.SortFieldOne = @"plu_maintenance_vp:plu_format";
                aPlu.SortOrderOne = BucketDescriptor.SortOrders.Ascending;
                // Only rows whose force_inactive is N become views.
                aPlu.AddCondition(@"", @"[plu_maintenance_vp:force_inactive]", BucketDescriptor.ConditionOperators.EqualTo, @"N", BucketDescriptor.ConditionConcatenators.None, false, @"+");
                var buckets = new PluMaintenanceBucketCollection(command, aPlu);
                
                // This sentinel is always index 0, ahead of every loaded view.
                result.InventoryViews = new List<string> { "(ALL VIEWS)" }; // Add all-views option first
                
                // Find the field name that NWD classlib uses for PLU format
                foreach (var strKey in buckets.Tokens.Keys)
                {
                    // Token keys are matched case-insensitively, so the casing of the key in the
                    // collection does not matter.
                    if (strKey.Equals(@"plu_maintenance_vp:plu_format", StringComparison.CurrentCultureIgnoreCase))
                    {
                        string strField = buckets.Tokens[strKey].ToString();
                        
                        // Get unique values for each bucket row exactly like InventoryViewer
                        foreach (string resultItem in buckets.GetTokenValues(@"", command, strField, true))
                        {
                            string displayVal = resultItem?.Trim() ?? "";
                            // Null or whitespace-only values are skipped, so the list never holds
                            // blank views.
                            if (!string.IsNullOrEmpty(displayVal))
                            {
                                result.InventoryViews.Add(displayVal);
                            }
                        }
                    }
                }
            });
            
            return result;
        }
    }
}
