namespace GarteLio.Models
{
    /// <summary>
    /// Strings of the package's resources; each is blank.
    /// </summary>
    public static class PackageResource
    {
        /// <summary>
        /// Label the slab manager overlay script draws beside "Do Not Move".
        /// </summary>
        public static string slab_manager_overlay_label => "";
    }
}
