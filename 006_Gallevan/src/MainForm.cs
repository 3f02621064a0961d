using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Calibration;
using FENDETOSecurity;
using GarteLio;
using GarteLio.GallevanDatabase;
using Gallevan.Properties;
using InventoryReceiver;
using JobManagement;
using RenveNex;
using SlabMaker;
using TelneVex;

namespace Gallevan
{
    /// <summary>
    /// The program's main window: a button for each product module along the top, and the open
    /// module's user interface in the client area below.
    /// </summary>
    public class MainForm : Form, IProductCreatorManager
    {
        /// <summary>
        /// Set by the browser launches, which run without the dongle.
        /// </summary>
        public static bool DisableHaspAccess;

        /// <summary>
        /// The dongle object the program logged in with; the modules get it with their user interface.
        /// </summary>
        public static Security Hasp;

        /// <summary>
        /// A job whose layout opens once the main window shows (from /job:ID).
        /// </summary>
        public static Guid? StartupLayoutJob;

        private readonly FlowLayoutPanel productButtons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Panel clientArea = new Panel { Dock = DockStyle.Fill };
        private readonly Label status = new Label { Dock = DockStyle.Bottom, AutoSize = true };
        private IProductCreator currentProduct;

        public MainForm()
        {
            this.Text = "Gallevan";
            this.Icon = WindowsHelper.DefaultWindowIcon;
            this.KeyPreview = true;
            this.Controls.Add(this.clientArea);
            this.Controls.Add(this.productButtons);
            this.Controls.Add(this.status);
            this.AddProduct(new TelneVexCreator());
            this.AddProduct(new SlabMakerCreator(SaveSlabsToLayout));
            // These host WPF pages (the machine configuration opens the WPF-hosting preferences):
            // where WPF does not load they have no button.
            if (WindowsHelper.WpfLoads)
            {
                this.AddWpfProducts();
            }
            // Without a licence on the dongle no module may open from its button.
            if (Hasp == null || Hasp.Licenses.Count == 0)
            {
                foreach (Control button in this.productButtons.Controls)
                {
                    button.Enabled = false;
                }
                this.status.Text = Resources.No_licensed_Gallevan_modules;
            }
            this.Shown += (sender, e) => this.ShowMainWindow();
            this.FormClosing += (sender, e) => e.Cancel = this.currentProduct != null && !this.currentProduct.Shutdown();
            this.FormClosed += (sender, e) =>
            {
                Settings.Default.WindowState = this.WindowState;
                if (this.WindowState == FormWindowState.Normal)
                {
                    Settings.Default.MainWindowLocation = this.Location;
                    Settings.Default.MainWindowSize = this.Size;
                }
                Settings.Default.Save();
            };
        }

        /// <summary>
        /// The product modules the window holds, in the order of their buttons.
        /// </summary>
        public IProductCreator[] Products => this.productButtons.Controls.Cast<ProductButton>().Select(button => button.ProductCreator).ToArray();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddWpfProducts()
        {
            this.AddProduct(new CalibrateCreator());
            this.AddProduct(new InventoryReceiverCreator());
            this.AddProduct(new MachineConfigFactory());
        }

        private void AddProduct(IProductCreator creator)
        {
            ProductButton button = new ProductButton { ProductCreator = creator, Text = creator.ButtonName ?? creator.Title, AutoSize = true };
            button.Click += (sender, e) => this.OpenProduct(button.ProductCreator);
            this.productButtons.Controls.Add(button);
        }

        /// <summary>
        /// Closes the open module (when it agrees) and shows the user interface of the given one.
        /// </summary>
        public void OpenProduct(IProductCreator creator)
        {
            if (this.currentProduct != null && !this.currentProduct.Shutdown())
            {
                return;
            }
            this.currentProduct = creator;
            this.ShowProductControl(creator.GetUserInterface(this, Hasp));
        }

        private void ShowProductControl(Control control)
        {
            this.clientArea.Controls.Clear();
            // A product with no control of its own (the machine configuration opens the
            // preferences) leaves the client area empty.
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                this.clientArea.Controls.Add(control);
            }
            // A module's menu that its control does not hold itself stands above the control.
            if (this.currentProduct.ProductMenu is Control menu && menu.Parent == null)
            {
                menu.Dock = DockStyle.Top;
                this.clientArea.Controls.Add(menu);
            }
            this.UpdateTitle();
        }

        /// <summary>
        /// A module opens from the command line, a file or the job browser only where its button
        /// would: the button is enabled (the licence rule of the constructor).
        /// </summary>
        private bool MayOpen(IProductCreator creator)
        {
            return this.productButtons.Controls.Cast<ProductButton>().Any(button => button.ProductCreator == creator && button.Enabled);
        }

        /// <summary>
        /// Opens each file in the module whose file extension it has, where that module may open.
        /// A file the module cannot read leaves the window as it was.
        /// </summary>
        public void OpenFiles(string[] files)
        {
            foreach (string file in files)
            {
                IProductCreator creator = this.Products.FirstOrDefault(product => product.FileExtension != null && file.EndsWith(product.FileExtension, StringComparison.OrdinalIgnoreCase));
                if (creator != null && this.MayOpen(creator) && (this.currentProduct == null || this.currentProduct.Shutdown()))
                {
                    Control control = creator.RestoreModelState(file, this, Hasp);
                    if (control == null)
                    {
                        this.status.Text = Resources._Error + ": " + file;
                        continue;
                    }
                    this.currentProduct = creator;
                    this.ShowProductControl(control);
                }
            }
        }

        /// <summary>
        /// Opens the layout module on the job's layout when one was asked for on the command line,
        /// where that module may open; a layout that cannot be read leaves the editor empty.
        /// </summary>
        public void OpenStartupLayout()
        {
            TelneVexCreator creator = this.Products.OfType<TelneVexCreator>().First();
            if (StartupLayoutJob != null && this.MayOpen(creator))
            {
                Guid job = StartupLayoutJob.Value;
                StartupLayoutJob = null;
                this.OpenProduct(creator);
                if (this.currentProduct == creator && !creator.OpenJobLayout(job, this, Hasp))
                {
                    this.status.Text = Resources._Error + ": /job:" + job;
                }
            }
        }

        /// <summary>
        /// Closes the splash, which hands over to this window, and brings the window to the front.
        /// </summary>
        public void ShowMainWindow()
        {
            Splash.Shutdown();
            this.Activate();
            this.OpenStartupLayout();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.currentProduct?.KeyCommand(e.KeyData);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// A scanned barcode goes to the open module.
        /// </summary>
        public void KeyCommand(string barcode)
        {
            this.currentProduct?.KeyCommand(barcode);
        }

        /// <summary>
        /// The slab browser and Slab Maker hand their slabs to the layout of the running program:
        /// a launch with the slab files as arguments reaches it through the single-instance start.
        /// </summary>
        public static void SaveSlabsToLayout(string[] slabFiles)
        {
            Process.Start(Application.ExecutablePath, string.Join(" ", slabFiles.Select(file => "\"" + file + "\"")));
        }

        /// <summary>
        /// Shows the job browser over the current connection, starting at the given job.
        /// </summary>
        public static Form ShowJobBrowser(Guid jobId, JobBrowser.OpenLayoutHandler openLayout)
        {
            JobBrowser jobBrowser = new JobBrowser(PublicSettings.CurrentConnection, jobId);
            jobBrowser.OnOpenLayout += openLayout;
            jobBrowser.Show();
            return jobBrowser;
        }

        /// <summary>
        /// The slab browser's Open layout: the job browser on all jobs, whose layouts open in the program.
        /// </summary>
        public static void ShowJobBrowser(Guid jobId)
        {
            ShowJobBrowser(jobId, Startup.Program.OnJobBrowserOpenLayout);
        }

        public string GetConnectionString()
        {
            return PublicSettings.CurrentConnection?.ConnectionString;
        }

        public void CloseProduct()
        {
            if (this.currentProduct != null && this.currentProduct.Shutdown())
            {
                this.currentProduct = null;
                this.clientArea.Controls.Clear();
                this.UpdateTitle();
            }
        }

        public void ReloadProduct(string filename, bool isLimited)
        {
            this.ShowProductControl(this.currentProduct.RestoreModelState(filename, this, Hasp));
        }

        /// <summary>
        /// Opens the preferences on the asked tab. They host a WPF page (an ElementHost), so they
        /// open only where WPF loads.
        /// </summary>
        public void OpenPreferences(SelectedTab tab = SelectedTab.General, string parameter = null)
        {
            if (WindowsHelper.WpfLoads)
            {
                this.ShowPreferences(tab, parameter);
            }
        }

        /// <summary>
        /// Layout is the layout options page of the machine tabs; a tab the preferences lack opens
        /// General. The parameter is the connection string of a local database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowPreferences(SelectedTab tab, string parameter)
        {
            Preferences.SelectedTab startTab;
            if (!Enum.TryParse(tab.ToString(), out startTab))
            {
                startTab = Preferences.SelectedTab.General;
            }
            using (Preferences preferences = new Preferences(startTab, tab == SelectedTab.Layout, parameter))
            {
                preferences.ShowDialog(this);
            }
        }

        public void UpdateTitle()
        {
            this.Text = this.currentProduct == null ? "Gallevan" : "Gallevan - " + this.currentProduct.Title;
        }

        public ConnectionParameters GetConnection()
        {
            ServiceContracts.GallevanDBDataContext.ConnectionParameters current = PublicSettings.CurrentConnection;
            if (current == null)
            {
                return null;
            }
            return new ConnectionParameters
            {
                connectionName = current.ConnectionName,
                server = current.Server,
                catalog = current.Catalog,
                attachedFile = current.AttachedFile,
                username = current.Username,
                password = current.Password,
                slabDataDir = current.SlabDataDir,
                dataDirUsername = current.DataDirUsername,
                dataDirPassword = current.DataDirPassword,
                lanCacheDir = current.LanCacheDir,
            };
        }
    }
}
