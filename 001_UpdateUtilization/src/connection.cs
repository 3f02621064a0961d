/*
 * Supplies one shared SQL Server connection string for the Utilization catalog.
 */
namespace UpdateUtilization
{
    static class connection
    {
        /// <summary>
        /// Public and not readonly, so any code can reassign it; connect timeout is 30 seconds.
        /// </summary>
        public static string ConnectionString = @"Data Source=db-server.example;Initial Catalog=Utilization;Persist Security Info=True;User ID=<db-user>;Password=<db-password>;Connect Timeout=30";
    }
}
