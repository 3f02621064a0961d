namespace GarteLio
{
    /// <summary>
    /// The slabs' presentation images on the slab data share (PrideTra's Updater refreshes them).
    /// </summary>
    public class PresentationDirectory
    {
        /// <summary>
        /// One slab's presentation image.
        /// </summary>
        public class PresentationSlab
        {
        }
    }
}
