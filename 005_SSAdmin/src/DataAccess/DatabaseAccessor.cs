/*
 * Wraps a data context and a SQL connection that the caller creates and passes in, and answers
 * questions about the database's tables and slab attribute definitions through that context. The
 * static table listing opens its own short-lived context on the current connection instead, so it
 * needs no instance. Two private helpers build the name and the CREATE PROCEDURE text of an
 * acknowledgement procedure for a triggered procedure.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;

using SSAdmin;
using ServiceContracts;
using System.Data.Linq.Mapping;
using PelleVio;
using GarteLio;
using System.Data.Common;
using RenveNex;
using System.DirectoryServices.ActiveDirectory;
using System.Data.Linq;

namespace DataAccess
{
    class DatabaseAccessor
    {
        /// <summary>
        /// Both fields come from the constructor; this class never creates or disposes them.
        /// </summary>
        private GallevanDBDataContext slabtributeEntities;
        private SqlConnection slabtributeConnection;
        /// <summary>
        /// Maps a table name to its key column; the default comparer makes the lookup
        /// case-sensitive.
        /// </summary>
        private static Dictionary<string, string> tableKeyFieldNames = new Dictionary<string, string>()
            {
                {"Slabs", "SlabID"},
                {"JobItems", "JobItemID"}
            };
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public List<string> LoadTableNames() {
            // Needs a current connection; the context is disposed once the list has been read.
            using (GallevanDBDataContext database = new GallevanDBDataContext(PublicSettings.CurrentConnection.ConnectionString)) {
                return database.ListTables();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DatabaseAccessor(GallevanDBDataContext slabtributeEntities, System.Data.SqlClient.SqlConnection slabtributeConnection) {
            this.slabtributeEntities = slabtributeEntities;
            this.slabtributeConnection = slabtributeConnection;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetAckProcedureName(string procedureName) {
            // In the procedure's own schema: Actions.Slabs_CreateRemnants gives
            // Actions.Ack_Slabs_CreateRemnants.
            int dot = procedureName.LastIndexOf('.');
            // With no dot, LastIndexOf gives -1, so the prefix is empty and "Slabs_Cut" becomes
            // "Ack_Slabs_Cut".
            return procedureName.Substring(0, dot + 1) + "Ack_" + procedureName.Substring(dot + 1);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string BuildAckProcedure(string ackProcedureName, TriggeredProcedure procedure) {
            // The acknowledgement runs the procedure for one row with the column and states it is
            // triggered by; a procedure body takes no parameters, so the texts are quoted.
            string Quote(string text) => text == null ? "NULL" : "N'" + text.Replace("'", "''") + "'";
            // Quote doubles embedded quotes and turns null into NULL: Column "Status", from null,
            // to "Cut" ends the text with "@id, N'Status', NULL, N'Cut'".
            return "CREATE PROCEDURE " + ackProcedureName + " @id uniqueidentifier AS EXEC " + procedure.ProcedureName + " @id, " + Quote(procedure.Column) + ", " + Quote(procedure.ComparisonFrom) + ", " + Quote(procedure.ComparisonTo);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Refresh()
        {
            // The next read of the definitions goes to the database again.
            slabtributeEntities.ClearCachedSlabtributeDefs();
        }

        /// <summary>
        /// Whether the database has a table of that name, in any case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TableExists(string tableName)
        {
            // The tables are listed again on every call; "slabs" matches a table "Slabs".
            return slabtributeEntities.ListTables().Contains(tableName, System.StringComparer.OrdinalIgnoreCase);
        }
    }
}
