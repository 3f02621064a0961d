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
        /// The radio button whose parameter is the selected index is checked: the index comparison
        /// of IndexEqualityConverter.
        /// </summary>
        private static readonly IndexEqualityConverter Equality = new IndexEqualityConverter();

        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return Equality.Convert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return Equality.ConvertBack(value, targetType, parameter, culture);
        }

    }
}
