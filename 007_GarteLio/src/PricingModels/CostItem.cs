/*
 * Holds one cost line made of a category, a cost and a count. Each property raises change
 * notification through Prism's SetProperty, which assigns the value and notifies only when the new
 * value differs.
 */
using Prism.Mvvm;

namespace PricingModels
{
    internal class CostItem : BindableBase
    {
        private string _category;
        private decimal _cost;
        private decimal _count;

        public string Category
        {
            get => _category;
            set => SetProperty(ref _category, value);
        }

        public decimal Cost
        {
            get => _cost;
            set => SetProperty(ref _cost, value);
        }

        public decimal Count
        {
            get => _count;
            set => SetProperty(ref _count, value);
        }
    }
}
