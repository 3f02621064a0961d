using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace GarteLio.Commands
{
    /// <summary>
    /// Always executable; Execute has no body, so invoking it has no effect.
    /// </summary>
    public class ShowAboutWindowCommand : ICommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter)
        {
           
        }

        public event EventHandler CanExecuteChanged;
    }
}
