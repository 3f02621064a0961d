namespace GarteLio
{
    /// <summary>
    /// The user's drawing preferences.
    /// </summary>
    public class Preferences
    {
        public static Preferences Me { get; } = new Preferences();

        /// <summary>
        /// Whether end points are offered as snap points.
        /// </summary>
        public bool EndpointSnap { get; set; } = true;
    }
}
