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

        public Model.IOViewModel iOViewModel
        {
            get => null; set { }
        }

        public Model.InteractionViewModel Interaction => null;

		public MainWindow ()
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

			// The hook routes native messages of the hosted graphics window to the model; it needs
			// the window's HwndSource.
			HwndSource dxHostWindowSource = PresentationSource.FromVisual (dxHost.Child) as HwndSource;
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

        protected override void OnSourceInitialized(EventArgs e)
		{
		}

        private void model_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
		}

        private void ButtonCollection_AutoGeneratingTile(object sender, AutoGeneratingTileEventArgs e)
        {
        }

        public void Dispose ()
		{
		}

        public bool Disposed
        {
            get { return true; }
        }

        #region PickHandler Buttons
        private void model_ActiveEditor_Changed(bool obj)
		{
		}

        private void ButtonCollection_SelectionChanged(object sender, Telerik.Windows.Controls.RadSelectionChangedEventArgs e)
        {
        }

        private void designScreen_KeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion
    }
}
