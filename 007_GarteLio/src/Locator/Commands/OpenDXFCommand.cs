/*
 * Opens a DXF drawing through the model. The file name comes from the command parameter or,
 * failing that, from a file dialog that starts in the database's templates directory. When the
 * model reports it could not read the file, the operator sees a message naming just the file.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Xceed.FileSystem;
using Path = System.IO.Path;
using MessageBox = System.Windows.MessageBox;
using Locator.Model;
using Telerik.Windows.Controls.GridView;

namespace Locator.Commands {
    public class OpenDXFCommand : ICommand {
        private readonly LocatorViewModel ViewModel;
    
        public OpenDXFCommand(LocatorViewModel viewModel) {
            ViewModel = viewModel;
        }

        public bool CanExecute(object parameter) {
            return true;
        }

        public event EventHandler CanExecuteChanged {
            add { } remove { }
        }

        /// <summary>
        /// An empty string counts as no name. Cancelling the dialog then ends the command with no
        /// message.
        /// </summary>
        public void Execute(object parameter = null) {
            // Without a file name the operator chooses a drawing.
            string fileName = parameter as string;
            if (string.IsNullOrEmpty(fileName))
                fileName = ChooseFile();
            if (string.IsNullOrEmpty(fileName))
                return;
            if (!ViewModel.Model.OpenDXF(fileName))
                TellUnread(fileName);
        }

        /// <summary>
        /// The drawing the operator chooses, or null.
        /// </summary>
        private string ChooseFile() {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "DXF files (*.dxf)|*.dxf", InitialDirectory = ViewModel.Model.Database?.LocatorDXFTemplatesDirectory };
            // ShowDialog returns a nullable bool, so only true yields a name.
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        private void TellUnread(string fileName) {
            MessageBox.Show("Unable to read the drawing " + Path.GetFileName(fileName) + ".");
        }
    }
}
