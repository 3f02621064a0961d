/*
 * Puts a layout handed to the command into the view model's SelectedLayout. The command can always
 * run, and its handlers are discarded, so it never signals a change.
 */
namespace Locator.Commands {
    using Locator.Model;
    using Telerik.Windows.Controls;

    public class SelectLayoutCommand : System.Windows.Input.ICommand {
        private readonly LocatorViewModel ViewModel;

        public SelectLayoutCommand(LocatorViewModel viewModel) {
            ViewModel = viewModel;
        }

        public bool CanExecute(object parameter) {
            return true;
        }

        public event System.EventHandler CanExecuteChanged {
            add { } remove { }
        }

        /// <summary>
        /// The layout given becomes the one being cut.
        /// </summary>
        public void Execute(object parameter) {
            // Any parameter that is not a JobItem, null included, is ignored and leaves the
            // selection as it was.
            if (parameter is GarteLio.GallevanDatabase.JobItem layout)
                ViewModel.SelectedLayout = layout;
        }
    }
}
