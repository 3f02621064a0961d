using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace SSQuote
{
    public static class XamlExtensions
    {
        /// <summary>
        /// Raises the object's own PropertyChanged event for the property named, as if the object
        /// had changed it; an object without that event raises nothing.
        /// </summary>
        public static void RaisePropertyChanged(DependencyObject source, string propertyName)
        {
            for (var type = source.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(nameof(INotifyPropertyChanged.PropertyChanged), BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null && typeof(PropertyChangedEventHandler).IsAssignableFrom(field.FieldType))
                {
                    (field.GetValue(source) as PropertyChangedEventHandler)?.Invoke(source, new PropertyChangedEventArgs(propertyName));
                    return;
                }
            }
        }
    }
}
