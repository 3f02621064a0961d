using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Input;

using Windows = System.Windows;
using Controls = System.Windows.Controls;
using Media = System.Windows.Media;
using Point = System.Windows.Point;

using CalvoTia;
using TelbeRo;
using ObveRex;
using MeldaRen;

using Telerik.Windows.Controls;
using Xceed.Zip;


using GarteLio;
using GarteLio.GallevanDatabase;

using System.Net.Security;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using SSQuote.Properties;

namespace SSQuote
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : RadRibbonWindow, IDisposable
	{
        private QuoteModel model;
        private Model.InteractionViewModel _interaction;
        private Model.IOViewModel _ioViewModel;
        private ConnectionParameters connection;
        private bool smokeIsCurentlyActive = false;
        private RadTileList tools;
        private bool disposed;

        public Model.IOViewModel iOViewModel
        {
            get => _ioViewModel; set => _ioViewModel = value;
        }

        public Model.InteractionViewModel Interaction => _interaction;

		public MainWindow () : this (null)
		{
		}

		/// <summary>
		/// The splash is shown first so it is visible while the model, graphics and queue start up,
		/// and it is closed only after the queue is ready.
		/// </summary>
		public MainWindow (ConnectionParameters connection = null)
		{
            var splash = new SplashWindow();
            splash.Show();

            this.connection = connection;
			model = new QuoteModel ("SlabQuote.ini", this, connection);
			this.DataContext = model;

			if (BuildConfiguration.Demo)
			{
				Title += "  (Demonstration copy)";
			}
            else if (BuildConfiguration.Adp)
            {
                Title += "  (ADP Edition)";
            }

			// The model and the title are set before InitializeComponent, so bindings built from
			// the XAML find the data context at once.
			InitializeComponent ();

			// Each startup stage returns early after Close, so later stages never run against a
			// graphics host or model that failed to start.
			if (!InitializeDeviceIndependentGraphics ())
			{
				Close ();
				return;
			}

			// The model is initialised against the child of dxHost, the Windows Forms host, which
			// must exist, so this stays after InitializeComponent.
			if (!model.Initialize (dxHost.Child))
			{
				Close ();
				return;
			}

            SetUpRibbonContents();

			// Device dependent graphics are set up after the model and the ribbon contents are in
			// place.
			if (!InitializeDeviceDependantGraphics ())
			{
				Close ();
				return;
			}

			// The hook routes native messages of the window hosting the graphics to the model; the
			// window's handle is made here, so its HwndSource exists before the window is shown.
			HwndSource dxHostWindowSource = HwndSource.FromHwnd (new WindowInteropHelper (this).EnsureHandle ());
			dxHostWindowSource.AddHook (model.NativeWindowProc);

			Interaction.PropertyChanged += model_PropertyChanged;
			model.ActiveEditor_Changed += model_ActiveEditor_Changed;

			// Closing is cancelled only when the user picks Cancel in the save prompt; a processed
			// project closes without asking.
			Closing += (a, b) =>
			{
				if (model.Project.Processed)
					return;

				switch (model.AskSave())
				{
					case MessageBoxResult.Cancel:
						b.Cancel = true;
						break;
				}
			};

            // The constructor blocks here until the model's queue is available.
            model.WaitForQueAvailable();

            splash.Close();
        }

        /// <summary>
        /// The window comes back where it was last closed.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
		{
            base.OnSourceInitialized(e);
            string placement = Settings.Default.QuoteWindowPlacement;
            if (string.IsNullOrEmpty(placement))
                return;
            Rect bounds = Rect.Parse(placement);
            if (bounds.IsEmpty)
                return;
            Left = bounds.Left;
            Top = bounds.Top;
            Width = bounds.Width;
            Height = bounds.Height;
		}

        /// <summary>
        /// The active tool's help is shown over the design view.
        /// </summary>
        private void model_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
            if (e.PropertyName == nameof(Model.InteractionViewModel.PickHelp))
                input.ToolTip = Interaction.PickHelp;
		}

        /// <summary>
        /// Each tool's tile shows the tool's name.
        /// </summary>
        private void ButtonCollection_AutoGeneratingTile(object sender, AutoGeneratingTileEventArgs e)
        {
            if (e.Tile is ContentControl tile && tile.DataContext is Tool tool)
                tile.Content = tool.Name;
        }

        public void Dispose ()
		{
            if (disposed)
                return;
            disposed = true;
            Settings.Default.QuoteWindowPlacement = RestoreBounds.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Settings.Default.Save();
            if (_interaction != null)
            {
                _interaction.PropertyChanged -= model_PropertyChanged;
                _interaction.Dispose();
            }
            _ioViewModel?.Dispose();
            if (model != null)
                model.ActiveEditor_Changed -= model_ActiveEditor_Changed;
            dxHost.Child?.Dispose();
		}

        public bool Disposed
        {
            get { return disposed; }
        }

        #region PickHandler Buttons
        /// <summary>
        /// One tile of the design tab: a tool's name and the command that makes it active.
        /// </summary>
        private sealed class Tool
        {
            public Tool(string name, ICommand command) => (Name, Command) = (name, command);

            public string Name { get; }
            public ICommand Command { get; }
        }

        /// <summary>
        /// When no tool is active any more, no tile stays selected.
        /// </summary>
        private void model_ActiveEditor_Changed(bool obj)
		{
            if (!obj && tools != null)
                tools.SelectedItem = null;
		}

        /// <summary>
        /// Selecting a tool's tile makes the tool active.
        /// </summary>
        private void ButtonCollection_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] is Tool tool && tool.Command.CanExecute(null))
                tool.Command.Execute(null);
        }

        /// <summary>
        /// A key pressed over the design view goes to the active tool first.
        /// </summary>
        private void designScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (model.ActiveEditor != null && model.ActiveEditor.ProcessKey(e))
                e.Handled = true;
        }
        #endregion
    }
}
