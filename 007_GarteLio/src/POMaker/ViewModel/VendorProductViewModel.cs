using GarteLio.GallevanDatabase;

namespace POMaker.ViewModel
{
    public class VendorProductViewModel
    {
        public VendorProduct Product { get; }

        public VendorProductViewModel(VendorProduct vendorProduct)
        {
            Product = vendorProduct;
        }

        /// <summary>
        /// The vendor product's name; null when no product is wrapped.
        /// </summary>
        public string Name => Product?.Name;

        /// <summary>
        /// Display text is the product name, and is null when Name is null.
        /// </summary>
        public override string ToString()
        {
            return (this.Name);
        }
    }
}
