namespace TelneVex2
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converter that compares a bound index value against the converter parameter.
    /// </summary>
    public class IndexEqualityConverter : IValueConverter
    {
        /// <summary>
        /// True when the bound index is the parameter's (the parameter may be given as text).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return value is int index && int.TryParse(System.Convert.ToString(parameter, global::System.Globalization.CultureInfo.InvariantCulture), out int wanted) && index == wanted;
        }

        /// <summary>
        /// A true check gives the parameter's index back; a false one gives no value, so the index stays.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (value is bool chosen && chosen && int.TryParse(System.Convert.ToString(parameter, global::System.Globalization.CultureInfo.InvariantCulture), out int index))
            {
                return index;
            }
            return System.Windows.DependencyProperty.UnsetValue;
        }

    }
}
