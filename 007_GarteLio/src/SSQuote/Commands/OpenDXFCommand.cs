using System;
using System.Windows.Input;
using SSQuote.Model;

namespace SSQuote.Commands
{
    /// <summary>
    /// The library pane's "open template" command: with a template selected, it asks the quote
    /// model, through the pane's view model, to open a drawing as a new slab part.
    /// </summary>
    public class OpenDXFCommand : ICommand
    {
        private readonly IOViewModel viewModel;

        public OpenDXFCommand(IOViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => viewModel.SelectedLibraryTemplate != null;

        public void Execute(object parameter)
        {
            viewModel.RequestOpenDxf();
        }
    }
}
