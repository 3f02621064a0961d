using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using GarviZo;
using ValtaVel;
using Prism.Commands;
using Prism.Mvvm;
using GarteLio;
using GarteLio.Models;
using GarteLio.GallevanDatabase;
using GarteLio.ViewModels;

namespace Calibration.ViewModel
{
	/// <summary>
	/// Edits the selected machine's photostations, calibrations, origin offsets and pixel scale.
	/// Deletes ask the operator first.
	/// </summary>
	public class LayoutPhotostationViewModel : BindableBase, IDisposable
	{
		private Photostation selectedPhotostation;
		private MachineOptionsViewModel machineOptions;

		private ICommand shiftOriginCommand;
		private ICommand addPhotostationCommand;
		private ICommand addCalibrationCommand;

		private ObservableCollection<Photostation> photostations;

		public ObservableCollection<GarteLio.GallevanDatabase.Calibration> orderedCalibrations;

		private GarteLio.GallevanDatabase.Calibration selectedCalibration;

		private bool dataSet;

		public LayoutPhotostationViewModel(GallevanDBDataContext database)
		{
			MachineOptions = new MachineOptionsViewModel(database);

			// Binds directly to the machine's collection, so removals through
			// SelectedMachine.Photostations show up here.
			Photostations = MachineOptions.SelectedMachine.Photostations;

			if(Photostations.Count > 0)
				SelectedPhotostation = Photostations[0];

			// Shifts by offset plus origin on each axis, read at the time of execution, not at
			// construction.
			ShiftOriginCommand = new DelegateCommand<object>(s => CalibrationTapes.ShiftOrigin(Measurement.Sum(OffsetX, OriginX), Measurement.Sum(OffsetY, OriginY)));
			AddPhotostationCommand = new DelegateCommand<object>(a => AddPhotostation());
			AddCalibrationCommand = new DelegateCommand<object>(a => AddCalibration());
		}

		public MachineOptionsViewModel MachineOptions
		{
			get { return this.machineOptions; }
			set { SetProperty(ref this.machineOptions, value); }
		}

		public ICommand ShiftOriginCommand
		{
			get { return this.shiftOriginCommand; }
			set { SetProperty(ref this.shiftOriginCommand, value); }
		}

		public ICommand AddPhotostationCommand
		{
			get { return this.addPhotostationCommand; }
			set { SetProperty(ref this.addPhotostationCommand, value); }
		}

		public ICommand AddCalibrationCommand
		{
			get { return this.addCalibrationCommand; }
			set { SetProperty(ref this.addCalibrationCommand, value); }
		}

		/// <summary>
		/// Saves, adds the machine to the parent's list when there is a parent, then disposes the
		/// repository if it is disposable. Calling it again would use the disposed repository.
		/// </summary>
		public void SaveChanges()
		{
			if(MachineOptions != null)
			{
				MachineOptions.SaveAllChangesToDatabase();

				if(MachineOptions.Parent != null)
				{
					MachineOptions.Parent.Machines.Add(MachineOptions.SelectedMachine);
				}

				if(MachineOptions.Database.Repository is IDisposable)
					((IDisposable)MachineOptions.Database.Repository).Dispose();
			}
		}

		public void DeleteSelectedCalibration()
		{
			if(SelectedCalibration != null)
			{
				QuestionForm question = new QuestionForm("Delete?", $"Are you sure you want to delete {SelectedCalibration}? (no undo)");

				// Removal happens only when the dialog returns true. Closing or cancelling returns
				// false or null and keeps the item.
				if(question.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					MachineOptions.SelectedMachine.Calibrations.Remove(SelectedCalibration);
				}
			}
		}

		public void DeleteSelectedPhotostation()
		{
			if(SelectedPhotostation != null)
			{
				QuestionForm question = new QuestionForm("Delete?", $"Are you sure you want to delete {SelectedPhotostation} (no undo)");

				if(question.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					MachineOptions.SelectedMachine.Photostations.Remove(SelectedPhotostation);
				}
			}
		}

		public void AddPhotostation()
		{
			// The new number copies the second photostation's number when there are at least two,
			// else 0. Every H and V angle comes from the machine's UT model angles, with radians =
			// deg / 360 * 2π, e.g. 90 → π/2.
			Photostation wholeNew = new Photostation
			{
				Machine = MachineOptions.SelectedMachine,
				PhotostationNumber = Photostations.Count >= 2 ? Photostations[1].PhotostationNumber : 0,

				// Vertical comparison photostation settings
				HModelXPosDeg = MachineOptions.SelectedMachine.UTModelXPosDeg,
				HModelXPosRad = MachineOptions.SelectedMachine.UTModelXPosDeg / 360 * (2 * Math.PI),

				HModelYPosDeg = MachineOptions.SelectedMachine.UTModelYPosDeg,
				HModelYPosRad = MachineOptions.SelectedMachine.UTModelYPosDeg / 360 * (2 * Math.PI),

				HModelZPosDeg = MachineOptions.SelectedMachine.UTModelZPosDeg,
				HModelZPosRad = MachineOptions.SelectedMachine.UTModelZPosDeg / 360 * (2 * Math.PI),

				VModelXPosDeg = MachineOptions.SelectedMachine.UTModelXPosDeg,
				VModelXPosRad = MachineOptions.SelectedMachine.UTModelXPosDeg / 360 * (2 * Math.PI),

				VModelYPosDeg = MachineOptions.SelectedMachine.UTModelYPosDeg,
				VModelYPosRad = MachineOptions.SelectedMachine.UTModelYPosDeg / 360 * (2 * Math.PI),

				VModelZPosDeg = MachineOptions.SelectedMachine.UTModelZPosDeg,
				VModelZPosRad = MachineOptions.SelectedMachine.UTModelZPosDeg / 360 * (2 * Math.PI)
			};

			MachineOptions.Database.AddPhotostation(wholeNew);
		}

		public void AddCalibration()
		{
			GarteLio.GallevanDatabase.Calibration wholeNew = new GarteLio.GallevanDatabase.Calibration
			{
				Machine = MachineOptions.SelectedMachine,
				DateTime = DateTime.Now
			};

			MachineOptions.Database.AddCalibration(wholeNew);
		}

		public ObservableCollection<Photostation> Photostations
		{
			get { return this.photostations; }
			set { SetProperty(ref this.photostations, value); }
		}
		public bool PhotostationSelected
		{
			get { return selectedPhotostation != null; }
		}
		public Photostation SelectedPhotostation
		{
			get { return this.selectedPhotostation; }
			set { SetProperty(ref this.selectedPhotostation, value); }
		}
		public Measurement OriginX
		{
			get { return new Measurement(MachineOptions.SelectedMachine.OriginX, MachineOptions.SelectedMachine.OriginXUnits); }
		}
		public Measurement OriginY
		{
			get { return new Measurement(MachineOptions.SelectedMachine.OriginY, MachineOptions.SelectedMachine.OriginYUnits); }
		}

		public Measurement OffsetX
		{
			get { return new Measurement(MachineOptions.SelectedMachine.OffsetX, MachineOptions.SelectedMachine.OffsetXUnits); }
			// The stored offset is the entered length divided by the X pixel scale, i.e. a pixel
			// count. For example, 5 mm at 0.5 mm/px stores 10.
			set { Measurement meas = new Measurement(value); meas.Internal /= PixelScale.X; MachineOptions.SelectedMachine.OffsetX = meas.ToEditString(false); }
		}

		public Measurement OffsetY
		{
			get { return new Measurement(MachineOptions.SelectedMachine.OffsetY, MachineOptions.SelectedMachine.OffsetYUnits); }
			set { Measurement meas = new Measurement(value); meas.Internal /= PixelScale.Y; MachineOptions.SelectedMachine.OffsetY = meas.ToEditString(false); }
		}

		/// <summary>
		/// Preview is origin + offset pixels × scale in millimetres. For example, origin 100, 10
		/// px, 0.5 mm/px gives 105 mm.
		/// </summary>
		public Measurement PreviewResultOffsetX
		{
			get { return new Measurement(MachineOptions.SelectedMachine.OriginX + MachineOptions.SelectedMachine.OffsetXPixels * PixelScale.X, Units.Millimeters); }
		}
		public Measurement PreviewResultOffsetY
		{
			get { return new Measurement(MachineOptions.SelectedMachine.OriginY + MachineOptions.SelectedMachine.OffsetYPixels * PixelScale.Y, Units.Millimeters); }
		} 

		public ObservableCollection<GarteLio.GallevanDatabase.Calibration> OrderedCalibrations
		{
			get { return this.orderedCalibrations; }
		}

		/// <summary>
		/// Returns the inverse of dataSet, which is never assigned here, so it is always true.
		/// </summary>
		public bool DataSet
		{
			get { return !dataSet; }
		}

		public GarteLio.GallevanDatabase.Calibration SelectedCalibration
		{
			get { return this.selectedCalibration; }
			set { SetProperty(ref this.selectedCalibration, value); }
		}

		/// <summary>
		/// Built anew from the machine's stored values on each read, so edits to the scale take
		/// effect at once.
		/// </summary>
		private MillimetersPerPixel PixelScale
		{
			get { return new MillimetersPerPixel(new Measurement(MachineOptions.SelectedMachine.PixelScaleX, MachineOptions.SelectedMachine.PixelScaleXUnits), new Measurement(MachineOptions.SelectedMachine.PixelScaleY, MachineOptions.SelectedMachine.PixelScaleYUnits)); }
		}

		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (MachineOptions != null)
					MachineOptions.Dispose();
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
		}
	}
}
