using System;
using System.Globalization;
using System.Windows.Data;

namespace UpdateUtilization
{
    /// <summary>
    /// Converts a boolean binding to one of two values, and such a value back to a boolean.
    /// </summary>
    public class BooleanConverter<T> : IValueConverter
    {
        public BooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        public T True { get; set; }

        public T False { get; set; }

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? True : False;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is T t && Equals(t, True);
        }
    }
}
