using System.Windows.Forms;

namespace Locator.Model
{
    /// <summary>
    /// A command answering to keys.
    /// </summary>
    internal class KeyboardCommand : LocatorCommand
    {
        /// <summary>
        /// Held down, shift turns the geometry by the magnified rotation amount.
        /// </summary>
        private bool magnified;

        /// <summary>
        /// Uses only the base constructor, so it subscribes to the model like every LocatorCommand
        /// and needs Dispose.
        /// </summary>
        public KeyboardCommand(LocatorViewModel model) : base(model)
        {
            Initialize();
        }

        /// <summary>
        /// The arrows nudge the geometry across the table, page up and down turn it.
        /// </summary>
        private void Initialize()
        {
            keyCommands.AddRange(new[] { Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.PageUp, Keys.PageDown });
        }

        private void OnKeyDown(Keys key)
        {
            if (key == Keys.ShiftKey)
                magnified = true;
        }

        private void OnKeyUp(Keys key)
        {
            if (key == Keys.ShiftKey)
                magnified = false;
        }

        /// <summary>
        /// Execute for a key
        /// </summary>
        /// <param name="key">The key</param>
        public virtual void Execute(Keys key)
        {
            var locator = model.Model;
            double step = locator.NudgeAmount?.InMillimeters ?? 0;
            var turn = magnified ? locator.NudgeRotationAmountMagnified : locator.NudgeRotationAmount;
            double degrees = turn?.InDegrees ?? 0;
            switch (key)
            {
                case Keys.Left: locator.NudgeGeometry(-step, 0, 0); break;
                case Keys.Right: locator.NudgeGeometry(step, 0, 0); break;
                case Keys.Up: locator.NudgeGeometry(0, step, 0); break;
                case Keys.Down: locator.NudgeGeometry(0, -step, 0); break;
                case Keys.PageUp: locator.NudgeGeometry(0, 0, degrees); break;
                case Keys.PageDown: locator.NudgeGeometry(0, 0, -degrees); break;
            }
        }

        /// <summary>
        /// Answers a key going down or up: shift keeps its state, the command's keys nudge.
        /// </summary>
        public override void KeyCommand(Keys code)
        {
            OnKeyDown(code);
            base.KeyCommand(code);
        }

        /// <summary>
        /// Do it if can
        /// </summary>
        /// <param name="parameter">Meaningless</param>
        /// <returns>Can</returns>
        public override bool CanExecute(object parameter)
        {
            // Returns true for any parameter, so bound controls stay enabled.
            return true;
        }

        /// <summary>
        /// Do it
        /// </summary>
        /// <param name="parameter">the key</param>
        public override void Execute(object parameter)
        {
            if (parameter is Keys key)
                Execute(key);
        }
    }
}
