using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Controls;
using CommunityToolkit.Mvvm.Input;
using GarviZo;

namespace RenveNex
{
    /// <summary>
    /// Provides attached properties for unit-aware user input controls.
    /// Manages display units for unit selection and integration with measurement values.
    /// </summary>
    public static class Unitized
    {
        /// <summary>
        /// Dependency property for attaching a Measurement value to input controls.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.RegisterAttached(
                "Value",
                typeof(Measurement),
                typeof(Unitized),
                new PropertyMetadata(null, OnValueChanged));

        /// <summary>
        /// Display units are keyed by control Name, so controls that share a name, or have an empty
        /// one, share one entry and overwrite each other's unit.
        /// </summary>
        private static Dictionary<string, UnitSelection> _controlUnits = new Dictionary<string, UnitSelection>();
        /// <summary>
        /// Each named control gets one Measurement per UnitSelection value. These are the objects
        /// the unit commands convert, not the bound values.
        /// </summary>
        private static Dictionary<string, ObservableCollection<Measurement>> _measurementSources = new Dictionary<string, ObservableCollection<Measurement>>();
        private static Dictionary<UnitSelection, ICommand> _commands = new Dictionary<UnitSelection, ICommand>();

        /// <summary>
        /// Sets the Measurement value for the attached control.
        /// </summary>
        public static void SetValue(UIElement element, Measurement value) => element.SetValue(ValueProperty, value);

        /// <summary>
        /// Gets the Measurement value for the attached control.
        /// </summary>
        public static Measurement GetValue(UIElement element) => (Measurement)element.GetValue(ValueProperty);

        /// <summary>
        /// Handles attaching Measurement logic to supported controls.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only TextBox targets are wired up, and a null new value does nothing. Each non-null
            // change runs the attach path again.
            if (d is TextBox textBox && e.NewValue is Measurement measurement)
            {
                // The TextBox is passed as both the keyed control and the input box, so its Name
                // is the dictionary key.
                AttachMeasurementToTextBox(textBox, textBox, measurement);
            }
        }

        /// <summary>
        /// Attaches display, selection and unit logic to a TextBox control.
        /// </summary>
        private static void AttachMeasurementToTextBox(FrameworkElement control, TextBox textBox, Measurement measurement)
        {
            // This must run before UpdateMeasurementUnit, which reads _controlUnits by indexer and
            // would throw KeyNotFoundException for an unseen name.
            EnsureDisplayUnitsExist(control);
            UpdateMeasurementUnit(control, measurement);

            // Handlers are added on every value change and never removed, so a box whose value is
            // replaced several times collects duplicate handlers.
            textBox.PreviewMouseDown += OnTextBoxPreviewMouseDown(textBox);
            textBox.KeyDown += (s, e) =>
            {
                // Enter selects the whole text so the next typing replaces it rather than
                // appending.
                if (e.Key == Key.Enter) textBox.SelectAll();
            };

            // With IsTabStop off, Tab skips the box, and it gets focus only by click or code.
            textBox.IsTabStop = false;
            textBox.GotFocus += (s, e) => { textBox.SelectAll(); };
            // The bound source is written back on lost focus, which commits edits made in the box.
            HandleLostFocus(control, textBox);
        }

        /// <summary>
        /// Ensures display units are initialized for the control.
        /// </summary>
        private static void EnsureDisplayUnitsExist(FrameworkElement control)
        {
            // A new name starts at CulturalDefault. A name already present keeps whatever unit it
            // was given earlier.
            if (_controlUnits.ContainsKey(control.Name) == false)
                _controlUnits[control.Name] = UnitSelection.CulturalDefault;

            if (_measurementSources.ContainsKey(control.Name) == false)
            {
                _measurementSources[control.Name] = new ObservableCollection<Measurement>();
                // The collection is filled once per name, with one entry for every enum member,
                // including SuspendUnitSelection.
                foreach (var enumItem in Enum.GetValues(typeof(UnitSelection)))
                    _measurementSources[control.Name].Add(new Measurement((UnitSelection)(enumItem)));
            }
        }

        /// <summary>
        /// Updates the measurement object to use the currently selected display unit.
        /// </summary>
        private static void UpdateMeasurementUnit(FrameworkElement control, Measurement measurement)
        {
            // The indexer throws if the name was never registered, so callers must run
            // EnsureDisplayUnitsExist first.
            UnitSelection displayUnits = _controlUnits[control.Name];
            // Conversion is skipped when the unit already matches, which avoids needless ConvertTo
            // calls on repeated attaches.
            if (measurement.DisplayUnits != displayUnits)
                measurement.ConvertTo(displayUnits);
        }

        /// <summary>
        /// Handles focus-lost events for input controls, updating the bound source.
        /// </summary>
        private static void HandleLostFocus(FrameworkElement control, TextBox element)
        {
            element.LostFocus += (s, e) =>
            {
                var bindingExpression = BindingOperations.GetBindingExpression(control, ValueProperty);
                if (bindingExpression != null)
                {
                    bindingExpression.UpdateSource();
                }
            };
        }

        /// <summary>
        /// Handles PreviewMouseDown for unit text boxes.
        /// </summary>
        private static MouseButtonEventHandler OnTextBoxPreviewMouseDown(TextBox textBox)
        {
            return (s, e) => textBox.SelectAll();
        }

        /// <summary>
        /// Saves the current display unit for a given control.
        /// </summary>
        public static void SaveDisplayUnits(FrameworkElement control, Measurement measurement)
        {
            // This upserts, so it also registers names that never went through
            // EnsureDisplayUnitsExist.
            if (_controlUnits.ContainsKey(control.Name))
                _controlUnits[control.Name] = measurement.DisplayUnits;
            else
                _controlUnits.Add(control.Name, measurement.DisplayUnits);
        }

        /// <summary>
        /// Updates all measurement objects to match the current display unit for their control.
        /// </summary>
        public static void SaveControlDisplayUnits()
        {
            foreach (KeyValuePair<string, ObservableCollection<Measurement>> pair in _measurementSources)
            {
                // Every key in _measurementSources is also added to _controlUnits by
                // EnsureDisplayUnitsExist, so this lookup finds it for names registered there.
                UnitSelection value = _controlUnits[pair.Key];
                // A control set to SuspendUnitSelection keeps its measurements in their current
                // units.
                if (value != UnitSelection.SuspendUnitSelection)
                    foreach (Measurement measurement in pair.Value)
                        measurement.ConvertTo(value);
            }
        }

        /// <summary>
        /// Restores the display units for all tracked controls.
        /// </summary>
        public static void RestoreControlDisplayUnits()
        {
            // The loop walks a copy, because assigning through the indexer while enumerating the
            // dictionary itself throws InvalidOperationException.
            foreach (KeyValuePair<string, UnitSelection> pair in new List<KeyValuePair<string, UnitSelection>>(_controlUnits))
            {
                // Each entry is written back with its own value, so the dictionary contents stay
                // the same.
                if (pair.Value != UnitSelection.SuspendUnitSelection)
                    _controlUnits[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Gets a command to set the display units for all controls.
        /// </summary>
        public static ICommand GetDisplayUnitsCommand(UnitSelection displayUnits)
        {
            // Commands are cached per unit, so each getter returns the same instance on every
            // call.
            if (_commands.ContainsKey(displayUnits) == false)
            {
                _commands[displayUnits] = new RelayCommand<Tuple<Measurement, FrameworkElement>>((tuple) =>
                {
                    // The tuple's Measurement acts only as a guard, and a null one makes the
                    // command do nothing. A null tuple throws NullReferenceException here.
                    Measurement param = tuple.Item1;
                    if (param != null)
                    {
                        foreach (KeyValuePair<string, ObservableCollection<Measurement>> pair in _measurementSources)
                        {
                            // Suspended controls keep SuspendUnitSelection, and all others switch
                            // to displayUnits. For example, with A=Inch, B=Suspend and the Meter
                            // command, A becomes Meter and B stays Suspend.
                            UnitSelection unitSelection = _controlUnits[pair.Key];
                            if (unitSelection != UnitSelection.SuspendUnitSelection)
                                _controlUnits[pair.Key] = displayUnits;
                        }

                        // This runs after every unit has been reassigned, so each control's
                        // measurements convert to its final unit.
                        SaveControlDisplayUnits();
                    }
                });
            }
            return _commands[displayUnits];
        }

        /// <summary>
        /// Command to set display units to prefer the culturally appropriate unit.
        /// </summary>
        public static ICommand SetDisplayUnitsSystemCommand => GetDisplayUnitsCommand(UnitSelection.Culture);
        /// <summary>
        /// Command to set display units to inch.
        /// </summary>
        public static ICommand SetDisplayUnitsInchCommand => GetDisplayUnitsCommand(UnitSelection.Inch);
        /// <summary>
        /// Command to set display units to centimeter.
        /// </summary>
        public static ICommand SetDisplayUnitsCentimeterCommand => GetDisplayUnitsCommand(UnitSelection.Centimeter);
        /// <summary>
        /// Command to set display units to millimeter.
        /// </summary>
        public static ICommand SetDisplayUnitsMillimeterCommand => GetDisplayUnitsCommand(UnitSelection.Millimeter);
        /// <summary>
        /// Command to set display units to foot.
        /// </summary>
        public static ICommand SetDisplayUnitsFootCommand => GetDisplayUnitsCommand(UnitSelection.Feet);
        /// <summary>
        /// Command to set display units to meter.
        /// </summary>
        public static ICommand SetDisplayUnitsMeterCommand => GetDisplayUnitsCommand(UnitSelection.Meter);
    }

}
