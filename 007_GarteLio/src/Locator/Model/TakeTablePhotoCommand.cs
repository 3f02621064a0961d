using System.ComponentModel;
using System.Drawing;
using GalviNia;
using Imaging;

namespace Locator.Model
{
    public class TakeTablePhotoCommand : LocatorCommand
    {
        FENDETOCameraServiceController cameraService;

        bool hadEventHandler = false;

        /// <summary>
        /// Takes the table photo whenever the model fires the camera.
        /// </summary>
        public TakeTablePhotoCommand(LocatorViewModel model) : base(model)
        {
            model.Model.OnFireCamera += Model_OnFireCamera;
            hadEventHandler = true;
        }

        void Model_OnFireCamera(object sender, System.EventArgs e)
        {
            TakePhoto(false);
        }

        /// <summary>
        /// Replaces LocatorCommand.Dispose(bool). The base removal of the model's PropertyChanged
        /// handler runs only if this override calls base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (hadEventHandler)
                    model.Model.OnFireCamera -= Model_OnFireCamera;
                hadEventHandler = false;
                if (cameraService != null)
                {
                    cameraService.OnPhotoAvailable -= CameraService_OnPhotoAvailable;
                    cameraService.Dispose();
                    cameraService = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The camera service (a host) takes the photo and hands it back when it is available.
        /// </summary>
        void StartCamera()
        {
            if (cameraService != null)
                return;
            cameraService = new FENDETOCameraServiceController(System.Windows.Threading.Dispatcher.CurrentDispatcher);
            cameraService.OnPhotoAvailable += CameraService_OnPhotoAvailable;
        }

        void CameraService_OnPhotoAvailable(object sender, PhotoAvailableEventArgs e)
        {
            bool handled = false;
            CaptureBitmapOffActiveDevice(e.Photo ?? new Bitmap(e.Name), null, e.Name, ref handled);
        }

        /// <summary>
        /// Because handled is passed by ref, any value set here is seen by the caller.
        /// </summary>
        void CaptureBitmapOffActiveDevice(Bitmap bitmap, ForcedEXIFData exifData, string deviceId, ref bool handled)
        {
            if (bitmap == null)
                return;
            SaveStd(bitmap);
            handled = true;
        }

        /// <summary>
        /// The photo becomes the table image the pins and targets are placed on.
        /// </summary>
        void SaveStd(Bitmap camImage)
        {
            model.Model.TableImage = new EditableBitmap(camImage);
        }

        /// <summary>
        /// Go take the photo; false when the camera service could not start a shot.
        /// </summary>
        bool TakePhoto(object resetInterface)
        {
            StartCamera();
            return cameraService.TakePhoto(false);
        }

        /// <summary>
        /// The camera's lens calibration changed: the camera starts again with it at the next photo.
        /// </summary>
        void IntrinsicsFileName_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (cameraService == null)
                return;
            cameraService.OnPhotoAvailable -= CameraService_OnPhotoAvailable;
            cameraService.Dispose();
            cameraService = null;
        }

        /// <summary>
        /// Do it
        /// </summary>
        /// <param name="parameter">meaningless</param>
        public override void Execute(object parameter)
        {
            TakePhoto(parameter);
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
