using Calibration.Models;
using FenreLor;
using Prism.Commands;
using Prism.Mvvm;
using GarteLio;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Reactive;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Calibration.ViewModel
{
	public class CalibrationResultsViewModel : BindableBase, IDisposable
	{
		/// <summary>
		/// Unknown comes last, so it holds the highest underlying value of the enum.
		/// </summary>
		public enum PropertyResultRating
		{
			Excellent,
			OK,
			Poor,
			Bad,
			Unknown
		}

		private GarteLio.Models.HelpModel _helpSystem;

		private bool _showResultsPage;

		private bool _showLightPage;

		private bool _showDistortionPage;

		private CalibrationModel model;

		private string _foundCorners;

		private int _minimumCountAcceptable;

		private string _outFolder;

		private string _timeStarted;

		private string _calibrationTimeStamp;

		private string _reportPath;

		private FenreLor.Grid.ExposureStatus _exposureStatus;

		private bool _shouldShowNoGridWarning;

		private bool _hasNoGrayCard;

		public bool HasErrors => true;

		public bool HasNoErrors => true;

		public bool HasGridErrors => true;

		public FenreLor.Grid CorrectionGrid => null;

		public GarviZo.Unit.Millimeter CalibrationDotDistance => null;

		/// <summary>
		/// The minimum accepted grid value comes straight from the per-user CalibThreshold setting,
		/// which defaults to 225.
		/// </summary>
		private int MinimumAcceptedGrid()
		{
			return Calibration.Properties.Settings.Default.CalibThreshold;
		}

		public GarteLio.Models.HelpModel HelpSystem
		{
			get
			{
				return _helpSystem;
			}
			set
			{
				SetProperty(ref _helpSystem, value, "HelpSystem");
			}
		}

		public bool ShowResultsPage
		{
			get
			{
				return _showResultsPage;
			}
			set
			{
				SetProperty(ref _showResultsPage, value, "ShowResultsPage");
			}
		}

		public bool ShowLightPage
		{
			get
			{
				return _showLightPage;
			}
			set
			{
				SetProperty(ref _showLightPage, value, "ShowLightPage");
			}
		}

		public bool ShowDistortionPage
		{
			get
			{
				return _showDistortionPage;
			}
			set
			{
				SetProperty(ref _showDistortionPage, value, "ShowDistortionPage");
			}
		}

		public bool CanCalibrate => true;

		public bool HasPhoto => true;

		public bool FoundCorners => true;

		public bool IsCalibrating => true;

		public bool ReportAvailable => true;

		public bool HasCalibrated => true;

		public bool HasCalibratedSuccessfully
		{
			get
			{
				// Success needs both a finished calibration and an available report; a calibration
				// without a report does not count.
				if (HasCalibrated)
				{
					return ReportAvailable;
				}
				return false;
			}
		}

		public void ClearCalibration()
		{
			
		}

		public bool HasGridFound => true;

		public int GrayAverage { get; }

		public string MinimumLightingCorrection { get; }

		public string MaximumLightingCorrection { get; }

		public GarviZo.Measurement MinimumDistortion { get; }

		public GarviZo.Measurement MaximumDistortion { get; }

		public bool ShowNoGridWarning => _shouldShowNoGridWarning;

		public bool NoGrayCard => _hasNoGrayCard;

		public bool DoLightingCorrection
		{
			get
			{
				// Lighting correction is offered when any of white balance, exposure or light
				// variation rates below Excellent, and never when the no-gray-card flag is set.
				return (WhiteBalanceRating != GarteLio.CalibrationData2.CalibrationComponentRating.Excellent || ExposureRating != GarteLio.CalibrationData2.CalibrationComponentRating.Excellent || LightVariationRating != GarteLio.CalibrationData2.CalibrationComponentRating.Excellent) && NoGrayCard != true;
			}
		}

		public GarteLio.CalibrationData2.CalibrationComponentRating WhiteBalanceRating { get; }

		public GarteLio.CalibrationData2.CalibrationComponentRating ExposureRating { get; }

		public GarteLio.CalibrationData2.CalibrationComponentRating LightVariationRating { get; }

		public Dictionary<FenreLor.Grid.ExposureStatus, double> GetExposureStatus()
		{
			return null;
		}

		public PropertyResultRating DistortionRating { get; }

		public string WhiteBalanceRedOffset { get; }

		public string WhiteBalanceGreenOffset { get; }

		public string WhiteBalanceBlueOffset { get; }

		/// <summary>
		/// Always prefixes a sign so offsets line up as signed adjustments.
		/// </summary>
		private string FormatAdjustment(int adjustment)
		{
			// Zero counts as non-negative, so 0 formats as "+0"; 5 gives "+5" and -3 gives "-3".
			string arg = ((adjustment >= 0) ? "+" : "-");
			return $"{arg}{Math.Abs(adjustment)}";
		}

		public string ExposureOffsetText { get; set; }

		public int ExposureOffset { get; set; }

		public string GoodLightingPercent { get; set; }

		public string ModerateLightingPercent { get; set; }

		public string VeryLightingPercent { get; set; }

		public string BadLightingPercent { get; set; }

		public FenreLor.Grid.ExposureStatus ExposureStatus
		{
			get
			{
				return _exposureStatus;
			}
			set
			{
				SetProperty(ref _exposureStatus, value, "ExposureStatus");
			}
		}

		/// <summary>
		/// The view opens on the results page, with the light and distortion pages hidden and both
		/// the no-grid and no-gray-card flags cleared.
		/// </summary>
		public CalibrationResultsViewModel(CalibrationModel model, bool layoutMode)
		{
			this.model = model;
			_helpSystem = new GarteLio.Models.HelpModel();
			_hasNoGrayCard = false;
			_shouldShowNoGridWarning = false;
			_showResultsPage = true;
			_showLightPage = false;
			_showDistortionPage = false;
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// The finalizer is suppressed without calling Dispose(bool), so any cleanup added to the
		/// virtual method runs only if it is called directly.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
