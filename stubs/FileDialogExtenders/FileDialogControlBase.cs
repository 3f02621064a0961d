// Stands in for FileDialogExtenders.FileDialogControlBase, not served here (the project holds only the library's
// AddonWindowLocation): the add-on panel of a file dialog. The Win32 dialog hook is not here; it is a plain UserControl.
using System;
using System.Windows.Forms;

namespace FileDialogExtenders
{
    public class FileDialogControlBase : UserControl
    {
        /// <summary>Identifies the add-on panel.</summary>
        public Guid Id { get; set; }

        /// <summary>The name shown for the add-on panel.</summary>
        public string DisplayName { get; set; }
    }
}
