/*
 * A product that a manager hosts: it builds its user interface, or restores it from a file, and
 * gives its menu, title and file extension. It takes key or barcode commands, and Shutdown answers
 * with a bool.
 */
using System.Windows.Forms;
using FENDETOSecurity;
using MeldaRen;
using ObveRex;
using PririRen;


namespace GarteLio
{
    public interface IProductCreator
    {
        System.Windows.Forms.Control GetUserInterface(IProductCreatorManager manager, Security hasp);

        System.Windows.Forms.Control ProductMenu { get; }

        string Title { get; }

        string FileExtension { get; }

        System.Windows.Forms.Control RestoreModelState(string filename, IProductCreatorManager manager, Security hasp);

        string ButtonName { get; set; }

        void KeyCommand(Keys code);

        void KeyCommand(string barcode);

        bool Shutdown();
    }
}
