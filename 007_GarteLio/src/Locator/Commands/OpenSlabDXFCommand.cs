/*
 * Opens a slab DXF drawing through the model's OpenSlabDXF. A string parameter names the file;
 * otherwise a file dialog starts in the database's cut files directory. A file the model reports
 * unread ends in a message with just its file name.
 */
using System;
using System.IO;

using Locator.Model;
using Telerik.Windows.Controls;
using Path = System.IO.Path;
using MessageBox = System.Windows.MessageBox;
using System.Numerics;
using FenreLor;
using Xceed.FileSystem;

namespace Locator.Commands {
    public class OpenSlabDXFCommand : System.Windows.Input.ICommand {
        private readonly LocatorViewModel ViewModel;

        public OpenSlabDXFCommand(LocatorViewModel viewModel) {
            ViewModel = viewModel;
        }

        public bool CanExecute(object parameter) {
            return true;
        }

        public event EventHandler CanExecuteChanged {
            add { } remove { }
        }

        /// <summary>
        /// A null, empty or non-string parameter leads to the dialog. A cancelled dialog gives null
        /// and the command stops quietly.
        /// </summary>
        public void Execute(object parameter = null) {
            // Without a file name the operator chooses a slab drawing.
            string fileName = parameter as string;
            if (string.IsNullOrEmpty(fileName))
                fileName = ChooseFile();
            if (string.IsNullOrEmpty(fileName))
                return;
            if (!ViewModel.Model.OpenSlabDXF(fileName))
                TellUnread(fileName);
        }

        /// <summary>
        /// The slab drawing the operator chooses, or null.
        /// </summary>
        private string ChooseFile() {
            // When the model has no database, the start directory is null.
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "DXF files (*.dxf)|*.dxf", InitialDirectory = ViewModel.Model.Database?.LocatorCutFilesDirectory };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        private void TellUnread(string fileName) {
            MessageBox.Show("Unable to read the slab drawing " + Path.GetFileName(fileName) + ".");
        }
    }
}
