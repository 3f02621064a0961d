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
        private bool hasResponded = false;
        public UnitsPrompt()
        {
            InitializeComponent();
        }
        public GarviZo.Measurement Answer
        {
            get
            {
                return default(GarviZo.Measurement);
            }
        }
        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
        }
    }
    /// <summary>
    /// Plain IValueConverter. Convert runs from the bound source to the displayed target.
    /// ConvertBack runs only when a two-way binding writes an edited value back.
    /// </summary>
    public class MeterToMeasurementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return default(object);
        }
        /// <summary>
        /// Receives the value as the target shows it, so it must return the source's unit.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return default(object);
        }
    }
    /// <summary>
    /// Same binding roles as the metre converter, with the source value in millimetres.
    /// </summary>
    public class MillimeterToMeasurementConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return default(object);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return default(object);
        }
    }
}
