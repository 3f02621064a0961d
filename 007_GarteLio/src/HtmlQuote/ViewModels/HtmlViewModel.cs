/*
 * Turns a QuoteModel into a flat list of printable quote rows each time the model reports that
 * Items changed, then appends summary rows and caches the model's total. Rows stay empty until the
 * first Items notification arrives. Items is a plain list that raises no change events of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using HtmlQuote.Models;
using SSQuote;

namespace HtmlQuote.ViewModels;

internal class HtmlViewModel
{
  private List<QuoteLine> items;
  private decimal total;

  public HtmlViewModel(QuoteModel model)
  {
    if (model == null)
      throw new ArgumentNullException(nameof (model));
    this.Items = new List<QuoteLine>();
    model.PropertyChanged += new PropertyChangedEventHandler(this.OnModelPropertyChanged);
  }

  private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    if (!(e.PropertyName == "Items"))
      return;
    if (((QuoteModel) sender).Items != null)
    {
      // Each entry priced above zero becomes one row with its parent's category and count, and
      // rows are sorted by category in descending order.
      IEnumerable<QuoteLine> list = ((QuoteModel) sender).Items.SelectMany<IInjectable, QuoteLine>((Func<IInjectable, IEnumerable<QuoteLine>>) (r => r.Items.Where<IGallevanItem>((Func<IGallevanItem, bool>) (i => i.Price > 0M)).Select<IGallevanItem, QuoteLine>((Func<IGallevanItem, QuoteLine>) (o => new QuoteLine { Category = r.Category, Cost = o.Price, Count = (decimal) r.Count })))).Where<QuoteLine>((Func<QuoteLine, bool>) (o => o.Cost > 0M)).OrderByDescending<QuoteLine, string>((Func<QuoteLine, string>) (o => o.Category));
      this.Items.Clear();
      foreach (QuoteLine quoteLine in list)
        this.Items.Add(quoteLine);
      // Summary rows follow the sorted items. SubTotal is always added; Freight and Discount only
      // when above zero. The discount is negated, so a discount of 25 shows as a cost of -25.
      this.Items.Add(new QuoteLine { Category = "SubTotal", Cost = ((QuoteModel) sender).SubTotal, Count = 1M });
      if (((QuoteModel) sender).FreightCost > 0M)
        this.Items.Add(new QuoteLine { Category = "Freight", Cost = ((QuoteModel) sender).FreightCost, Count = 1M });
      if (((QuoteModel) sender).Discount > 0M)
        this.Items.Add(new QuoteLine { Category = "Discount", Cost = ((QuoteModel) sender).Discount * -1M, Count = 1M });
      this.total = ((QuoteModel) sender).Total;
    }
    else
    {
      // With no items, the list empties and the total resets to zero.
      this.Items.Clear();
      this.total = 0.0M;
    }
  }

  internal List<QuoteLine> Items
  {
    get => this.items;
    set => this.items = value;
  }

  public Decimal Total
  {
    get => this.total;
  }
}
