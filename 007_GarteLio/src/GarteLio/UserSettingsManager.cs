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

        /// <summary>
        /// The id of the slab template the template editor opens with (none at first).
        /// </summary>
        public string PreferredSlabTemplate { get; set; } = System.Guid.Empty.ToString();

        /// <summary>
        /// The icon last given to a slab template in the template editor.
        /// </summary>
        public System.Drawing.Bitmap defaultSlabTemplateImage { get; set; }
    }
}
