using System.Windows.Forms;

namespace Locator.Model
{
    /// <summary>
    /// A command answering to keys.
    /// </summary>
    internal class KeyboardCommand : LocatorCommand
    {
        /// <summary>
        /// Uses only the base constructor, so it subscribes to the model like every LocatorCommand
        /// and needs Dispose.
        /// </summary>
        public KeyboardCommand(LocatorViewModel model) : base(model)
        {
        }

        private void Initialize()
        {
        }

        private void OnKeyDown(Keys key)
        {
        }

        private void OnKeyUp(Keys key)
        {
        }

        /// <summary>
        /// Execute for a key
        /// </summary>
        /// <param name="key">The key</param>
        public virtual void Execute(Keys key)
        {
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
        /// <param name="parameter">meaningless</param>
        public override void Execute(object parameter)
        {
        }
    }
}
