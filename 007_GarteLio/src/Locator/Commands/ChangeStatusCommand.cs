namespace Locator.Commands {
    public class ChangeStatusCommand : System.Windows.Input.ICommand {
        private readonly Locator.Model.LocatorViewModel ViewModel;

        /// <summary>
        /// The view model passed in is the one whose status this command acts on; the constructor
        /// keeps it.
        /// </summary>
        public ChangeStatusCommand(Locator.Model.LocatorViewModel viewModel) {
            ViewModel = viewModel;
        }

        public bool CanExecute(object parameter) 
        { 
            return true; 
        }

        /// <summary>
        /// Handlers are not stored, so this command never raises CanExecuteChanged to refresh bound
        /// controls.
        /// </summary>
        public event System.EventHandler CanExecuteChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove {
            }
        }

        /// <summary>
        /// The slab given (else the selected one) becomes the current slab and changes between
        /// finished and not: taking a finished slab back is logged as the operator's unfinish.
        /// </summary>
        public void Execute(object parameter) {
            var slab = parameter as Locator.Model.JobSlabViewModel ?? ViewModel.SelectedSlab;
            if (slab == null)
                return;
            ViewModel.SelectedSlab = slab;
            if (slab.Completed) {
                ViewModel.Model.UnfinishCurrentSlab();
                slab.Completed = false;
            }
            else {
                ViewModel.Model.FinishCurrentSlab();
                slab.Completed = true;
            }
        }
    }
}
