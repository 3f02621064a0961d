namespace TelneVex2
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Multi-value converter that maps its inputs to one of three shared usage brushes.
    /// </summary>
    public class ProjectUsageColorConverter : IMultiValueConverter
    {
        private static readonly SolidColorBrush DefaultBrush;
        private static readonly SolidColorBrush WarningBrush;
        private static readonly SolidColorBrush ErrorBrush;

        /// <summary>
        /// The share used of what is available (the first two values): more than all of it is an
        /// error, 90 percent or more a warning, less the plain colour.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length < 2)
            {
                return DefaultBrush;
            }
            double used, available;
            try
            {
                used = System.Convert.ToDouble(values[0], culture);
                available = System.Convert.ToDouble(values[1], culture);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException)
            {
                return DefaultBrush;
            }
            if (used > available)
            {
                return ErrorBrush;
            }
            return available > 0 && used >= available * 0.9 ? WarningBrush : DefaultBrush;
        }

        /// <summary>
        /// A colour does not give back the amounts it was made from.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The brushes are built once here and shared by every converter instance, so they must
        /// never be modified after creation.
        /// </summary>
        static ProjectUsageColorConverter()
        {
            DefaultBrush = new SolidColorBrush(Colors.White);
            // Alpha 255 keeps the warning and error brushes fully opaque.
            WarningBrush = new SolidColorBrush(Color.FromArgb(255, 255, 152, 0));
            ErrorBrush = new SolidColorBrush(Color.FromArgb(255, 255, 51, 51));
        }

    }
}
