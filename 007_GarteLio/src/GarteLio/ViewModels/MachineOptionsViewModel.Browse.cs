using System.Windows.Forms;

namespace GarteLio.ViewModels
{
    public partial class MachineOptionsViewModel
    {
        /// <summary>
        /// Lets the user pick the folder the DXF export names its files into.
        /// </summary>
        private void Browse()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = ExportSettings.AutomaticNamingDirectory })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    ExportSettings.AutomaticNamingDirectory = dialog.SelectedPath;
            }
        }
    }
}
