using Calibration.Models;
using FenreLor;
using Prism.Commands;
using Prism.Mvvm;
using GarteLio;
using System;
using System.Collections.Generic;
using System.Linq;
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

		/// <summary>
		/// A grid error, or a distortion rated poor or worse.
		/// </summary>
		public bool HasErrors => HasGridErrors || DistortionRating >= PropertyResultRating.Poor;

		public bool HasNoErrors => HasCalibrated && !HasErrors;

		/// <summary>
		/// Fewer dots found than the accepted minimum is a grid error.
		/// </summary>
		public bool HasGridErrors => HasCalibrated && (model.Detector.CalibrationDots?.Count ?? 0) < MinimumAcceptedGrid();

		public FenreLor.Grid CorrectionGrid => model.CorrectionGrid;

		public GarviZo.Unit.Millimeter CalibrationDotDistance => (GarviZo.Unit.Millimeter)new GarviZo.Measurement(Calibration.Properties.Settings.Default.CalibDotDistance, GarviZo.ParseStyle.EuropeanUnits);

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

		public bool CanCalibrate => HasPhoto && !IsCalibrating;

		public bool HasPhoto => null != model.Image;

		public bool FoundCorners => model.HasGrid;

		public bool IsCalibrating => model.IsCalibrating;

		/// <summary>
		/// The report is the list of the dots found with their corrections.
		/// </summary>
		public bool ReportAvailable => FoundCorners;

		public bool HasCalibrated => null != model.Detector;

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
			model.ClearCalibration();
		}

		public bool HasGridFound => FoundCorners;

		public int GrayAverage { get; }

		/// <summary>
		/// The smallest and largest gain the lighting correction gives a band of the picture, in
		/// percent (gray: the mean of the channels).
		/// </summary>
		public string MinimumLightingCorrection => LightingCorrection(gains => gains.Min());

		public string MaximumLightingCorrection => LightingCorrection(gains => gains.Max());

		/// <summary>
		/// The picture is lit in this many bands of rows.
		/// </summary>
		public const int LightingBands = 8;

		private string LightingCorrection(Func<IEnumerable<double>, double> pick)
		{
			if (!HasPhoto)
				return null;
			var whites = model.BandWhites(LightingBands);
			double brightest = Gray(whites, BrightestBand(whites));
			var gains = Enumerable.Range(0, LightingBands).Where(band => Gray(whites, band) > 0).Select(band => brightest / Gray(whites, band) - 1);
			return FormatAdjustment((int)Math.Round(100 * pick(gains))) + "%";
		}

		/// <summary>
		/// The smallest and largest distance a dot is moved onto the grid, in millimetres.
		/// </summary>
		public GarviZo.Measurement MinimumDistortion => Distortion(deltas => deltas.Min());

		public GarviZo.Measurement MaximumDistortion => Distortion(deltas => deltas.Max());

		private GarviZo.Measurement Distortion(Func<IEnumerable<double>, double> pick)
		{
			if (!FoundCorners || model.Detector.CalibrationDots.Count < 2)
				return null;
			double millimetresPerPixel = model.MillimetresPerPixel(CalibrationDotDistance.Datum);
			return new GarviZo.Measurement(new GarviZo.Unit.Millimeter(pick(model.Detector.CalibrationDots.Select(dot => dot.Delta.Length() * millimetresPerPixel))));
		}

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

		/// <summary>
		/// The white a good exposure gives the card (of 255), and the camera's gray shift (none
		/// known here).
		/// </summary>
		public const int NormalWhite = 240;

		public const int GrayShift = 0;

		/// <summary>
		/// The share (percent) of the grid's dots whose white lies in each exposure status; null
		/// until the grid is found.
		/// </summary>
		public Dictionary<FenreLor.Grid.ExposureStatus, double> GetExposureStatus()
		{
			var grid = CorrectionGrid;
			if (null == grid)
				return null;
			var statuses = grid.GetFoundPoints().SelectMany(row => row).Select(point => grid.GetExposureStatus((int)Math.Round(point.location.x), (int)Math.Round(point.location.y), NormalWhite, GrayShift)).ToList();
			return statuses.GroupBy(status => status).ToDictionary(status => status.Key, status => 100.0 * status.Count() / statuses.Count);
		}

		/// <summary>
		/// A calibration reads the exposure of the grid: the shares of good, moderate, very and
		/// badly exposed dots, the status most of them have, and the exposure offset (in exposure
		/// steps, the page passes it to the camera) that brings their white on average to normal.
		/// Without a grid the exposure is unknown.
		/// </summary>
		private void UpdateExposure()
		{
			var shares = GetExposureStatus();
			if (null == shares)
			{
				GoodLightingPercent = ModerateLightingPercent = VeryLightingPercent = BadLightingPercent = null;
				ExposureStatus = FenreLor.Grid.ExposureStatus.Unknown;
				return;
			}
			double Share(Func<FenreLor.Grid.ExposureStatus, bool> kind) => shares.Where(share => kind(share.Key)).Sum(share => share.Value);
			GoodLightingPercent = $"{Share(FenreLor.Grid.IsGoodExposure):0}%";
			ModerateLightingPercent = $"{Share(status => status == FenreLor.Grid.ExposureStatus.ModeratelyBright || status == FenreLor.Grid.ExposureStatus.ModeratelyDark):0}%";
			VeryLightingPercent = $"{Share(status => status == FenreLor.Grid.ExposureStatus.VeryBright || status == FenreLor.Grid.ExposureStatus.VeryDark):0}%";
			BadLightingPercent = $"{Share(status => status == FenreLor.Grid.ExposureStatus.OverExposed || status == FenreLor.Grid.ExposureStatus.UnderExposed):0}%";
			ExposureStatus = shares.OrderByDescending(share => share.Value).First().Key;
			var levels = CorrectionGrid.GetExposureCompensationLevels(NormalWhite, GrayShift);
			ExposureOffset = (int)Math.Round(shares.Where(share => levels.ContainsKey(share.Key)).Sum(share => share.Value / 100 * levels[share.Key]) / FenreLor.Grid.ExposureStepLevels);
		}

		/// <summary>
		/// Rated by the largest distortion: within 3 mm excellent, 30 mm OK, beyond poor.
		/// </summary>
		public PropertyResultRating DistortionRating
		{
			get
			{
				var maximum = MaximumDistortion;
				if (null == maximum)
					return PropertyResultRating.Unknown;
				double millimetres = ((GarviZo.Unit.Millimeter)maximum).Datum;
				return millimetres <= 3 ? PropertyResultRating.Excellent : millimetres <= 30 ? PropertyResultRating.OK : PropertyResultRating.Poor;
			}
		}

		/// <summary>
		/// The step (of 255) each channel of the picture's white needs to come to gray, the mean of
		/// the channels, read in the brightest band.
		/// </summary>
		public string WhiteBalanceRedOffset => WhiteBalanceOffset(0);

		public string WhiteBalanceGreenOffset => WhiteBalanceOffset(1);

		public string WhiteBalanceBlueOffset => WhiteBalanceOffset(2);

		private string WhiteBalanceOffset(int channel)
		{
			if (!HasPhoto)
				return null;
			var whites = model.BandWhites(LightingBands);
			int brightest = BrightestBand(whites);
			return FormatAdjustment((int)Math.Round(255 * (Gray(whites, brightest) - whites[brightest, channel])));
		}

		/// <summary>
		/// A band's gray white: the mean of its channels.
		/// </summary>
		private static double Gray(float[,] whites, int band)
		{
			return (whites[band, 0] + whites[band, 1] + whites[band, 2]) / 3.0;
		}

		private static int BrightestBand(float[,] whites)
		{
			return Enumerable.Range(0, whites.GetLength(0)).OrderByDescending(band => Gray(whites, band)).First();
		}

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

		private int _exposureOffset;

		/// <summary>
		/// A new exposure offset is told (the page passes it to the camera) with its signed text.
		/// </summary>
		public int ExposureOffset
		{
			get
			{
				return _exposureOffset;
			}
			set
			{
				ExposureOffsetText = FormatAdjustment(value);
				SetProperty(ref _exposureOffset, value, "ExposureOffset");
			}
		}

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
			model.PropertyChanged += Model_PropertyChanged;
		}

		/// <summary>
		/// A new image or a calibration changes every result shown; a calibration reads the
		/// exposure.
		/// </summary>
		private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(CalibrationModel.Detector))
				UpdateExposure();
			RaisePropertyChanged(string.Empty);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				model.PropertyChanged -= Model_PropertyChanged;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
