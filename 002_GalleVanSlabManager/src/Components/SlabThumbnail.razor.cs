/*
 * Renders a 48-pixel, lazily loaded slab thumbnail that switches to a placeholder when the image
 * fails to load. OnParametersSet clears the error flag only when SlabId changes. A failed image
 * therefore stays hidden across re-renders of the same slab, while a new slab gets a fresh
 * attempt.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using GalleVan.SlabManager.Services;

namespace GalleVan.SlabManager.Components;

public class SlabThumbnail : ComponentBase
{
    [Parameter, EditorRequired]
    public Guid SlabId { get; set; }

    [Inject]
    private SlabApiClient Api { get; set; } = default!;

    private bool _hasError;

    private Guid _lastSlabId;

    protected override void OnParametersSet()
    {
        if (SlabId != _lastSlabId)
        {
            _lastSlabId = SlabId;
            _hasError = false;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "slab-thumbnail");

        builder.OpenElement(2, "img");
        // The URL is rebuilt on every render, so a new SlabId is used at once, and _hasError is
        // reset in OnParametersSet when SlabId changes.
        builder.AddAttribute(3, "src", Api.GetThumbnailUrl(SlabId));
        builder.AddAttribute(4, "alt", "Slab thumbnail");
        builder.AddAttribute(5, "loading", "lazy");
        builder.AddAttribute(6, "width", "48");
        builder.AddAttribute(7, "height", "48");
        builder.AddAttribute(8, "onerror", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.ErrorEventArgs>(this, OnImageError));
        // After an error the img stays in the tree, only hidden, and the placeholder is added
        // beside it.
        builder.AddAttribute(9, "style", _hasError ? "display:none" : "");
        builder.CloseElement();

        if (_hasError)
        {
            builder.AddMarkupContent(10, "<div class=\"thumbnail-placeholder\" title=\"No image available\"><span>&#x1F5BC;</span></div>");
        }

        builder.CloseElement();
    }

    private void OnImageError()
    {
        // The EventCallback re-renders the component, which applies the hidden style and adds the
        // placeholder.
        _hasError = true;
    }
}
