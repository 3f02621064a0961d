/*
 * Shows a dropdown of view names loaded through the schema cache and reports the chosen view to
 * the parent. The list stays empty until OnInitializedAsync has loaded it. SelectedView and
 * SelectedViewChanged form the Blazor two-way binding pair.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using GalleVan.SlabManager.Services;
using Telerik.Blazor.Components;

namespace GalleVan.SlabManager.Components;

public class ViewSelector : ComponentBase
{
    [Parameter]
    public EventCallback<string> SelectedViewChanged { get; set; }

    [Inject]
    private SchemaCache Schema { get; set; } = default!;

    [Parameter]
    public string SelectedView { get; set; } = "";

    private List<string> _views = [];

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "view-selector");

        builder.OpenComponent<TelerikDropDownList<string, string>>(2);
        builder.AddAttribute(3, "Data", _views);
        builder.AddAttribute(4, "Value", SelectedView);
        builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<string>(this, v => OnViewSelected(v)));
        builder.AddAttribute(6, "Width", "250px");
        builder.AddAttribute(7, "DefaultText", "Select View...");
        builder.CloseComponent();

        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        _views = await Schema.GetViewsAsync();
    }

    private async Task OnViewSelected(string view)
    {
        // Set locally first so the dropdown shows the choice even if the parent does not pass it
        // back.
        SelectedView = view;
        await SelectedViewChanged.InvokeAsync(view);
    }
}
