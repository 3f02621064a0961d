using System.Collections.Generic;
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
        private GallevanDBDataContext slabtributeEntities;
        private SqlConnection slabtributeConnection;
        /// <summary>
        /// Maps a table name to its key column; only Slabs and JobItems have entries, so lookups
        /// for other tables need to handle a missing key.
        /// </summary>
        private static Dictionary<string, string> tableKeyFieldNames = new Dictionary<string, string>()
            {
                {"Slabs", "SlabID"},
                {"JobItems", "JobItemID"}
            };
        /// <summary>
        /// Static, so table names can be listed without creating an accessor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public List<string> LoadTableNames() {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DatabaseAccessor(GallevanDBDataContext slabtributeEntities, System.Data.SqlClient.SqlConnection slabtributeConnection) {
        }

        /// <summary>
        /// Gives the name of the acknowledgement procedure paired with the given procedure;
        /// BuildAckProcedure takes that name as input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetAckProcedureName(string procedureName) {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string BuildAckProcedure(string ackProcedureName, TriggeredProcedure procedure) {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Refresh()
        {

        }

        /// <summary>
        /// Returns true for every table name, including unknown ones.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TableExists(string tableName)
        {
            return true;
        }
    }
}
