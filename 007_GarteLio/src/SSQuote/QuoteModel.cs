using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace SSQuote
{
    /// <summary>
    /// The quote being built: its item groups and the money they come to. Setting the items,
    /// the freight or the discount raises the change of the totals as well. It also holds what
    /// the library pane reads (the template and library folders, the slab and its thickness) and
    /// the command a view model asks of it.
    /// </summary>
    public partial class QuoteModel : DependencyObject, INotifyPropertyChanged
    {
        private List<IInjectable> items;
        private decimal freightCost;
        private decimal discount;
        private string templateDirectory;

        public event PropertyChangedEventHandler PropertyChanged;

        public List<IInjectable> Items
        {
            get => items;
            set { items = value; RaiseTotalsChanged(nameof(Items)); }
        }

        /// <summary>
        /// Each group's item prices times the group's count, summed over the groups.
        /// </summary>
        public decimal SubTotal => items?.Sum(r => r.Items.Sum(i => i.Price) * r.Count) ?? 0M;

        public decimal FreightCost
        {
            get => freightCost;
            set { freightCost = value; RaiseTotalsChanged(nameof(FreightCost)); }
        }

        public decimal Discount
        {
            get => discount;
            set { discount = value; RaiseTotalsChanged(nameof(Discount)); }
        }

        public decimal Total => SubTotal + FreightCost - Discount;

        /// <summary>
        /// The folder of the template drawings; the library pane reloads when it changes.
        /// </summary>
        public string TemplateDirectory
        {
            get => templateDirectory;
            set { templateDirectory = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TemplateDirectory))); }
        }

        /// <summary>
        /// The folder of the feature drawings (edge profiles, sinks and the like).
        /// </summary>
        public string LibraryInstallDirectory { get; set; }

        /// <summary>
        /// The slab the library's drawings are shown against.
        /// </summary>
        public object SlabInfo { get; set; }

        /// <summary>
        /// The slab's thickness; zero or less when not known.
        /// </summary>
        public double Thickness { get; set; }

        /// <summary>
        /// Set by a view model that has taken a request on itself.
        /// </summary>
        public bool IsHandled { get; set; }

        /// <summary>
        /// The command a view model asks the model to perform, and the kind of item it makes; the
        /// view model raises their change once both are set.
        /// </summary>
        public Model.Commands PerformCommand { get; set; }

        public Model.NewItem PerformNewItem { get; set; }

        private void RaiseTotalsChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SubTotal)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Total)));
        }
    }
}
