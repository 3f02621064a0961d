using System.Windows.Forms;
using FENDETOSecurity;
using MeldaRen;
using ObveRex;
using PririRen;


namespace GarteLio
{
    /// <summary>
    /// A pluggable product module that supplies its own UI, menu, file extension and keyboard or
    /// barcode handling.
    /// </summary>
    public interface IProductCreator
    {
        Control GetUserInterface(IProductCreatorManager manager, Security hasp);

        Control ProductMenu { get; }

        string Title { get; }

        string FileExtension { get; }

        Control RestoreModelState(string filename, IProductCreatorManager manager, Security hasp);

        string ButtonName { get; set; }

        void KeyCommand(Keys code);

        void KeyCommand(string barcode);

        /// <summary>
        /// Returns a bool so the module can report whether it shut down.
        /// </summary>
        bool Shutdown();
    }
}
