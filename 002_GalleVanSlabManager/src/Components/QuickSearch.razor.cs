/*
 * Wraps a text box in a 300 ms debounce, so the parent's SearchTextChanged receives only the
 * latest text after typing pauses. Each keystroke replaces the timer, and the timer's callback is
 * routed back onto the renderer through InvokeAsync.
 */
using System.Timers;
namespace GalleVan.SlabManager.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Telerik.Blazor.Components;

public class QuickSearch : ComponentBase
{
    [Parameter] public string SearchText { get; set; } = "";
    [Parameter] public EventCallback<string> SearchTextChanged { get; set; }

    private string _pendingValue = "";
    private System.Timers.Timer? _debounce;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "quick-search");
        builder.OpenComponent<TelerikTextBox>(2);
        builder.AddComponentParameter(3, "Value", SearchText);
        builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, v => OnInput(v)));
        builder.AddComponentParameter(5, "Placeholder", "Search slabs...");
        builder.AddComponentParameter(6, "Width", "300px");
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void OnInput(string value)
    {
        _pendingValue = value;
        // Keeps the typed text locally so re-renders before the parent answers don't revert the
        // box.
        SearchText = value;
        // The old timer is stopped and disposed first, so only the newest keystroke's timer can
        // fire.
        _debounce?.Stop();
        _debounce?.Dispose();
        _debounce = new System.Timers.Timer(300);
        _debounce.Elapsed += async (_, _) =>
        {
            _debounce?.Stop();
            // Elapsed runs on a thread-pool thread, so the callback and re-render are marshalled
            // onto the component's dispatcher. It reads _pendingValue when the timer fires, so it
            // gets the latest text.
            await InvokeAsync(async () =>
            {
                await SearchTextChanged.InvokeAsync(_pendingValue);
                StateHasChanged();
            });
        };
        // Fires once per keystroke burst instead of every 300 ms.
        _debounce.AutoReset = false;
        _debounce.Start();
    }

    public void Dispose() => _debounce?.Dispose();
}
