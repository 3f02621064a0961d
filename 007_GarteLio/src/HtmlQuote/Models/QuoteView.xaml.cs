/*
 * Holds one display row of a quote: a category, a unit cost and a count. Each setter goes through
 * SetProperty, so bound views are notified when a field changes.
 */
using System.ComponentModel;
using FenreLor;
using Prism.Mvvm;
using SSQuote;

namespace HtmlQuote.Models;

internal class QuoteLine : BindableBase
{
  private string category;
  private decimal cost;
  private decimal count;

  public string Category
  {
    get => this.category;
    set => this.SetProperty<string>(ref this.category, value, nameof (Category));
  }

  public decimal Cost
  {
    get => this.cost;
    set => this.SetProperty<decimal>(ref this.cost, value, nameof (Cost));
  }

  public decimal Count
  {
    get => this.count;
    set => this.SetProperty<decimal>(ref this.count, value, nameof (Count));
  }
}
