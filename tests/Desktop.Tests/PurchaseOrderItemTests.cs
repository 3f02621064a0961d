using System.Collections.Generic;
using POMaker.Model;
using POMaker.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    public class PurchaseOrderItemTests
    {
        [Fact]
        public void AnItemTotalsItsQuantityAtItsPriceAndTheOrderFollows()
        {
            var order = new POViewModel();
            var item = new PurchaseOrderItem(null) { Quantity = 3, UnitPrice = 120.00M };
            order.AddProduct(item);
            Assert.Equal(360.00M, item.Total);
            Assert.Equal("$360.00", order.SubTotalText);

            item.Quantity = 2;
            Assert.Equal(240.00M, order.SubTotal);
            item.UnitPrice = 100M;
            Assert.Equal(200M, order.Total);
        }

        [Fact]
        public void HidingAllTheSlabLinesTakesTheItemOutOfTheOrderTotals()
        {
            var lines = new List<ProductOrderSlabModel> { new ProductOrderSlabModel("A1"), new ProductOrderSlabModel("A2") };
            var item = new PurchaseOrderItem(null, lines) { Total = 50M };
            var order = new POViewModel();
            order.AddProduct(item);

            lines[0].IsHidden = true;
            Assert.False(item.IsHidden);
            item.IsHidden = true;
            Assert.True(lines[1].IsHidden);
            Assert.Empty(item.VisibleProducts);
            Assert.Empty(order.VisibleProducts);
            Assert.Equal(0M, order.SubTotal);

            order.Clear();
            Assert.Empty(order.AllProducts);
            Assert.False(order.ExistsInDB);
        }
    }
}
