namespace GarteLio
{
    /// <summary>
    /// Checks on configuration values before they are taken.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// True for a non-empty string of at most maxLength characters.
        /// </summary>
        public static bool NonEmptyString(string value, int maxLength)
        {
            return !string.IsNullOrEmpty(value) && value.Length <= maxLength;
        }

        /// <summary>
        /// The profile of the user running the program.
        /// </summary>
        public static class GallevanProfile
        {
            public static UserSettings Settings => UserSettingsManager.Instance.UserSettings;
        }
    }
}
