/*
 * Application entry point that installs exception hooks, prepares the environment, picks the
 * window icon and opens the connection. When a connection exists and the arguments ask for it, it
 * runs a slab browser or a job browser as the only window and returns. Otherwise it builds the
 * main form and runs it through a single-instance application. A splash is shown unless the
 * arguments suppress it or the SplashFail setting is already set; the flag is raised before the
 * splash and lowered only once the main form exists. The finally block tears down shared resources
 * on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using JobManagement;
using Microsoft.VisualBasic.ApplicationServices;
using RenveNex;
using PelleVio;
using GarteLio;
using Gallevan;
using Gallevan.Properties;

namespace Startup
{
    internal static partial class Program
    {
        private static MainForm currentMainForm;
        private static EventWaitHandle instanceSignal;
        private static System.Threading.Timer backgroundTimer;

        [STAThread]
        private static void Main(string[] args)
        {
            // Both hooks are attached before any setup, so exceptions thrown during startup reach
            // them: ThreadException covers the UI message loop and UnhandledException covers other
            // threads.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            Application.ThreadException += OnThreadException;
            // From here on, every check uses the array that InitializeEnvironment returns, not the
            // raw arguments.
            args = InitializeEnvironment(args);
            Application.EnableVisualStyles();

            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so the icon matches the
            // running bitness.
            if (IntPtr.Size == 4)
            {
                WindowsHelper.DefaultWindowIcon = Resources.Icon32Bit;
            }
            else
            {
                WindowsHelper.DefaultWindowIcon = Resources.Icon64Bit;
            }

            InitializeConnection();

            // HASP access is disabled only when a connection exists and browser-only mode or the
            // job browser is requested. In every other case HASP is initialized and old sessions
            // are cleaned up before any UI appears.
            if (PublicSettings.CurrentConnection != null && (IsBrowserOnlyMode(args) || IsJobBrowserRequested(args)))
            {
                MainForm.DisableHaspAccess = true;
            }
            else
            {
                InitializeHaspAccess();
                CleanupOldSessions();
            }

            try
            {
                SettingsHelper.ValidateConfigExists("Gallevan.exe");
                ProcessCommandLine(args);

                // Records whether this run raised SplashFail, so that only this run lowers it
                // again.
                bool splashShown = false;
                if (!IsSplashSuppressed(args) && !Settings.Default.SplashFail)
                {
                    splashShown = true;
                    // Raised before the splash is created and lowered after the main form is
                    // constructed; a failure in between leaves it true, and the check above then
                    // skips the splash.
                    Settings.Default.SplashFail = true;
                    Splash.CreateSplash();
                    Splash.Title = "Gallevan";
                    Splash.SplashMessage = Resources.Starting_Gallevan;

                    string version = null;
                    string copyright = null;
                    string product = null;
                    string description = null;
                    // The four ref strings start null and are filled by the call.
                    ApplicationInfo.GetAssemblyInfo("Gallevan", ref version, ref copyright, ref product, ref description);
                    Splash.Copyright = copyright;
                    Splash.Product = product;
                    if (IntPtr.Size == 4)
                    {
                        Splash.Version = version + "  (x86)";
                    }
                    else
                    {
                        Splash.Version = version + "  (x64)";
                    }
                }

                // Pumps pending messages so the splash can paint before startup continues.
                Application.DoEvents();

                if (PublicSettings.CurrentConnection != null)
                {
                    // Splash.parent and parentShow hand the window over to the slab browser when
                    // the splash shuts down. The return skips the single-instance setup, but the
                    // finally block still runs.
                    if (IsBrowserOnlyMode(args) || IsSlabBrowserRequested(args))
                    {
                        SlabBrowser slabBrowser = new SlabBrowser(
                            PublicSettings.CurrentConnection,
                            false,
                            (List<string>)null,
                            new SlabBrowser.SaveSlabsToLayout(MainForm.SaveSlabsToLayout),
                            (NWDSecurity.Security)null,
                            false,
                            (List<string>)null,
                            "");
                        slabBrowser.OnOpenLayout += new SlabBrowser.OpenLayoutHandler(MainForm.ShowJobBrowser);
                        Splash.parent = slabBrowser;
                        Splash.parentShow = new Splash.ShowMainWindow(slabBrowser.ShowMainWindow);
                        Splash.Shutdown();
                        Application.Run(slabBrowser);
                        return;
                    }

                    if (IsJobBrowserRequested(args))
                    {
                        // Unlike the other paths, this one sets no Splash.parent; the returned
                        // form is brought to front and run directly.
                        Form jobBrowser = MainForm.ShowJobBrowser(Guid.Empty, new JobBrowser.OpenLayoutHandler(OnJobBrowserOpenLayout));
                        Splash.Shutdown();
                        jobBrowser.BringToFront();
                        Application.Run(jobBrowser);
                        return;
                    }
                }

                // Attaches OnStartupNextInstance to the StartupNextInstance event, then applies
                // per-instance setup and command-line options before the main form is built.
                SingleInstanceApplication singleInstance = new SingleInstanceApplication();
                singleInstance.StartupNextInstance += new StartupNextInstanceEventHandler(OnStartupNextInstance);
                InitializeInstance(args);
                ApplyCommandLineOptions(args);

                // The using block disposes the main form once Run returns or throws.
                using (MainForm mainForm = new MainForm())
                {
                    Splash.parent = mainForm;
                    Splash.parentShow = new Splash.ShowMainWindow(mainForm.ShowMainWindow);
                    if (splashShown)
                    {
                        Settings.Default.SplashFail = false;
                    }

                    // currentMainForm is non-null only while Run is active, so static handlers see
                    // null before and after.
                    currentMainForm = mainForm;
                    ConfigureMainForm(args, mainForm);
                    singleInstance.Run(currentMainForm);
                    currentMainForm = null;
                }
            }
            finally
            {
                // Runs after the browser returns and after exceptions too; the null-conditional
                // calls cover a signal or timer that was never created.
                ShutdownCef();
                instanceSignal?.Dispose();
                backgroundTimer?.Dispose();
            }
        }
    }
}
