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

        public object Convert(object[] values, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, global::System.Globalization.CultureInfo culture)
        {
            return null;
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
