using System;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace GarteLio.Commands
{
    /// <summary>
    /// Command bound from the UI; it is always executable, and Execute opens the remote support
    /// dialog.
    /// </summary>
    public class OpenRemoteSupportDialogCommand : ICommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpenRemoteSupportDialogCommand()
        {
            
        }
   
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter = null)
        {
            new RemoteSupportDialog().ShowDialog();
        }

        /// <summary>
        /// Never raised, because the command's availability does not change.
        /// </summary>
        public event EventHandler CanExecuteChanged;
    }
}
