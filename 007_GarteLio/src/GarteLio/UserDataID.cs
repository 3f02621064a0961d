/*
 * String constants naming the data directory's location, username and password.
 */
namespace GarteLio
{
    public static class UserDataID
    {
        public const string DataDirectoryLocation = "Data Directory";
        public const string DataDirectoryUsername = "Data Directory Username";
        public const string DataDirectoryPassword = "Data Directory Password";
    }
}
