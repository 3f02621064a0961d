using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using FENDETOSecurity;
using Gallevan;
using Gallevan.Properties;
using GarteLio;
using ObtaNor.TelneVex2;

namespace Startup
{
    /// <summary>
    /// The start-up steps Main calls, in the order it calls them.
    /// </summary>
    internal static partial class Program
    {
        private static readonly string logFile = Path.Combine(Path.GetTempPath(), "Gallevan.log");

        /// <summary>
        /// Appends a time-stamped line to Gallevan.log in the temporary folder.
        /// </summary>
        internal static void Log(string message)
        {
            File.AppendAllText(logFile, DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
        }

        private static void OnUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            Log("Unhandled exception: " + e.ExceptionObject);
        }

        private static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Log("Thread exception: " + e.Exception);
            MessageBox.Show(e.Exception.Message, Resources._Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Routes exceptions of the user interface thread to OnThreadException and makes the
        /// program's folder the working folder, so relative paths resolve beside Gallevan.exe.
        /// Files named on the command line are returned with their full paths from the folder
        /// the program started in.
        /// </summary>
        internal static string[] InitializeEnvironment(string[] args)
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            string[] fullArgs = args.Select(arg => File.Exists(arg) ? Path.GetFullPath(arg) : arg).ToArray();
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            return fullArgs;
        }

        /// <summary>
        /// PublicSettings reads the saved connections on first use; without a current one the
        /// browser launches are skipped and the main window opens.
        /// </summary>
        private static void InitializeConnection()
        {
            if (PublicSettings.CurrentConnection == null)
            {
                Log(Resources.A_Gallevan_database_has_not_b);
            }
        }

        /// <summary>
        /// True when an option is given as /name or -name, in any case.
        /// </summary>
        private static bool HasOption(string[] args, string name)
        {
            return args.Any(arg => (arg.StartsWith("/") || arg.StartsWith("-")) && string.Equals(arg.Substring(1), name, StringComparison.OrdinalIgnoreCase));
        }

        internal static bool IsBrowserOnlyMode(string[] args) => HasOption(args, "browser");

        internal static bool IsSlabBrowserRequested(string[] args) => HasOption(args, "slabbrowser");

        internal static bool IsJobBrowserRequested(string[] args) => HasOption(args, "jobbrowser");

        internal static bool IsSplashSuppressed(string[] args) => HasOption(args, "nosplash");

        private static void ProcessCommandLine(string[] args)
        {
            Log("Command line: " + string.Join(" ", args));
        }

        /// <summary>
        /// Asks the dongle for the program's licences. A refused login leaves the dongle object
        /// without licences: the main window then keeps its product buttons disabled.
        /// </summary>
        private static void InitializeHaspAccess()
        {
            MainForm.Hasp = new Security();
            if (!MainForm.Hasp.Login(Assembly.GetEntryAssembly().GetName().Name, Settings.Default.DefaultUser, -1))
            {
                Log(Resources.No_Gallevan_licenses_found);
            }
        }

        /// <summary>
        /// The hand-over between launches of one user: the first launch keeps its process id in
        /// this file; a later launch leaves its arguments beside it and signals.
        /// </summary>
        private static readonly string instanceFile = Path.Combine(Path.GetTempPath(), "Gallevan." + Environment.UserName + ".instance");

        /// <summary>
        /// Single-instance start. A launch while another runs leaves its arguments for the running
        /// one, sets instanceSignal and exits. The first launch records itself, and backgroundTimer
        /// looks for handed-over arguments twice a second and gives them to OnStartupNextInstance.
        /// The timer reads the argument files whether or not the signal (a named event) reached it.
        /// </summary>
        private static void InitializeInstance(string[] args)
        {
            instanceSignal = new EventWaitHandle(false, EventResetMode.AutoReset, "Gallevan.Instance." + Environment.UserName);
            if (IsAnotherInstanceRunning())
            {
                File.WriteAllLines(instanceFile + ".args-" + Guid.NewGuid().ToString("N"), args);
                instanceSignal.Set();
                Log("Handed over to the running Gallevan: " + string.Join(" ", args));
                Environment.Exit(0);
            }
            File.WriteAllText(instanceFile, Process.GetCurrentProcess().Id.ToString());
            backgroundTimer = new System.Threading.Timer(state => TakeHandedOverArguments(), null, 500, 500);
        }

        private static bool IsAnotherInstanceRunning()
        {
            if (!File.Exists(instanceFile) || !int.TryParse(File.ReadAllText(instanceFile), out int id) || id == Process.GetCurrentProcess().Id)
            {
                return false;
            }
            try
            {
                // A process that started after the file was written only reuses the id of an ended one.
                Process process = Process.GetProcessById(id);
                return !process.HasExited && process.StartTime <= File.GetLastWriteTime(instanceFile);
            }
            catch (ArgumentException)
            {
                // No process has that id any more: the last first launch has ended.
                return false;
            }
        }

        /// <summary>
        /// Runs on the timer's thread: each file of handed-over arguments goes, on the window's
        /// thread, to OnStartupNextInstance, then is deleted.
        /// </summary>
        private static void TakeHandedOverArguments()
        {
            MainForm mainForm = currentMainForm;
            instanceSignal.WaitOne(0);
            if (mainForm == null || !mainForm.IsHandleCreated)
            {
                return;
            }
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(instanceFile), Path.GetFileName(instanceFile) + ".args-*"))
            {
                string[] args = File.ReadAllLines(file);
                File.Delete(file);
                mainForm.BeginInvoke(new Action(() => OnStartupNextInstance(mainForm, new StartupNextInstanceEventArgs(new ReadOnlyCollection<string>(args), true))));
            }
        }

        /// <summary>
        /// A job given as /job:ID opens its layout once the main window shows.
        /// </summary>
        private static void ApplyCommandLineOptions(string[] args)
        {
            string job = args.FirstOrDefault(arg => arg.StartsWith("/job:", StringComparison.OrdinalIgnoreCase));
            if (job != null)
            {
                MainForm.StartupLayoutJob = new Guid(job.Substring(5));
            }
        }

        /// <summary>
        /// Puts the main window where the user left it and opens the files named on the command line.
        /// </summary>
        private static void ConfigureMainForm(string[] args, MainForm mainForm)
        {
            mainForm.StartPosition = FormStartPosition.Manual;
            mainForm.Location = Settings.Default.MainWindowLocation;
            mainForm.Size = Settings.Default.MainWindowSize;
            mainForm.WindowState = Settings.Default.WindowState;
            mainForm.OpenFiles(args.Where(File.Exists).ToArray());
        }

        /// <summary>
        /// The job browser of a browser-only launch opens a layout in the full program, which
        /// starts for it (or, when it runs already, gets the job through OnStartupNextInstance).
        /// </summary>
        internal static void OnJobBrowserOpenLayout(Guid jobId)
        {
            Process.Start(Application.ExecutablePath, "/job:" + jobId);
        }

        /// <summary>
        /// A second launch hands its arguments to the window already running.
        /// </summary>
        private static void OnStartupNextInstance(object sender, StartupNextInstanceEventArgs e)
        {
            string[] args = e.CommandLine.ToArray();
            e.BringToForeground = true;
            currentMainForm?.Activate();
            ProcessCommandLine(args);
            ApplyCommandLineOptions(args);
            currentMainForm?.OpenFiles(args.Where(File.Exists).ToArray());
            currentMainForm?.OpenStartupLayout();
        }
        /// <summary>
        /// GLBViewer is a WPF window: its two calls stand in methods of their own, which run (and
        /// are compiled) only where WPF loads.
        /// </summary>
        private static void CleanupOldSessions()
        {
            if (WindowsHelper.WpfLoads)
            {
                GLBViewerCleanupOldSessions();
            }
        }

        private static void ShutdownCef()
        {
            if (WindowsHelper.WpfLoads)
            {
                GLBViewerShutdownCef();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GLBViewerCleanupOldSessions()
        {
            GLBViewer.CleanupOldSessions();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GLBViewerShutdownCef()
        {
            GLBViewer.ShutdownCef();
        }
    }
}
