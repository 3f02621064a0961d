/*
 * Passes a take-photo request from the view to the model's FireCamera and ignores the command
 * parameter. The command can always run and never raises CanExecuteChanged.
 */
using Locator.Model;
using FenreLor;
using System;
using System.Windows;
using System.Windows.Input;

namespace Locator.Commands
{
    public class TakePhotoCommand : ICommand
    {
        private LocatorViewModel ViewModel;

        public TakePhotoCommand(LocatorViewModel viewModel) 
        {
            ViewModel = viewModel;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { } remove { }
        }

        public void Execute(object parameter)
        {
            TakePhoto();
        }

        /// <summary>
        /// The model fires the table camera; whoever holds the camera takes the photo.
        /// </summary>
        private void TakePhoto() 
        {
            // The model is read through the view model on each run, so whichever model it holds at
            // that moment is the one fired.
            ViewModel.Model.FireCamera();
        }
    }
}
