using ServiceContracts;
using GarteLio;
using System.Collections.Generic;
using System.ComponentModel;

namespace Gallevan.Calibration
{
    /// <summary>
    /// Exposes the calibration rows and the current selection to data binding. Listeners are held
    /// in propertyChanged and reached through the PropertyChanged event.
    /// </summary>
    class CalibrationSetManager : INotifyPropertyChanged
    {
        PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Holds every row. displayedCalibrations is the list handed to bound controls, so the two
        /// lists need not match.
        /// </summary>
        List<CalibrationRow> allCalibrations; // All the calibration rows
        CalibrationSetOld originalSet; // The original calibration set created by the original constructor.
        public BindingList<CalibrationRow> displayedCalibrations; // The set of calibrations to display
        CalibrationRow currentCalibration; // The current calibration set in this manager

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                propertyChanged += value;
            }

            remove
            {
                propertyChanged -= value;
            }
        }

        void OnPropertyChanged(string propertyName)
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns the calibration set in its older CalibrationSetOld form, the same type as
        /// originalSet.
        /// </summary>
        public CalibrationSetOld GetCalibrationSet()
        {
            return originalSet;
        }

        /// <summary>
        /// Sets up the calibration set manager to manage a specified calibration set
        /// </summary>
        /// <param name="dataContext">The database context.</param>
        /// <param name="calibrations">The calibration rows.</param>
        public CalibrationSetManager(GallevanDBDataContext dataContext, List<CalibrationRow> calibrations)
        {
            allCalibrations = calibrations ?? new List<CalibrationRow>();
            displayedCalibrations = new BindingList<CalibrationRow>(new List<CalibrationRow>(allCalibrations));
            currentCalibration = allCalibrations.Count > 0 ? allCalibrations[0] : null;
        }

        /// <summary>
        /// Gives an index into the calibration rows, counted from zero; -1 when no row is current.
        /// </summary>
        int FindCalibrationIndex()
        {
            return allCalibrations.IndexOf(currentCalibration);
        }

        public BindingList<CalibrationRow> Calibrations
        {
            get
            {
                return displayedCalibrations;
            }
        }

        /// <summary>
        /// The selected row. Bound controls see a change to it only if PropertyChanged is raised
        /// for it.
        /// </summary>
        public CalibrationRow CurrentCalibration
        {
            get
            {
                return currentCalibration;
            }
            set
            {
                if (currentCalibration == value)
                    return;
                currentCalibration = value;
                OnPropertyChanged(nameof(CurrentCalibration));
            }
        }
    }
}
