using System;
using System.Windows.Input;
using System.Runtime.CompilerServices;

namespace GarteLio.Commands
{
    /// <summary>
    /// Command bound from the UI; it is always executable, and Execute currently does nothing.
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
            
        }

        /// <summary>
        /// Never raised, because the command's availability does not change.
        /// </summary>
        public event EventHandler CanExecuteChanged;
    }
}
