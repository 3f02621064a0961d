using System.Windows.Forms;

namespace FileDialogExtenders
{
    /// <summary>
    /// Provides the location of where the AddonWindow is to be created over the FileDialog
    /// </summary>
    public enum AddonWindowLocation
    {
        /// <summary>
        /// Specifies that the AddonWindow is to be placed below the FileDialog
        /// </summary>
        BottomRight,
        /// <summary>
        /// Specifies that the AddonWindow is to be placed at the right-vertical side of the FileDialog
        /// </summary>
        Right,
        /// <summary>
        /// Specifies that the AddonWindow is to be placed at the bottom of the FileDialog
        /// </summary>
        Bottom
    }
}
