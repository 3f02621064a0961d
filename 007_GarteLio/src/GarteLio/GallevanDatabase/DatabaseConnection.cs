namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// The connection string of the current database connection (PublicSettings.CurrentConnection).
    /// </summary>
    public static class DatabaseConnection
    {
        public static string GallevanConnectionString => GetConnectionString();

        public static string GetConnectionString()
        {
            return PublicSettings.CurrentConnection?.Connection.ConnectionString;
        }
    }
}
