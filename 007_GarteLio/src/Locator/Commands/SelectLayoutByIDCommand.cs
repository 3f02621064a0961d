namespace Locator.Commands {
    using Locator.Model;
    using System;
    using System.Windows.Input;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Internal, so only this assembly can bind to it.
    /// </summary>
    internal class SelectLayoutByIDCommand : ICommand {
        private readonly LocatorViewModel ViewModel;
        /// <summary>
        /// Not read by CanExecute, which always returns true.
        /// </summary>
        private bool enable;

        public SelectLayoutByIDCommand(LocatorViewModel viewModel) {
            ViewModel = viewModel;
        }

        public bool CanExecute(object parameter) { 
            return true;
        }

        /// <summary>
        /// Handlers are dropped; no change notification is ever raised.
        /// </summary>
        public event EventHandler CanExecuteChanged {
            add { } remove { }
        }

        /// <summary>
        /// The layout of the barcode given (its number, as scanned or typed) becomes the one being cut.
        /// </summary>
        public void Execute(object parameter) {
            var barcode = parameter?.ToString();
            if (!string.IsNullOrWhiteSpace(barcode))
                ViewModel.Model.SetLayout(barcode.Trim());
        }
    }
}
