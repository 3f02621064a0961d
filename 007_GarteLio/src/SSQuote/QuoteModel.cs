using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SSQuote
{
    /// <summary>
    /// The quote being built: its item groups and the money they come to. Setting the items,
    /// the freight or the discount raises the change of the totals as well.
    /// </summary>
    public class QuoteModel : INotifyPropertyChanged
    {
        private List<IInjectable> items;
        private decimal freightCost;
        private decimal discount;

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

        private void RaiseTotalsChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SubTotal)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Total)));
        }
    }
}
