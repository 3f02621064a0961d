/*
 * An always-executable command that shows the About window modally and disposes it once the window
 * closes. CanExecuteChanged is declared only to satisfy ICommand and is never raised here.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace GarteLio.Commands
{
    /// <summary>
    /// Always executable; Execute shows the About box.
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
            using (About about = new About())
                about.ShowDialog();
        }

        public event EventHandler CanExecuteChanged;
    }
}
