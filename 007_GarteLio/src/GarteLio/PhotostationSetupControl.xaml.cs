/*
 * Setup view that pairs a tree of machine names with a detail control showing the chosen
 * SlabPhotostationSelector. When the view's own data context becomes a selector, it creates
 * RemoteSettings once and fills the tree with a new selector for each MachineKeyNames entry. Tree
 * selection retargets the detail control, and a change to ActualPrintserviceEnviromentId clears
 * RemoteSettings.Environment.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarteLio
{
    public partial class PhotostationSetupControl
    {
        public PhotostationSetupControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Made when the control first gets a photostation selector as its DataContext.
        /// </summary>
        public RemoteSettings RemoteSettings { get; private set; }

		private void treeViewMachines_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The tree may report either the bound data item or a TreeViewItem wrapping it, so
            // both forms set the detail context and record the container on the selector.
            if(e.NewValue is GarteLio.SlabPhotostationSelector selector)
            {
                control.DataContext = selector;
                selector.TreeViewItem = treeViewMachines.ItemContainerGenerator.ContainerFromItem(selector) as TreeViewItem;
            }
            else if(e.NewValue is TreeViewItem item && item.DataContext is GarteLio.SlabPhotostationSelector dataSelector)
            {
                control.DataContext = dataSelector;
                dataSelector.TreeViewItem = item;
            }
        }

        private void control_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The sender check ignores data-context changes raised by any element other than this
            // view.
            if(sender == this && this.DataContext is SlabPhotostationSelector selector)
            {
                if (RemoteSettings == null)
                {
                    RemoteSettings = new RemoteSettings();
                    // Only the selector present when RemoteSettings is first created gets
                    // subscribed; later contexts reuse the same settings.
                    selector.PropertyChanged += Machine_PropertyChanged;
                }

                treeViewMachines.ItemsSource = RemoteSettings.MachineKeyNames
                    .Select(machine => new SlabPhotostationSelector(machine));

                // ContainerFromItem returns null for items whose container has not been generated
                // yet, so those are skipped; when several containers exist, the last one ends up
                // as the detail context.
                foreach (var item in treeViewMachines.Items)
                {
                    TreeViewItem treeViewItem = treeViewMachines.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                    if (treeViewItem != null && treeViewItem.DataContext is GarteLio.SlabPhotostationSelector itemSelector)
                    {
                        this.control.DataContext = itemSelector;
                        treeViewItem.IsSelected = true;
                        itemSelector.TreeViewItem = treeViewItem;
                    }
                }
            }
        }

        private void Machine_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(sender is SlabPhotostationSelector selector && e.PropertyName == nameof(SlabPhotostationSelector.ActualPrintserviceEnviromentId))
            {
                RemoteSettings.Environment = null;
            }
        }
    }
}
