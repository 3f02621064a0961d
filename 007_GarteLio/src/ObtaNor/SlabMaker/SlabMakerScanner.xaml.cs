/*
 * WPF user control built from its XAML layout, exposing a scanner calibration view model through a
 * read-only property.
 */
using System;
using System.Windows.Controls;
using GarteLio.Calibration.Models;

namespace ObtaNor.SlabMaker
{
	/// <summary>
	/// Interaction logic for SlabMakerScanner.xaml
	/// </summary>
	public partial class SlabMakerScanner : UserControl, IDisposable
	{
		private ScannerCalibrationViewModel _viewModel;

		public ScannerCalibrationViewModel ViewModel
		{
			get { return _viewModel; }
		}

		public SlabMakerScanner(bool forProcessing = false)
		{
			// Loads the XAML-defined elements; it must run before any named element of the control
			// is used.
			InitializeComponent();
		}

		public void Dispose()
		{
		}
	}
}
