using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls;
using GarviZo;

namespace RenveNex
{
    /// <summary>
    /// Multi-value converter that merges a measurement object with control display unit selection for UI bindings.
    /// </summary>
    public class MeasurementAndControlConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts measurement and display-unit values for binding, updating the measurement to the selected display unit.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A null measurement goes straight back. Other indexes are read only when values[1] is
            // a non-empty string.
            if (values[0] == null) return values[0];
            if ((values[1] != null) && (String.IsNullOrEmpty(values[1] as string) == false))
            {
                try
                {
                    // This needs at least five values with a bool at index 3. Otherwise the cast
                    // or indexing throws and the exception is reported through Loupe.Alarm.
                    if ((bool)values[3] == true)
                        Unitized.RestoreControlDisplayUnits();
                    else
                        Unitized.SaveDisplayUnits(values[4] as FrameworkElement, values[0] as Measurement);
                }
                catch (Exception ex)
                {
                    Loupe.Alarm.Set(ex);
                }
                // The whole values array is returned whether or not the unit bookkeeping
                // succeeded.
                return values;
            }
            else
            {
                return values;
            }
        }

        /// <summary>
        /// Converts back from a control update to the measurement and display unit objects.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            String[] returnValue = null;
            if (value != null)
            {
                try
                {
                    // ChangeType cannot target an enum from a string and throws, so control falls
                    // through to the catch.
                    UnitSelection unitSelection = (UnitSelection)System.Convert.ChangeType(value as string, typeof(UnitSelection));
                    returnValue = new String[] { unitSelection.ToString(), unitSelection.ToString() };
                }
                catch
                {
                    // The raw input is returned in both slots. A non-string value gives two nulls.
                    returnValue = new String[] { value as string, value as string };
                }
            }
            // A null input returns null instead of an array.
            return returnValue;
        }
    }
}
