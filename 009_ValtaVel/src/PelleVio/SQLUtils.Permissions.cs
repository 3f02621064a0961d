namespace PelleVio
{
    public static partial class SQLUtils
    {
        /// <summary>
        /// The permissions a login holds on the database (JobManagement's CustomerForm keeps one).
        /// </summary>
        public class Permissions
        {
        }
    }
}
