using System.Data.SqlClient;
using GarteLio.GallevanDatabase;

namespace ObtaNor
{
    /// <summary>
    /// Constants of the live scan.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// The database the live scan works in: the one the current connection names. A connection that
        /// lands in another database is refused.
        /// </summary>
        public static string DB_NAME => new SqlConnectionStringBuilder(DatabaseConnection.GetConnectionString() ?? string.Empty).InitialCatalog;
    }
}
