using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using CalvoTia;
using FenreLor;
using GarteLio.GallevanDatabase;
using MeldaRen;
using Forms = System.Windows.Forms;

namespace SSQuote
{
    /// <summary>
    /// The quoting window's half of the model: the drawing the design view shows and its tools act
    /// on, the template being quoted (the project), the tool that is active, and the settings read
    /// from the window's settings file.
    /// </summary>
    public partial class QuoteModel : IGeometricModel
    {
        private const int WM_KEYDOWN = 0x0100;

        /// <summary>
        /// The window the model prompts over, kept as a DependencyObject.
        /// </summary>
        private readonly DependencyObject window;
        private readonly Task<Dictionary<string, string>> que = Task.FromResult(new Dictionary<string, string>());
        private ReadOnlyCollection<AbstractInteractiveGeometryModel> elements = new ReadOnlyCollection<AbstractInteractiveGeometryModel>(new AbstractInteractiveGeometryModel[0]);
        private readonly ObservableCollection<InputRequest> inputRequests = new ObservableCollection<InputRequest>();
        private AbstractPickHandler activeEditor;

        public QuoteModel()
        {
            Project = new TemplateFile("Untitled.dxf", History);
        }

        /// <summary>
        /// A model for the window; its settings file is read on the model's queue while the window
        /// builds its graphics (WaitForQueAvailable waits for it and takes the folders read).
        /// </summary>
        public QuoteModel(string settingsFile, Window window, ConnectionParameters connection) : this()
        {
            this.window = window;
            Connection = connection;
            que = Task.Run(() => ReadSettings(settingsFile));
        }

        /// <summary>
        /// The database the window was opened on; null without one.
        /// </summary>
        public ConnectionParameters Connection { get; }

        /// <summary>
        /// Raised with true when a tool becomes active and with false when none is.
        /// </summary>
        public event Action<bool> ActiveEditor_Changed;

        /// <summary>
        /// The undo history of the template being quoted.
        /// </summary>
        public History History { get; } = new History();

        /// <summary>
        /// The template being quoted; it is processed while it has no changes left to save.
        /// </summary>
        public TemplateFile Project { get; private set; }

        /// <summary>
        /// The design view's model, made on the graphics host when the model is initialised.
        /// </summary>
        public GraphicsViewModel Graphics { get; private set; }

        /// <summary>
        /// The tool the design view's picks go to: the one left leaves its mode, the new one enters
        /// it.
        /// </summary>
        public AbstractPickHandler ActiveEditor
        {
            get => activeEditor;
            set
            {
                if (activeEditor == value)
                    return;
                activeEditor?.ExitToolMode();
                activeEditor = value;
                activeEditor?.EnterToolMode();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActiveEditor)));
                ActiveEditor_Changed?.Invoke(activeEditor != null);
            }
        }

        /// <summary>
        /// Sets the design view up on the graphics host; false when there is no host to draw on.
        /// </summary>
        public bool Initialize(Forms.Control host)
        {
            if (host == null)
                return false;
            Graphics = new GraphicsViewModel(this);
            (host as GraphicsView)?.SetViewModel(Graphics);
            return true;
        }

        /// <summary>
        /// Native messages of the hosted graphics window: a key pressed there goes to the active
        /// tool first.
        /// </summary>
        public IntPtr NativeWindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_KEYDOWN && activeEditor != null && activeEditor.ProcessKey((Forms.Keys)(int)wParam))
                handled = true;
            return IntPtr.Zero;
        }

        /// <summary>
        /// Asks whether to save the template's changes; Yes saves them.
        /// </summary>
        public MessageBoxResult AskSave()
        {
            MessageBoxResult result = window is Window owner
                ? MessageBox.Show(owner, $"Save the changes to {Project.Name}?", "Quote", MessageBoxButton.YesNoCancel, MessageBoxImage.Question)
                : MessageBox.Show($"Save the changes to {Project.Name}?", "Quote", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
                Project.Save();
            return result;
        }

        /// <summary>
        /// Blocks until the model's queue has done its start-up work (the settings file read), then
        /// takes the folders read, on the caller's thread: the library folder first, so the
        /// template folder's change reloads the library with both.
        /// </summary>
        public void WaitForQueAvailable()
        {
            Dictionary<string, string> settings = que.Result;
            if (settings.TryGetValue(nameof(LibraryInstallDirectory), out string library))
                LibraryInstallDirectory = library;
            if (settings.TryGetValue(nameof(TemplateDirectory), out string templates))
                TemplateDirectory = templates;
        }

        /// <summary>
        /// The settings file's Name=Value lines; none when there is no file.
        /// </summary>
        private static Dictionary<string, string> ReadSettings(string settingsFile)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            if (!File.Exists(settingsFile))
                return settings;
            foreach (string line in File.ReadAllLines(settingsFile))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                    settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
            return settings;
        }

        #region IGeometricModel
        public ReadOnlyCollection<AbstractInteractiveGeometryModel> Elements
        {
            get => elements;
            set { elements = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Elements))); }
        }

        public PickModel PickModel { get; set; } = new PickModel();

        public void AddElement(AbstractInteractiveGeometryModel element)
        {
            Elements = new ReadOnlyCollection<AbstractInteractiveGeometryModel>(new List<AbstractInteractiveGeometryModel>(elements) { element });
        }

        public void ReplaceElement(AbstractInteractiveGeometryModel element, AbstractInteractiveGeometryModel replacement)
        {
            List<AbstractInteractiveGeometryModel> list = new List<AbstractInteractiveGeometryModel>(elements);
            int at = list.IndexOf(element);
            if (at < 0)
                return;
            list[at] = replacement;
            Elements = new ReadOnlyCollection<AbstractInteractiveGeometryModel>(list);
        }

        public void AddInputRequest(InputRequest request)
        {
            inputRequests.Add(request);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InputRequests)));
        }

        public void RemoveInputRequest(InputRequest request)
        {
            if (inputRequests.Remove(request))
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(InputRequests)));
        }

        public ReadOnlyObservableCollection<InputRequest> InputRequests => new ReadOnlyObservableCollection<InputRequest>(inputRequests);
        #endregion
    }
}
