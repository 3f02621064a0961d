using System.Windows.Controls;
using System.Windows.Data;
using MeldaRen;
using SSQuote.Model;
using Telerik.Windows.Controls;

namespace SSQuote
{
    /// <summary>
    /// The quoting window's graphics and ribbon: the design view hosted in dxHost, the tool tiles
    /// and the active tool's parameters on the design tab, and the library pane docked on the left.
    /// </summary>
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Puts the design view into its Windows Forms host; the view's device comes later.
        /// </summary>
        private bool InitializeDeviceIndependentGraphics()
        {
            dxHost.Child = new GraphicsView();
            return dxHost.Child != null;
        }

        /// <summary>
        /// The design tab lists the tools and the active tool's parameters; the library pane lists
        /// the template and feature drawings.
        /// </summary>
        private void SetUpRibbonContents()
        {
            _interaction = new InteractionViewModel(model);
            _ioViewModel = new IOViewModel(model);

            tools = (RadTileList)((RadRibbonGroup)tabDesign.Items[0]).Items[0];
            tools.ItemsSource = new[]
            {
                new Tool("Move", _interaction.MoveCommand), new Tool("Stretch", _interaction.StretchCommand),
                new Tool("Rotate", _interaction.RotateCommand), new Tool("Dimension", _interaction.DimensionCommand),
                new Tool("Attach feature", _interaction.AttachFeatureCommand), new Tool("Fillet", _interaction.FilletCommand),
            };
            pickHandlerParameters.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(InteractionViewModel.PickHandlerParameters)) { Source = _interaction });

            Group1.Items.Add(new LibraryView { Header = "Library", DataContext = _ioViewModel });
        }

        /// <summary>
        /// The design view is fitted to the drawing once the model has set it up.
        /// </summary>
        private bool InitializeDeviceDependantGraphics()
        {
            if (!(dxHost.Child is GraphicsView view) || model.Graphics == null)
                return false;
            model.Graphics.SetViewport(view.Width, view.Height);
            view.FitView(model.Graphics.StaticBounds);
            return true;
        }
    }
}
