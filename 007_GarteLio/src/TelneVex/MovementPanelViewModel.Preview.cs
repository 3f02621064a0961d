using System;
using System.Windows.Threading;

namespace TelneVex
{
    /// <summary>
    /// The movement panel's first-part offsets and turns, its joint view model and nest, and the
    /// preview toggles it switches (lighting, background, part arrows).
    /// </summary>
    public partial class MovementPanelViewModel
    {
        private readonly Dispatcher creatorDispatcher = Dispatcher.CurrentDispatcher;
        private double offsetX;
        private double offsetY;
        private double offsetZ;
        private double rotationX;
        private double rotationY;
        private double rotationZ;
        private bool hideHighlightsVisable;
        private bool hideEdgesVisable;
        private bool backgroundVisible;
        private bool lightingOn = true;

        /// <summary>
        /// The preview image being processed; null for none.
        /// </summary>
        private object processing;

        /// <summary>
        /// The first part's offsets in millimetres and turns in degrees, as laid out (not swapped
        /// for a vertical orientation).
        /// </summary>
        public double OffsetX { get => offsetX; set => SetProperty(ref offsetX, value); }

        public double OffsetY { get => offsetY; set => SetProperty(ref offsetY, value); }

        public double OffsetZ { get => offsetZ; set => SetProperty(ref offsetZ, value); }

        public double RotationX { get => rotationX; set => SetProperty(ref rotationX, value); }

        public double RotationY { get => rotationY; set => SetProperty(ref rotationY, value); }

        public double RotationZ { get => rotationZ; set => SetProperty(ref rotationZ, value); }

        /// <summary>
        /// The locks the user set on the preview's and the nest's parts.
        /// </summary>
        public bool PartsLockedPreviewBackingstore { get; private set; }

        public bool PartsLockedNestBackingstore { get; private set; }

        private TelneVex2.JointViewModel jointViewModel => (TelneVex2.JointViewModel)parent.cutLayout.DataContext;

        private NestViewModel Nest => jointViewModel.Nest;

        public bool PreviewExists => joint.HasPreview;

        /// <summary>
        /// The image enhancement controls open while the slabs show enhanced images.
        /// </summary>
        public bool ImageEnhancementEnabled => Nest.UseEnhanced;

        /// <summary>
        /// Whether the preview is lit.
        /// </summary>
        public bool LightingOn => lightingOn;

        /// <summary>
        /// The preview's background colour.
        /// </summary>
        public System.Drawing.Color EnvironmentBackgroundLeft => PlacementDefinitionLoader.AppBackground;

        public void ToggleLighting()
        {
            lightingOn = !lightingOn;
            parent.RequestUpdateboardState();
            RaisePropertyChanged(nameof(LightingOn));
        }

        /// <summary>
        /// Switches the preview between the dark and the light background and keeps the choice.
        /// </summary>
        public void ToggleBackground()
        {
            movementSettings.PreviewBackgroundColor = PlacementDefinitionLoader.AppBackground == ViewportBackgroundColors.ViewportDark
                ? ViewportBackgroundColors.ViewportLight
                : ViewportBackgroundColors.ViewportDark;
            PlacementDefinitionLoader.AppBackground = movementSettings.PreviewBackgroundColor.Value;
            movementSettingsManager.Save();
            parent.RequestUpdateboardState();
        }

        public void ToggleShowArrows()
        {
            PartArrowVisible = !PartArrowVisible;
        }

        /// <summary>
        /// Centred on the screen of the window that hosts the editor, as that window is.
        /// </summary>
        private System.Drawing.Point GetCenteredLocation(TelneVexForm editor)
        {
            return GetCenteredLocation(editor.FindForm());
        }

        /// <summary>
        /// Runs the action on the thread that made the view model.
        /// </summary>
        private void InvokeIfRequired(Action action)
        {
            if (creatorDispatcher.CheckAccess())
                action();
            else
                creatorDispatcher.Invoke(DispatcherPriority.Normal, action);
        }
    }
}
