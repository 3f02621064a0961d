/*
 * Hosts a single VendorControl that fills the window; the database constructor checks its argument
 * and hands it to the control, while the parameterless one leaves the grid unbound.
 */
using ClasslibCPP;
using ServiceContracts;
using System.Windows.Forms;

namespace JobManagement
{
    public class VendorSetup : Form
    {
        System.ComponentModel.IContainer components = null;
        VendorControl vendorControl;

        public VendorSetup()
        {
            InitializeComponent();
            vendorControl.Dock = DockStyle.Fill;
        }

        public VendorSetup(GallevanDBDataContext database)
        {
            InitializeComponent();
            vendorControl.Dock = DockStyle.Fill;
            // The check runs after the control is built, so a null database throws a
            // GallevanException at fatal level before any vendor is loaded.
            if (database == null)
            {
                throw new GallevanException("The database in VendorStup is null: ", Logger.Level.FATAL);
            }
            vendorControl.SetDatabase(database);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vendorControl = new VendorControl();
            this.SuspendLayout();

            this.Controls.Add(this.vendorControl);
            this.ResumeLayout(false);
        }
    }
}
