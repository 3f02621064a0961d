namespace Locator.Model {
    using FenreLor;
    using System.ComponentModel;

    /// <summary>
    /// Adds a target through the LocatorCommand base.
    /// </summary>
    public class AddTargetCommand : LocatorCommand {
        public AddTargetCommand(LocatorViewModel model) : base(model) {
        }

        /// <summary>
        /// Runs when the model raises PropertyChanged; the override takes no action.
        /// </summary>
        protected override void model_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }
        public override bool CanExecute(object parameter) {
            return true;
        }

        public override void Execute(object parameter) {
        }
    }
}
