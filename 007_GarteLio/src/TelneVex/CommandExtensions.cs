/*
 * Runs a command only when CanExecute accepts the same parameter that Execute then receives.
 */
using System.Windows.Input;

namespace TelneVex
{
    public static class CommandExtensions
    {
        public static void ExecuteIfCan(this ICommand command, object parameter)
        {
            if (command.CanExecute(parameter))
                command.Execute(parameter);
        }
    }
}
