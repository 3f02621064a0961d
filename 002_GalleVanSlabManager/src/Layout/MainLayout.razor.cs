/*
 * Frames every page in a div. It shows the top bar only outside picker mode, and PickerModeService
 * works out that mode from the current address when the layout starts.
 */
namespace GalleVan.SlabManager.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using GalleVan.SlabManager.Services;
public class MainLayout : LayoutComponentBase
{
    [Inject] private PickerModeService PickerMode { get; set; } = default!;
    [Inject] private NavigationManager Nav { get; set; } = default!;

    // The layout renders before the page's init, so it learns picker mode from the address itself.
    protected override void OnInitialized() => PickerMode.ReadQuery(Nav.Uri);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page");
        // In picker mode the top bar is left out, so only the page body renders inside main.
        if (!PickerMode.IsPickerMode)
        {
            builder.AddMarkupContent(2, "<header class=\"top-bar\"><div class=\"top-bar-brand\">GalleVan</div>\n            <div class=\"top-bar-actions\"></div></header>");
        }
        builder.OpenElement(3, "main");
        builder.AddAttribute(4, "class", "content");
        builder.AddContent(5, Body);
        builder.CloseElement();
        builder.CloseElement();
    }
}
