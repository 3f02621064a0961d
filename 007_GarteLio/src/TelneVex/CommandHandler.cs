using System;
using Prism.Commands;

namespace TelneVex
{
    /// <summary>
    /// The movement panel's commands: an action and when it can run.
    /// </summary>
    public class CommandHandler : DelegateCommand
    {
        public CommandHandler(Action execute, Func<bool> canExecute)
            : base(execute, canExecute)
        {
        }
    }
}
