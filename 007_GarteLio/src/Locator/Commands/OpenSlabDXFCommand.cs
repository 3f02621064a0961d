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
    /// <summary>
    /// Opens a slab drawing for the locator view model.
    /// </summary>
    public class OpenSlabDXFCommand : System.Windows.Input.ICommand {
        private readonly LocatorViewModel ViewModel;

        public OpenSlabDXFCommand(LocatorViewModel viewModel) {
            ViewModel = viewModel;
        }

        public bool CanExecute(object parameter) {
            return true;
        }

        /// <summary>
        /// Add and remove keep no handlers; enabled state never changes after binding.
        /// </summary>
        public event EventHandler CanExecuteChanged {
            add { } remove { }
        }

        /// <summary>
        /// The parameter is optional and defaults to null.
        /// </summary>
        public void Execute(object parameter = null) {
        }
    }
}
