/*
 * Chooses the tree template for each item, a job header or a job item.
 */
using System.Windows.Controls;
using System.Windows;

namespace GarteLio
{
    public class LayoutDataTemplateSelector : DataTemplateSelector
    {
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            // Only an exact JobTreeViewModel with IsJob set gets jobTemplate; everything else,
            // subclasses included, gets jobItemTemplate, and FindResource throws if the key is
            // absent.
            if (item.GetType() == typeof(JobTreeViewModel) && (item as JobTreeViewModel).IsJob)
            {
                return (DataTemplate)(container as FrameworkElement).FindResource("jobTemplate");
            }
            else
            {
                return (DataTemplate)(container as FrameworkElement).FindResource("jobItemTemplate");

            }
        }

    }
}
