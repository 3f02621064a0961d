namespace ServiceContracts
{
    public class UserManagement
    {
        private readonly GallevanDBDataContext database;

        public UserManagement(GallevanDBDataContext database)
        {
            this.database = database;
        }

        /// <summary>
        /// The users of the program: the database's users through SSAdmin.GetUsers.
        /// </summary>
        public System.Collections.Generic.List<string> GetUsers()
        {
            return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(database.GetUsers(), user => user.Name));
        }

        /// <summary>
        /// Every SQL or Windows user of the database.
        /// </summary>
        public System.Collections.Generic.List<string> GetDBUsers()
        {
            return System.Linq.Enumerable.ToList(database.ExecuteQuery<string>("SELECT [name] FROM sys.database_principals WHERE [type] IN ('S', 'U') ORDER BY [name]"));
        }

        /// <summary>
        /// A login and database user of that name and password, in the role; false when the server
        /// refuses. The names come as parameters and the server quotes them.
        /// </summary>
        public bool AddUser(string username, string password, string role)
        {
            try
            {
                database.ExecuteCommand("DECLARE @sql nvarchar(max) = N'CREATE LOGIN ' + QUOTENAME({0}) + N' WITH PASSWORD = ' + QUOTENAME({1}, CHAR(39)) + N'; CREATE USER ' + QUOTENAME({0}) + N' FOR LOGIN ' + QUOTENAME({0}) + N'; ALTER ROLE ' + QUOTENAME({2}) + N' ADD MEMBER ' + QUOTENAME({0}); EXEC sp_executesql @sql", username, password, role);
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex, "AddUser", LogEntryType.Error, false, null);
                return false;
            }
        }

        public bool DeleteUser(string username)
        {
            try
            {
                database.ExecuteCommand("DECLARE @sql nvarchar(max) = N'DROP USER ' + QUOTENAME({0}) + N'; DROP LOGIN ' + QUOTENAME({0}); EXEC sp_executesql @sql", username);
                return true;
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex, "DeleteUser", LogEntryType.Error, false, null);
                return false;
            }
        }

        class UserData
        {
            public string Name { get; set; }
            public string Role;
        }
    }
}
