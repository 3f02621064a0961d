// Stand-in for Telerik UI for Blazor: what the list components (TelerikComboBox, TelerikDropDownList,
// TelerikMultiSelect) share. Filterable is taken and not used: a plain select has no search box.
using Microsoft.AspNetCore.Components;

namespace Telerik.Blazor.Components;

public abstract class ListComponentBase<TItem, TValue> : ComponentBase
{
    [Parameter] public IEnumerable<TItem>? Data { get; set; }
    [Parameter] public string? TextField { get; set; }
    [Parameter] public string? ValueField { get; set; }
    [Parameter] public string? Placeholder { get; set; }
    [Parameter] public string? Width { get; set; }
    [Parameter] public bool Filterable { get; set; }

    protected object? ItemValue(TItem item) => Field(item, ValueField);

    protected object? ItemText(TItem item) => Field(item, TextField);

    // With no field name the item itself is the value and the text.
    private static object? Field(TItem item, string? name) => name is null ? item : typeof(TItem).GetProperty(name)!.GetValue(item);

    /// <summary>The value of the item whose option carries this text; none for the empty option.</summary>
    protected TValue? FindValue(object? text) =>
        (Data ?? []).Select(ItemValue).OfType<TValue>().FirstOrDefault(v => v!.ToString() == text?.ToString());
}
