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
        /// What the operator does next to place a pin; set as the pins or the pick change.
        /// </summary>
        public String CurrentHelp { get; private set; }

        protected override void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LocatorModel.Pins) || e.PropertyName == nameof(LocatorViewModel.PickedPoint))
            {
                UpdateHelp();
                FireCanExecuteChanged();
            }
        }

        void UpdateHelp()
        {
            CurrentHelp = model.PickedPoint == null
                ? "Pick the place of a pin on the table photo."
                : "Place pin " + (model.Model.Pins.Count + 1) + " at the pick.";
        }

        /// <summary>
        /// Check if a keyboard command if enoughf to trigger the action
        /// </summary>
        /// <param name="code">The Key value</param>
        public override void KeyCommand(Keys code)
        {
            base.KeyCommand(code);
        }

        /// <summary>
        /// Do it if can
        /// </summary>
        /// <param name="parameter">Meaningless</param>
        /// <returns>Can</returns>
        public override bool CanExecute(object parameter)
        {
            // A pin is placed at a point given or picked.
            return (parameter as GarviZo.BasicPoint ?? model.PickedPoint) != null;
        }

        /// <summary>
        /// Do it
        /// </summary>
        /// <param name="parameter">meaningless</param>
        public override void Execute(object parameter)
        {
            var location = parameter as GarviZo.BasicPoint ?? model.PickedPoint;
            if (location == null)
                return;
            model.Model.AddPin(location);
        }
    }
}
