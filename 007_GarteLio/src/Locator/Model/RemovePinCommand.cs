
/*
 * Removes a pin from the model by the point given to Execute, or by the view model's picked point
 * when no point is passed, and does nothing if both are null. CanExecute and CurrentHelp depend on
 * whether any pins remain.
 */
namespace Locator.Model
{
    /// <summary>
    /// Command for removing a placed pin: the one at the point given, or else at the last pick.
    /// </summary>
    public class RemovePinCommand : LocatorCommand
    {
        public RemovePinCommand(LocatorViewModel model) : base(model)
        {
        }

        #region Properties
        public string CurrentHelp => model.Model.Pins.Count == 0 ? "There is no pin to remove." : "Pick a pin to remove it.";
        #endregion

        #region Private Methods
        void DoRemove(GarviZo.BasicPoint location)
        {
            if (location != null)
                model.Model.RemovePinAt(location);
        }
        #endregion

        #region Public Methods
        public override void KeyCommand(System.Windows.Forms.Keys code)
        {
            base.KeyCommand(code);
        }

        public override bool CanExecute(object parameter)
        {   return model.Model.Pins.Count > 0;
        }

        public override void Execute(object parameter)
        {
            // A parameter that is not a BasicPoint falls back to PickedPoint.
            DoRemove(parameter as GarviZo.BasicPoint ?? model.PickedPoint);
        }
        #endregion
    }
}
