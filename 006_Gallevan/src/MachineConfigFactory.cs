using System.Windows.Forms;
using FENDETOSecurity;
using GarteLio;

namespace Gallevan
{
    /// <summary>
    /// The product a ProductButton holds until it is given another: the machine set-up, which
    /// lives in the preferences, so it opens them and has no user interface of its own.
    /// </summary>
    public class MachineConfigFactory : IProductCreator
    {
        public Control GetUserInterface(IProductCreatorManager manager, Security hasp)
        {
            manager.OpenPreferences();
            return null;
        }

        public Control ProductMenu => null;

        public string Title => "Machine Configuration";

        public string FileExtension => null;

        public Control RestoreModelState(string filename, IProductCreatorManager manager, Security hasp)
        {
            return this.GetUserInterface(manager, hasp);
        }

        public string ButtonName { get; set; }

        public void KeyCommand(Keys code)
        {
        }

        public void KeyCommand(string barcode)
        {
        }

        public bool Shutdown()
        {
            return true;
        }
    }
}
