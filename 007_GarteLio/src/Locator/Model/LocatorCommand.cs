using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Input;

namespace Locator.Model
{
    /// <summary>
    /// A command for the app.
    /// </summary>
    public abstract class LocatorCommand : ICommand, IDisposable
    {
        /// <summary>
        /// An explicit backing delegate, because C# lets only the declaring class invoke an event.
        /// Subclasses raise it through FireCanExecuteChanged.
        /// </summary>
        private EventHandler canExecuteChanged;

        /// <summary>
        /// Event from command.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { canExecuteChanged += value; }
            remove { canExecuteChanged -= value; }
        }

        /// <summary>
        /// The model.
        /// </summary>
        protected LocatorViewModel model;

        /// <summary>
        /// Keys associated with the command.
        /// </summary>
        protected List<Keys> keyCommands = new List<Keys>();

        private bool disposed;

        /// <summary>
        /// Fire can execute.
        /// </summary>
        protected void FireCanExecuteChanged()
        {
            // With no subscribers this does nothing.
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Create a command
        /// </summary>
        /// <param name="model">The concerned model</param>
        protected LocatorCommand(LocatorViewModel model)
        {
            this.model = model;
            // Subscribes only when the model raises PropertyChanged. A null model skips this.
            // Until Dispose runs, the model's handler list keeps the command alive.
            if (model is INotifyPropertyChanged notifier)
                notifier.PropertyChanged += model_PropertyChanged;
        }

        /// <summary>
        /// Model has changed
        /// </summary>
        protected virtual void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // What the command can do may have changed with the model: bound controls ask again.
            FireCanExecuteChanged();
        }

        /// <summary>
        /// Can always do it if there's a model
        /// </summary>
        /// <param name="parameter">Meaningless parameter</param>
        /// <returns>Can execute</returns>
        public abstract bool CanExecute(object parameter);

        /// <summary>
        /// Execute command
        /// </summary>
        /// <param name="parameter">meaningless parameter</param>
        public abstract void Execute(object parameter);

        /// <summary>
        /// Answer to physical key hit
        /// </summary>
        /// <param name="code">Information about hitted key</param>
        public virtual void KeyCommand(Keys code)
        {
            // A key of the command does it, when it can be done; other keys are left to other commands.
            if (keyCommands.Contains(code) && CanExecute(code))
                Execute(code);
        }

        /// <summary>
        /// List of keys associated
        /// </summary>
        public List<Keys> KeyCommands
        {
            get { return keyCommands; }
            private set { keyCommands = value; }
        }

        /// <summary>
        /// Clean the Command .
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // The handler is removed only on the disposing path. The disposed flag turns later
            // calls into no-ops.
            if (disposing && model is INotifyPropertyChanged notifier)
                notifier.PropertyChanged -= model_PropertyChanged;

            disposed = true;
        }

        /// <summary>
        /// Make it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
