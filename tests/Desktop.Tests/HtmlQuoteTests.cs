using System.Collections.Generic;
using System.Linq;
using HtmlQuote.ViewModels;
using SSQuote;
using Xunit;

namespace Desktop.Tests
{
    public class HtmlQuoteTests
    {
        class Item : IGallevanItem
        {
            public decimal Price { get; set; }
        }

        class Group : IInjectable
        {
            public IEnumerable<IGallevanItem> Items { get; set; }
            public string Category { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void QuoteRowsListPricedItemsByCategoryThenSubtotalFreightAndDiscount()
        {
            var model = new QuoteModel { FreightCost = 50M };
            var view = new HtmlViewModel(model);
            model.Items = new List<IInjectable>
            {
                new Group { Category = "Countertop", Count = 2, Items = new[] { new Item { Price = 100M }, new Item { Price = 0M } } },
                new Group { Category = "Sink", Count = 1, Items = new[] { new Item { Price = 30M } } },
            };

            Assert.Equal(new[] { "Sink", "Countertop", "SubTotal", "Freight" }, view.Items.Select(r => r.Category));
            Assert.Equal(2M, view.Items[1].Count);
            Assert.Equal(230M, view.Items[2].Cost);
            Assert.Equal(280M, view.Total);

            model.Discount = 30M;
            model.Items = model.Items;
            Assert.Equal(-30M, view.Items.Last().Cost);
            Assert.Equal(250M, view.Total);

            model.Items = null;
            Assert.Empty(view.Items);
            Assert.Equal(0M, view.Total);
        }
    }
}
