namespace TelneVex2
{
    using GarviZo;
    using Prism.Mvvm;
    using TelneVex;

    /// <summary>
    /// The cut layout's view model: the joint, its nest, its saved transforms and the 2D shortcuts
    /// (orientation and turns of the working part, in the joint's degrees).
    /// </summary>
    public class JointViewModel : BindableBase
    {
        private PartLayoutState partState;
        private bool previewLocked;

        public JointViewModel(Joint joint)
        {
            Joint = joint;
            Nest = new NestViewModel(joint);
            TransformsModel = new SavedTransformsModel();
        }

        public Joint Joint { get; }

        public NestViewModel Nest { get; }

        public SavedTransformsModel TransformsModel { get; }

        public PartLayoutState PartState
        {
            get { return partState; }
            set { SetProperty(ref partState, value); }
        }

        /// <summary>
        /// Whether the parts are locked in the preview; toggled by PreviewLockToggle.
        /// </summary>
        public bool PreviewLocked
        {
            get { return previewLocked; }
            private set { SetProperty(ref previewLocked, value); }
        }

        /// <summary>
        /// The layout options changed: the nest's parts are drawn again.
        /// </summary>
        public void DefineOptions()
        {
            Nest.ForceRefreshParts();
        }

        public void Horizontal()
        {
            Turn(0, false);
        }

        public void Vertical()
        {
            Turn(90, false);
        }

        public void RotateCW()
        {
            Turn(-15, true);
        }

        public void RotateCCW()
        {
            Turn(15, true);
        }

        public void Rotate90CCW()
        {
            Turn(90, true);
        }

        public void Rotate180()
        {
            Turn(180, true);
        }

        /// <summary>
        /// Lines the working part up with the base: the joint snaps again from no user move.
        /// </summary>
        public void Align()
        {
            Joint.ResetSnap();
            RequestNestLayouts();
        }

        /// <summary>
        /// The nest lays its parts out again.
        /// </summary>
        public void RequestNestLayouts()
        {
            Nest.RefreshPartModels();
        }

        public void PreviewLockToggle()
        {
            PreviewLocked = !PreviewLocked;
        }

        /// <summary>
        /// Sets the working part's turn about z, or adds to it, and lays the nest out again.
        /// </summary>
        private void Turn(double degrees, bool relative)
        {
            double turn = relative ? Joint.RotateZ.Datum + degrees : degrees;
            Joint.RotateZ = new GarviZo.Unit.Degree(turn % 360.0);
            RequestNestLayouts();
        }
    }
}
