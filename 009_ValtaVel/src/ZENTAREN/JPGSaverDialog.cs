using Imaging;
using ValtaVel;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZENTAREN
{
    /// <summary>
    /// Hosts an image size optimisation control and a bitmap manipulator control inside an extended
    /// file dialog; the optimizer is fixed at construction.
    /// </summary>
    public class JPGSaverDialog : FileDialogExtenders.FileDialogControlBase
    {
        private EditableBitmap mvarSourceImage;

        private IContainer components;
        private ImageSizeOptimizationControl imageSizeOptimizationControl;
        private BitmapManipulatorControl bitmapManipulatorControl;
        public ImageOptimizer Optimizer { get; }
        public string FileName { get; set; }
        public string InitialDirectory { get; set; }
        public EditableBitmap SourceImage
        {
            get { return mvarSourceImage; }
            set { mvarSourceImage = value; imageSizeOptimizationControl.SourceImage = value; }
        }

        /// <summary>
        /// Builds an optimizer with no source bitmap, so the image must be supplied later through
        /// SourceImage.
        /// </summary>
        public JPGSaverDialog(int quality = 100, int limit = int.MaxValue)
            : this(ImageOptimizer.FromBitmap(null, quality, limit))
        {
        }

        /// <summary>
        /// Subscribes to the optimizer's change notifications; the optimizer must not be null or
        /// the subscription throws.
        /// </summary>
        public JPGSaverDialog(ImageOptimizer optimizer)
        {
            InitializeComponent();

            Optimizer = optimizer;
            Optimizer.PropertyChanged += OptimizerPropertyChanged;
            imageSizeOptimizationControl.Optimizer = optimizer;
        }

        private void OptimizerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            components = new Container();
            imageSizeOptimizationControl = new ImageSizeOptimizationControl();
            bitmapManipulatorControl = new BitmapManipulatorControl();
            SuspendLayout();
            Controls.Add(imageSizeOptimizationControl);
            Controls.Add(bitmapManipulatorControl);
            ResumeLayout(false);
        }
    }
}
