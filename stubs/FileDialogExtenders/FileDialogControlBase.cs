// Stands in for FileDialogExtenders.FileDialogControlBase, not served here (the project holds only the library's
// AddonWindowLocation): the add-on panel of a file dialog. The Win32 dialog hook is not here; it is a plain UserControl,
// and ShowDialog asks for the file with a plain save dialog, without the panel.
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

        /// <summary>The file the dialog proposes, then the one the user chose.</summary>
        public string FileDlgFileName { get; set; }

        /// <summary>Asks for the file to save; OK when one was chosen.</summary>
        public DialogResult ShowDialog(IWin32Window owner = null)
        {
            using (var dialog = new SaveFileDialog { FileName = FileDlgFileName })
            {
                DialogResult result = dialog.ShowDialog(owner);
                FileDlgFileName = dialog.FileName;
                return result;
            }
        }
    }
}
