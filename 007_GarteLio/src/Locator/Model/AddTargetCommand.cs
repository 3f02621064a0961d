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
        /// Runs when the model raises PropertyChanged; only the resolution and the pick matter here.
        /// </summary>
        protected override void model_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // A target's size comes from the table's resolution: only that and the pick change what can be done.
            if (e.PropertyName == nameof(LocatorModel.TableResolution) || e.PropertyName == nameof(LocatorViewModel.PickedPoint))
                FireCanExecuteChanged();
        }
        public override bool CanExecute(object parameter) {
            return model.Model.TableResolution != null && (parameter as GarviZo.BasicPoint ?? model.PickedPoint) != null;
        }

        /// <summary>
        /// Adds a target at the point given, or else at the last pick.
        /// </summary>
        public override void Execute(object parameter) {
            if (!CanExecute(parameter))
                return;
            model.Model.AddTarget(parameter as GarviZo.BasicPoint ?? model.PickedPoint);
        }
    }
}
