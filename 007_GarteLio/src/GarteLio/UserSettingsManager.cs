namespace GarteLio
{
    /// <summary>
    /// The settings of the user running the program.
    /// </summary>
    public class UserSettingsManager
    {
        public static UserSettingsManager Instance { get; } = new UserSettingsManager();

        public UserSettings UserSettings { get; } = new UserSettings();
    }

    public class UserSettings
    {
        /// <summary>
        /// Whether extra drawing and logging for debugging is done; off unless the user turns it on.
        /// </summary>
        public bool LogDebugging { get; set; }
    }
}
