/*
 * Backs a screen that lists a machine's photostations and, for the selected one, its calibrations,
 * with all adds and removes going to a shared GallevanDBDataContext. The constructor binds
 * Photostations to the machine's own collection and selects the first entry. Changing the
 * photostation makes the view re-read OrderedCalibrations, which is rebuilt on every read.
 * Choosing a calibration builds a CalibrationViewModel; the origin, offset and preview properties
 * pass through to it, and its change events are raised again here under the same names.
 * SaveChanges hands everything pending to the context.
 */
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
	/// Edits the selected machine's photostations, their calibrations, and the selected
	/// calibration's origin offset (through its CalibrationViewModel). Deletes ask the operator
	/// first.
	/// </summary>
	public class LayoutPhotostationViewModel : BindableBase, IDisposable
	{
		private Photostation selectedPhotostation;
		private MachineOptionsViewModel machineOptions;

		private ICommand shiftOriginCommand;
		private ICommand addPhotostationCommand;
		private ICommand addCalibrationCommand;

		private ObservableCollection<Photostation> photostations;

		/// <summary>
		/// Overwritten by each read of OrderedCalibrations.
		/// </summary>
		public ObservableCollection<GarteLio.GallevanDatabase.Calibration> orderedCalibrations;

		private GarteLio.GallevanDatabase.Calibration selectedCalibration;

		private bool dataSet;

		/// <summary>
		/// Shared with MachineOptionsViewModel and each CalibrationViewModel, so changes made
		/// through them wait for the same SaveChanges.
		/// </summary>
		private readonly GallevanDBDataContext database;

		/// <summary>
		/// Null while no calibration is selected; replaced on every new selection.
		/// </summary>
		private CalibrationViewModel calibrationModel;

		public LayoutPhotostationViewModel(GallevanDBDataContext database, MachineConfig machine)
		{
			this.database = database;
			MachineOptions = new MachineOptionsViewModel(database, machine);

			// Binds directly to the machine's collection, so removals through
			// Machine.Photostations show up here.
			Photostations = MachineOptions.Machine.Photostations;

			// With no photostations the selection stays null, and AddCalibration does nothing
			// until one is chosen.
			if(Photostations.Count > 0)
				SelectedPhotostation = Photostations[0];

			// The origin moves by the offset, read at the time of execution, not at construction.
			ShiftOriginCommand = new DelegateCommand<object>(s => calibrationModel?.ShiftOriginCommand.Execute(null));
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
		/// Saves the photostations and calibrations to the database.
		/// </summary>
		public void SaveChanges()
		{
			database.SaveChanges();
		}

		public void DeleteSelectedCalibration()
		{
			if(SelectedCalibration != null)
			{
				QuestionForm question = new QuestionForm("Delete?", $"Are you sure you want to delete {SelectedCalibration}? (no undo)");

				if(question.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// The calibration leaves both the photostation's list and the context's set.
					// Setting the selection to null then runs the setter, which raises a change
					// for every property, so OrderedCalibrations is rebuilt without it.
					SelectedPhotostation.Calibrations.Remove(SelectedCalibration);
					database.Calibrations.Remove(SelectedCalibration);
					SelectedCalibration = null;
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
					// Removing it from the machine's collection also removes it from
					// Photostations, which is that same collection.
					database.Photostations.Remove(SelectedPhotostation);
					MachineOptions.Machine.Photostations.Remove(SelectedPhotostation);
				}
			}
		}

		public void AddPhotostation()
		{
			// The new barcode number copies the second photostation's when there are at least
			// two, else 0.
			Photostation wholeNew = new Photostation
			{
				PhotostationID = Guid.NewGuid(),
				MachineConfig = MachineOptions.Machine,
				BarcodeID = Photostations.Count >= 2 ? Photostations[1].BarcodeID : 0
			};

			// Only the context set is added to here; the machine's Photostations collection is not
			// touched.
			database.Photostations.Add(wholeNew);
		}

		/// <summary>
		/// A new calibration of the selected photostation, dated now, with no pictures yet.
		/// </summary>
		public void AddCalibration()
		{
			if(SelectedPhotostation == null)
				return;
			// Giving the Calibration and its CalibrationData the same id links the two records.
			Guid id = Guid.NewGuid();
			GarteLio.GallevanDatabase.Calibration wholeNew = new GarteLio.GallevanDatabase.Calibration
			{
				CalibrationID = id,
				CalibrationData = new GarteLio.GallevanDatabase.CalibrationData { CalibrationID = id },
				Photostation = SelectedPhotostation,
				PhotostationUID = SelectedPhotostation.PhotostationID,
				Timestamp = DateTime.Now
			};

			database.Calibrations.Add(wholeNew);
			// The view re-reads OrderedCalibrations, which is rebuilt from
			// SelectedPhotostation.Calibrations; a calibration stamped now sorts ahead of all
			// earlier ones.
			RaisePropertyChanged(nameof(OrderedCalibrations));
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
			set
			{
				// SetProperty returns false when the same photostation is set again, so no extra
				// notifications go out.
				if(SetProperty(ref this.selectedPhotostation, value))
				{
					RaisePropertyChanged(nameof(PhotostationSelected));
					RaisePropertyChanged(nameof(OrderedCalibrations));
				}
			}
		}

		/// <summary>
		/// The origin, offset and preview are the selected calibration's (null without one).
		/// </summary>
		public Measurement OriginX
		{
			get { return calibrationModel?.OriginX; }
		}
		public Measurement OriginY
		{
			get { return calibrationModel?.OriginY; }
		}

		public Measurement OffsetX
		{
			get { return calibrationModel?.OffsetX; }
			// Without a selected calibration the value is dropped and the getter keeps returning
			// null.
			set { if(calibrationModel != null) calibrationModel.OffsetX = value; }
		}

		public Measurement OffsetY
		{
			get { return calibrationModel?.OffsetY; }
			set { if(calibrationModel != null) calibrationModel.OffsetY = value; }
		}

		public Measurement PreviewResultOffsetX
		{
			get { return calibrationModel?.PreviewResultOffsetX; }
		}
		public Measurement PreviewResultOffsetY
		{
			get { return calibrationModel?.PreviewResultOffsetY; }
		} 

		/// <summary>
		/// The selected photostation's calibrations, newest first.
		/// </summary>
		public ObservableCollection<GarteLio.GallevanDatabase.Calibration> OrderedCalibrations
		{
			get
			{
				// Sorted on each read: timestamps t1 < t2 < t3 come out as t3, t2, t1. Equal
				// timestamps keep their order in Calibrations, because the sort is stable.
				this.orderedCalibrations = SelectedPhotostation == null ? null : new ObservableCollection<GarteLio.GallevanDatabase.Calibration>(SelectedPhotostation.Calibrations.OrderByDescending(calibration => calibration.Timestamp));
				return this.orderedCalibrations;
			}
		}

		public bool DataSet
		{
			get { return !dataSet; }
		}

		/// <summary>
		/// A selected calibration brings its origin and offset; their changes are passed on.
		/// </summary>
		public GarteLio.GallevanDatabase.Calibration SelectedCalibration
		{
			get { return this.selectedCalibration; }
			set
			{
				// Selecting the calibration already selected keeps its CalibrationViewModel and
				// any offset typed into it.
				if(!SetProperty(ref this.selectedCalibration, value))
					return;
				// The old view model is unhooked before it is replaced, so its later events no
				// longer reach this view model.
				if(calibrationModel != null)
					calibrationModel.PropertyChanged -= CalibrationModel_PropertyChanged;
				calibrationModel = value == null ? null : new CalibrationViewModel(value, database);
				if(calibrationModel != null)
					calibrationModel.PropertyChanged += CalibrationModel_PropertyChanged;
				// An empty property name tells bindings that every property changed, which
				// refreshes the origin, offset and preview values in one step.
				RaisePropertyChanged(string.Empty);
			}
		}

		private void CalibrationModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Re-raised under the same name, so a change to OffsetX in the CalibrationViewModel
			// refreshes this class's OffsetX binding.
			RaisePropertyChanged(e.PropertyName);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the event link is released; removing a handler that is not attached does
			// nothing, so repeat calls are harmless.
			if(disposing)
			{
				if (calibrationModel != null)
					calibrationModel.PropertyChanged -= CalibrationModel_PropertyChanged;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(disposing: true);
		}
	}
}
