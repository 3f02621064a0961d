/*
 * Shows a dialog that edits the GarviZo.Measurement set as its data context, and exposes it
 * through Answer only after OK. Two value converters turn plain numbers into Measurement objects
 * for bindings, one reading the number as metres and the other as millimetres, and each converts
 * back to its own unit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using static GarviZo.Measurement;

namespace GarteLio
{
    /// <summary>
    /// Interaction logic for UnitsPrompt.xaml
    /// </summary>
    public partial class UnitsPrompt : Window
    {
        /// <summary>
        /// Set only by the OK handler, so closing the window any other way leaves Answer null.
        /// </summary>
        private bool hasResponded = false;
        public UnitsPrompt()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The measurement the prompt edits (its data context), once the user has answered with OK;
        /// null before.
        /// </summary>
        public GarviZo.Measurement Answer
        {
            get
            {
                return hasResponded ? DataContext as GarviZo.Measurement : null;
            }
        }
        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            hasResponded = true;
            // On a window opened with ShowDialog, assigning DialogResult closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }
    }
    public class MeterToMeasurementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new GarviZo.Measurement(System.Convert.ToDouble(value), GarviZo.UnitSelection.Meter);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Example: a measurement of 2500 mm goes back as 2.5. Any value that is not a
            // Measurement leaves the source unchanged.
            return value is GarviZo.Measurement m ? m.InMillimeters / 1000 : Binding.DoNothing;
        }
    }
    public class MillimeterToMeasurementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new GarviZo.Measurement(System.Convert.ToDouble(value), GarviZo.UnitSelection.Millimeter);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is GarviZo.Measurement m ? m.InMillimeters : Binding.DoNothing;
        }
    }
}
