
namespace Locator.Model
{
    /// <summary>
    /// Command for removing a placed pin. It can always execute, and keys and execution have no
    /// effect.
    /// </summary>
    public class RemovePinCommand : LocatorCommand
    {
        public RemovePinCommand(LocatorViewModel model) : base(model)
        {
        }

        #region Properties
        public string CurrentHelp => null;
        #endregion

        #region Private Methods
        void DoRemove()
        { 
        }
        #endregion

        #region Public Methods
        public override void KeyCommand(System.Windows.Forms.Keys code)
        {
        }

        public override bool CanExecute(object parameter)
        {   return true;
        }

        public override void Execute(object parameter)
        {
        }
        #endregion
    }
}
