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
        private Action<int> execute;
        private Func<int, bool> canExecute;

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
            model.PropertyChanged += OnModelPropertyChanged;
            if (monitoredJoint != null)
                monitoredJoint.PropertyChanged += OnModelPropertyChanged;
        }

        /// <summary>
        /// A command whose caller says what an index does and when it can run.
        /// </summary>
        public TransformIndexCommand(Action<int> execute, Func<int, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// A change of the model (its lists) or of the joint may change which indexes can run.
        /// </summary>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The parameter is the index of a saved transform: a preview transform for 3D, a layout
        /// offset for 2D. It runs for an index in the list.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (canExecute != null)
                return parameter is int at && canExecute(at);
            return parameter is int index && index >= 0 && index < (is3D ? model.PreviewTransforms : model.LayoutOffsets).Count;
        }

        /// <summary>
        /// Selects the transform at the index, which the model passes on to OnTransform.
        /// </summary>
        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
                return;
            if (execute != null)
            {
                execute((int)parameter);
                return;
            }
            if (is3D)
                model.SelectedTransformIndex = (int)parameter;
            else
                model.SelectedOffsetIndex = (int)parameter;
        }
    }
}
