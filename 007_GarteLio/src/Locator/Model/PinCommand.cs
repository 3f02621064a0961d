using System;
using System.Windows.Forms;

namespace Locator.Model
{
    public class PinCommand : LocatorCommand
    {
        /// <summary>
        /// Subscribes to the model through the base constructor, and its model_PropertyChanged
        /// override receives those notifications.
        /// </summary>
        public PinCommand(LocatorViewModel model) : base(model)
        {
        }

        /// <summary>
        /// Always null.
        /// </summary>
        public String CurrentHelp => null;

        protected override void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            
        }

        void UpdateHelp()
        {
            
        }

        /// <summary>
        /// Check if a keyboard command if enoughf to trigger the action
        /// </summary>
        /// <param name="code">The Key value</param>
        public override void KeyCommand(Keys code)
        {
            
        }

        /// <summary>
        /// Do it if can
        /// </summary>
        /// <param name="parameter">Meaningless</param>
        /// <returns>Can</returns>
        public override bool CanExecute(object parameter)
        {
            // Returns true for any parameter.
            return true;
        }

        /// <summary>
        /// Do it
        /// </summary>
        /// <param name="parameter">meaningless</param>
        public override void Execute(object parameter)
        {
        }
    }
}
