using System.Collections.Generic;
using POMaker.Model;
using POMaker.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    public class PurchaseOrderTests
    {
        [Fact]
        public void OrderTotalsFollowTheItemsAndTheTax()
        {
            var order = new POViewModel();
            var first = new PurchaseOrderItem(null) { Total = 100.00M };
            var second = new PurchaseOrderItem(null) { Total = 25.50M };
            order.AddProduct(first);
            order.AddProduct(second);
            order.Tax = 10.3;

            Assert.Equal(125.50M, order.SubTotal);
            Assert.Equal("$125.50", order.SubTotalText);
            Assert.Equal(135.80M, order.Total);
            Assert.Equal("$135.80", order.TotalText);

            // A changed item total reaches the order at once; a removed item no longer counts.
            var changed = new List<string>();
            order.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            second.Total = 50M;
            Assert.Contains(nameof(POViewModel.Total), changed);
            Assert.Equal(150M, order.SubTotal);
            order.RemoveProduct(first);
            Assert.Equal(50M, order.SubTotal);
            Assert.Equal(60.3M, order.Total);

            // A changed tax reaches the shown total at once.
            changed.Clear();
            order.Tax = 5;
            Assert.Contains(nameof(POViewModel.TotalText), changed);
            Assert.Contains(nameof(POViewModel.Total), changed);
        }
    }
}
