namespace ServiceContracts
{
    public class UserManagement
    {
        /// <summary>
        /// The database argument is not stored, so no call below touches it.
        /// </summary>
        public UserManagement(GallevanDBDataContext database)
        {
        }

        public System.Collections.Generic.List<string> GetUsers()
        {
            // Returns null, not an empty list; callers must check before enumerating.
            return default(System.Collections.Generic.List<string>);
        }
        public System.Collections.Generic.List<string> GetDBUsers()
        {
            return default(System.Collections.Generic.List<string>);
        }


        /// <summary>
        /// Always reports success without creating anything.
        /// </summary>
        public bool AddUser(string username, string password, string role)
        {
            return true;
        }

        public bool DeleteUser(string username)
        {
            return true;
        }

        class UserData
        {
            public string Name { get; set; }
            public string Role;
        }
    }
}
