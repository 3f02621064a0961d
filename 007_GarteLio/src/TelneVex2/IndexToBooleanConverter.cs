namespace TelneVex2
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converter that turns a selected index into a check state for a radio button.
    /// </summary>
    public class IndexToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Checked when the selected index is the button's (the parameter), by the same comparison as
        /// IndexEqualityConverter.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return new IndexEqualityConverter().Convert(value, targetType, parameter, culture);
        }

        /// <summary>
        /// Checking the button selects its index; unchecking it leaves the selection to the button
        /// being checked instead.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return value is bool isChecked && isChecked ? System.Convert.ToInt32(parameter, culture) : Binding.DoNothing;
        }

    }
}
