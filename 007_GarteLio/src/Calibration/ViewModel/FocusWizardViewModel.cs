/*
 * Takes and shows focus photos for a calibration wizard, keeping the photo paths on a shared
 * CalibrationModel. The take-photo command gets the focus camera and captures an image while a
 * LightsManager is held open. It saves the image as a timestamped TIFF in a folder for the current
 * CameraType and stores that path in the matching model property. The show-photo command loads the
 * stored ortho path into DisplayedPhoto and opens a dialog bound to this view model. Has1Photo to
 * Has4Photo follow the count of the model's FocusPhotoPaths and are re-raised when the model
 * reports that property changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Resources;
using Calibration.Devices.RemoteControl;
using Calibration.Models;
using Imaging;
using Prism.Commands;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;

namespace Calibration.ViewModel
{
	public class FocusWizardViewModel : BindableBase, IDisposable
	{
		private int totalFocusPhotos;

		private readonly ICommand takePhotoCommand;

		public ICommand TakePhotoCommand
		{
			get { return takePhotoCommand; }
		}

		private readonly ICommand showPhotoCommand;

		public ICommand ShowPhotoCommand
		{
			get { return showPhotoCommand; }
		}

		private EditableBitmap displayedPhoto;

		public EditableBitmap DisplayedPhoto
		{
			get { return displayedPhoto; }
			set { SetProperty(ref displayedPhoto, value); }
		}

		/// <summary>
		/// Subscribed to in the constructor and unsubscribed from in Dispose.
		/// </summary>
		private CalibrationModel model;

		/// <summary>
		/// Each flag tests one more photo; with two FocusPhotoPaths, Has1Photo and Has2Photo are
		/// true and Has3Photo and Has4Photo are false.
		/// </summary>
		public bool Has1Photo
		{
			get { return model.FocusPhotoPaths.Count > 0; }
		}

		public bool Has2Photo
		{
			get { return model.FocusPhotoPaths.Count > 1; }
		}

		public bool Has3Photo
		{
			get { return model.FocusPhotoPaths.Count > 2; }
		}

		public bool Has4Photo
		{
			get { return model.FocusPhotoPaths.Count > 3; }
		}

		private string cameraType;
		public string CameraType
		{
			get { return cameraType; }
			set { SetProperty(ref cameraType, value); }
		}

		private bool disposedValue;

		public FocusWizardViewModel(CalibrationModel model, int totalFocusPhotos = 4)
		{
			this.model = model;
			this.totalFocusPhotos = totalFocusPhotos;

			this.model.PropertyChanged += Model_PropertyChanged;
			// Add changeable camera type so that wizard can be used to focus Calib Cam or Trim Lens
			
			this.CameraType = "OrthoCamera";

			takePhotoCommand = new DelegateCommand<object>(TakePhotoForCameraType);
			showPhotoCommand = new DelegateCommand<object>(ShowPhoto);
		}

		private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a FocusPhotoPaths change re-raises the four flags; other model properties are
			// ignored.
			List<string> refreshOn = new List<string> { "FocusPhotoPaths" };

			if(refreshOn.Contains(e.PropertyName))
			{
				RaisePropertyChanged(nameof(Has1Photo));
				RaisePropertyChanged(nameof(Has2Photo));
				RaisePropertyChanged(nameof(Has3Photo));
				RaisePropertyChanged(nameof(Has4Photo));
			}
		}
		/// <summary>
		/// Forgets the focus photos taken and frees the one shown.
		/// </summary>
		public void Clear()
		{
			model.OrthoCameraFocusPath = null;
			model.TrimCameraFocusPath = null;
			// The bitmap is disposed before the property is cleared, so its memory is freed and
			// the view is told the photo is gone.
			DisplayedPhoto?.Dispose();
			DisplayedPhoto = null;
		}

		private void Database_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			List<string> refreshOn = new List<string> { nameof(model.OrthoCameraFocusPath), nameof(model.TrimCameraFocusPath) };

			if(refreshOn.Contains(e.PropertyName))
			{
				RaisePropertyChanged(nameof(Has1Photo));
				RaisePropertyChanged(nameof(Has2Photo));
			}
		}

		private void TakePhoto(object parameter, string cameraType)
		{
			CalibHub.Client.Cameras.Basler focusCameraBasler = CalibHub.Client.Base.GetFocusCameraWithExceptionHandle();
			// With no focus camera, nothing is captured and both focus paths keep their values.
			if(focusCameraBasler == null)
				return;

			DesignPhoto designPhotoTaken;
			// The lights manager is disposed as soon as the capture returns, before the file is
			// written.
			using(LightsManager lightsManager = new LightsManager())
			{
				designPhotoTaken = Photo.Take(focusCameraBasler, lightsManager);
			}

			string dateTime = DateTime.Now.ToString(CalibrationModel.DateTimeFormat);
			string folder = model.CalibrationSetting.GetFocusAppCentricDirectory(cameraType);

			// The folder is created on first use, so the save below has somewhere to write.
			if(!Directory.Exists(folder))
				Directory.CreateDirectory(folder);

			// Any other camera type still takes the photo and creates the folder but records no
			// path.
			switch(cameraType)
			{
				case "OrthoCamera":
					model.OrthoCameraFocusPath = $@"{folder}\{dateTime}.tiff";

					// The null-conditional call skips the save when the capture produced no image.
					designPhotoTaken.LoadImage?.Save(model.OrthoCameraFocusPath);
					break;
				case "TrimCamera":
					model.TrimCameraFocusPath = $@"{folder}\{dateTime}.tiff";

					designPhotoTaken.LoadImage?.Save(model.TrimCameraFocusPath);
					break;
			}
		}

		private void ShowPhoto(object a)
		{
			// Only the ortho path is shown; with no path set, the command does nothing.
			if(model.OrthoCameraFocusPath != null)
			{
				// Paths containing this marker open in a separate image control and leave
				// DisplayedPhoto unchanged.
				if(model.OrthoCameraFocusPath.Contains("176_Trim Mag"))
				{
					ClassLibrary1.ImageControl imageControl = new ClassLibrary1.ImageControl();
					imageControl.Show_Image(model.OrthoCameraFocusPath);

				}
				else
				{
					EditableBitmap LoadImage = new EditableBitmap();
					LoadImage.Load(model.OrthoCameraFocusPath);

					DisplayedPhoto = LoadImage;

					CalibHub.Client.Templates.DisplayImageView ImageView = new CalibHub.Client.Templates.DisplayImageView
					{
						DataContext = this
					};

					// ShowDialog blocks until the window closes; the window reads DisplayedPhoto
					// through its DataContext.
					ImageView.ShowDialog();
				}
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// The flag turns repeat calls into no-ops, so the bitmap is not disposed twice.
			if(!disposedValue)
			{
				if(disposing)
				{
					if (model != null)
						model.PropertyChanged -= Model_PropertyChanged;

					// dispose displayed photo memory
					if (DisplayedPhoto != null)
					{
						DisplayedPhoto.Dispose();
					}
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
		}

		private void TakePhotoForCameraType(object parameter)
		{
			// CameraType is read when the command runs, so a change after construction picks the
			// target folder and path.
			TakePhoto(parameter, CameraType);
		}
	}
}
