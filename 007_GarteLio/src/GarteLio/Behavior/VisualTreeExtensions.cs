using System.Windows;
using System.Windows.Media;

namespace GarteLio.Behavior
{
    /// <summary>
    /// Visual-tree lookups for the behaviours.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The element itself or its nearest visual ancestor of type T; null when there is none.
        /// </summary>
        public static T FindParentOrSelf<T>(this DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = VisualTreeHelper.GetParent(element);
            }
            return element as T;
        }
    }
}
