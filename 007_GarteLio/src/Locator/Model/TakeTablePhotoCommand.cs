using System.ComponentModel;
using System.Drawing;
using GalviNia;

namespace Locator.Model
{
    public class TakeTablePhotoCommand : LocatorCommand
    {
        FENDETOCameraServiceController cameraService;

        bool hadEventHandler = false;

        public TakeTablePhotoCommand(LocatorViewModel model) : base(model)
        {
        }

        /// <summary>
        /// Replaces LocatorCommand.Dispose(bool). The base removal of the model's PropertyChanged
        /// handler runs only if this override calls base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }
        void StartCamera()
        {
            
        }
        /// <summary>
        /// Because handled is passed by ref, any value set here is seen by the caller.
        /// </summary>
        void CaptureBitmapOffActiveDevice(Bitmap bitmap, ForcedEXIFData exifData, string deviceId, ref bool handled)
        {
            
        }
        void SaveStd(Bitmap camImage)
        {
        }

        /// <summary>
        /// Go take the photo
        /// </summary>
        bool TakePhoto(object resetInterface)
        {
            
            // Returns true whatever resetInterface holds.
            return true;
        }

        void IntrinsicsFileName_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Do it
        /// </summary>
        /// <param name="parameter">meaningless</param>
        public override void Execute(object parameter)
        {
            
        }

        /// <summary>
        /// Do it if can
        /// </summary>
        /// <param name="parameter">Meaningless</param>
        /// <returns>Can</returns>
        public override bool CanExecute(object parameter)
        {
            // Returns true for any parameter, so bound controls stay enabled.
            return true;
        }
    }
}
