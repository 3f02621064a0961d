/*
 * Puts the inventory receiving screen into a host that works through IProductCreator.
 * GetUserInterface and RestoreModelState each build a new InventoryReceiverControl and wrap it in
 * an ElementHost, so the WPF control can sit in a Windows Forms parent. The control is kept in a
 * field. ProductMenu and both KeyCommand overloads forward to whichever control was built last.
 */
namespace InventoryReceiver
{
    using System.Windows.Forms;
    using GarteLio;
    using InventoryReceiver.ViewModel;
    using GarteLio.GallevanDatabase;
    using System.Windows.Forms.Integration;

    public class InventoryReceiverCreator : IProductCreator
    {
        private string filename = string.Empty;
        private readonly ElementHost menuHost;
        private InventoryReceiverControl userControl;


        public InventoryReceiverCreator()
        {
        }

        public Control GetUserInterface(IProductCreatorManager manager, FENDETOSecurity.Security hasp)
        {
            userControl = new InventoryReceiverControl(manager, hasp);

            return new ElementHost { Child = userControl };
        }

        /// <summary>
        /// Reading this before GetUserInterface or RestoreModelState has run throws a
        /// NullReferenceException, because userControl is still null.
        /// </summary>
        public Control ProductMenu => userControl.CSFMenu;

        public string FileExtension
        {
            get { return ".inr"; }
        }

        public static string Extension
        {
            get { return ".inr"; }
        }

        public string Title => "Inventory Receiver";

        public string ButtonName { get; set; }

        Control IProductCreator.ProductMenu => userControl.CSFMenu;

        /// <summary>
        /// The filename argument is not read, so restoring gives the same fresh control that
        /// GetUserInterface builds.
        /// </summary>
        public Control RestoreModelState(string filename, IProductCreatorManager manager, FENDETOSecurity.Security hasp)
        {
            userControl = new InventoryReceiverControl(manager, hasp);
            return new ElementHost { Child = userControl };
        }

        public void KeyCommand(Keys code)
        {
            // A key is passed on as its Keys enum name, so Keys.A becomes "A" and Keys.D1 becomes
            // "D1". That text is then matched against slab barcode text.
            userControl.HandleBarcode(code.ToString());
        }

        public void KeyCommand(string barcode)
        {
            userControl.HandleBarcode(barcode);
        }

        public bool Shutdown()
        {
            return true;
        }

        // This method gets called to supply help argument to displayed in the Help window
        public string GetHelpEntry()
        {
            return "Inventory Receiver." +
                   " Use to receive slabs into inventory for a given Purchase Order.";
        }

        // Gets called at program shutdown
        public static void SavePreferences()
        {
        }

        /// <summary>
        /// Both explicit interface members call the public methods, so either route replaces
        /// userControl in the same way.
        /// </summary>
        Control IProductCreator.GetUserInterface(IProductCreatorManager manager, FENDETOSecurity.Security hasp)
        {
            return GetUserInterface(manager, hasp);
        }

        Control IProductCreator.RestoreModelState(string filename, IProductCreatorManager manager, FENDETOSecurity.Security hasp)
        {
            return RestoreModelState(filename, manager, hasp); ;
        }
    }
}
