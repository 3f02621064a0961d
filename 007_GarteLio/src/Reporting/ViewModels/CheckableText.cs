/*
 * Pairs a string with a checked flag for binding and raises change notifications on both. ToString
 * returns the text, so controls that show an item's string show it.
 */
using Prism.Mvvm;

namespace Reporting.ViewModels;

public class CheckableText : BindableBase
{
  private bool selected;
  private string text;

  public bool Selected
  {
    get => this.selected;
    set => this.SetProperty<bool>(ref this.selected, value, nameof (Selected));
  }

  public string Text
  {
    get => this.text;
    set => this.SetProperty<string>(ref this.text, value, nameof (Text));
  }

  public CheckableText(string text)
  {
    this.Text = text;
  }

  public override string ToString() => this.Text;
}
