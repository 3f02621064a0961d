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
        /// Gives null when no product is wrapped. The nested Product and BaseProduct are not
        /// null-checked.
        /// </summary>
        public string Name => Product?.Product.BaseProduct.ProductName;

        /// <summary>
        /// Display text is the product name, and is null when Name is null.
        /// </summary>
        public override string ToString()
        {
            return (this.Name);
        }
    }
}
