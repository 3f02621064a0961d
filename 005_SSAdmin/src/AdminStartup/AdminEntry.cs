using SSAdmin;
using PelleVio;
using System;
using System.IO;
using System.Windows.Forms;



namespace AdminStartup {
    static class AdminEntry {
        private static SSAdminMainForm mainForm;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void LoadSettings() {
            // PublicSettings reads the saved connections on first use; with none current the tabs
            // have nothing to edit.
            if (GarteLio.PublicSettings.CurrentConnection == null) {
                ServiceContracts.Logger.LogVerboseEvent("SSAdmin: no database connection is set.");
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void ProcessArguments(string[] args) {
            // A saved connection file given on the command line becomes the only connection.
            foreach (string arg in args) {
                if (File.Exists(arg)) {
                    GarteLio.PublicSettings.SetSingleConnection(arg);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // The process ends after this, so the failure is logged and shown, over the splash,
            // with its inner exceptions (a connection's names the server it could not reach).
            Exception ex = e.ExceptionObject as Exception;
            ServiceContracts.Logger.Log(ex, "SSAdmin", ServiceContracts.LogEntryType.Error, false, null);
            RenveNex.Splash.Shutdown();
            if (ex != null) {
                ExceptionForm.Show(ex);
            } else {
                MessageBox.Show(e.ExceptionObject.ToString(), "Gallevan Administration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
            // A failure in a window's handler is logged and shown; the program keeps running.
            ServiceContracts.Logger.Log(e.Exception, "SSAdmin", ServiceContracts.LogEntryType.Error, false, null);
            ExceptionForm.Show(e.Exception);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [STAThread]
        static private void Main(string[] args) {
            // Handlers are attached before any other startup work so failures during config
            // checks, splash creation or form construction are still routed to them.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            // CatchException sends UI-thread exceptions to ThreadException instead of the default
            // dialog; it must be set before any window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            // The config check runs before LoadSettings so settings are never read from a missing
            // file.
            SettingsHelper.ValidateConfigExists("SSAdmin.exe");
            LoadSettings();
            // Visual styles and text rendering must be configured before the splash creates its
            // first window.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            RenveNex.Splash.CreateSplash();
            RenveNex.Splash.Title = "Gallevan Administration";
            RenveNex.Splash.SplashMessage = "Starting Gallevan administration...";
            ProcessArguments(args);
            mainForm = new SSAdminMainForm();
            // The splash is given the main form and its show callback, so it can hand over to the
            // main window once startup completes.
            RenveNex.Splash.parent = mainForm;
            RenveNex.Splash.parentShow = new RenveNex.Splash.ShowMainWindow(mainForm.ShowMainWindow);
            // Application.Run is skipped when the form was disposed during construction, which
            // would otherwise throw.
            if (!mainForm.IsDisposed) {
                Application.Run(mainForm);
            }
        } /* Main */
    } /* AdminEntry */
} /* AdminStartup */
