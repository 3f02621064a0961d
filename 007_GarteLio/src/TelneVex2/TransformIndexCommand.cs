namespace TelneVex2
{
    using TelneVex;
    using System;
    using System.ComponentModel;
    using System.Windows.Input;

    /// <summary>
    /// Command that acts on a SavedTransformsModel, for either 3D or 2D use.
    /// </summary>
    public class TransformIndexCommand : ICommand
    {
        private EventHandler canExecuteChanged;
        private bool is3D;
        private SavedTransformsModel model;
        private Joint monitoredJoint;

        public event EventHandler CanExecuteChanged
        {
            add { canExecuteChanged += value; }
            remove { canExecuteChanged -= value; }
        }

        /// <summary>
        /// Fixed at construction because the setter is private.
        /// </summary>
        public bool Is3D
        {
            get { return is3D; }
            private set { is3D = value; }
        }

        public TransformIndexCommand(SavedTransformsModel model, bool is3D, Joint monitoredJoint)
        {
            this.model = model;
            Is3D = is3D;
            this.monitoredJoint = monitoredJoint;
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Always returns true, so bound controls are never disabled by this command.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
        }
    }
}
