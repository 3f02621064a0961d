using System;
using System.Windows.Input;
using SSQuote.Model;

namespace SSQuote.Commands
{
    /// <summary>
    /// The library pane's "open template" command: it opens the template the pane has selected.
    /// Opening a drawing into the quote is the quoting window's half of the model, which this
    /// version does not have, so the command can run only when a template is selected and then
    /// does no more than that check.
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
        }
    }
}
