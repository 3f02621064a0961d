/*
 * Shows a slab thumbnail and, on tap, a full-screen overlay hosting a script image viewer.
 * OnParametersSet builds both image URLs from the API client. OnAfterRenderAsync fetches image
 * metadata once per slab, which picks either the JP2 path or the plain image path in the viewer.
 * OpenViewer renders the overlay before calling into the SlabViewer script, and each close path
 * destroys the script viewer so the next open starts it again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using GalleVan.SlabManager.Services;

namespace GalleVan.SlabManager.Components;

public class SlabImageViewer : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = null!;

    [Parameter, EditorRequired]
    public Guid SlabId { get; set; }

    [Parameter, EditorRequired]
    public SlabApiClient Api { get; set; } = default!;

    private string _thumbnailUrl = "";
    private string _fullResUrl = "";
    /// <summary>
    /// Starts true so the img is tried first. An image load error sets it to false, and
    /// OnParametersSet sets it back to true, so any parameter update retries the thumbnail.
    /// </summary>
    private bool _hasImage = true;
    private bool _hasJp2;
    private bool _viewerOpen;
    private bool _osdInitialized;
    private bool _metadataLoaded;
    /// <summary>
    /// The slab whose metadata was last requested; OnParametersSet compares it with SlabId to
    /// decide whether a new fetch is due.
    /// </summary>
    private Guid _metadataSlabId;
    /// <summary>
    /// Handed to script in SlabViewer.init so it can call the JSInvokable methods below; disposed
    /// with the component.
    /// </summary>
    private DotNetObjectReference<SlabImageViewer>? _dotNetRef;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "thumbnail-container");
        if (_hasImage)
        {
            builder.OpenElement(2, "img");
            builder.AddAttribute(3, "class", "thumbnail");
            builder.AddAttribute(4, "src", _thumbnailUrl);
            builder.AddAttribute(5, "alt", "Slab thumbnail");
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenViewer));
            builder.AddAttribute(7, "onerror", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.ErrorEventArgs>(this, OnImageError));
            builder.CloseElement();
            builder.AddMarkupContent(8, "\r\n        ");
            builder.AddMarkupContent(9, "<div class=\"thumbnail-hint\">Tap to view full size</div>");
        }
        else
        {
            builder.AddMarkupContent(10, "<div class=\"thumbnail-placeholder\">No Image</div>");
        }
        builder.CloseElement();

        // The overlay is in the render tree only while open, so the osd-viewer element exists only
        // after OpenViewer has rendered it.
        if (!_viewerOpen)
            return;

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "image-overlay open");
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnOverlayClick));
        // Raw markup whose onclick calls the SlabViewer script directly rather than a component
        // method.
        builder.AddMarkupContent(14, "<button class=\"close-btn\" onclick=\"SlabViewer.requestClose()\">&times;</button>\r\n        ");

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "osd-viewer-wrap");
        // Stopping propagation here keeps clicks inside the viewer from reaching the overlay's
        // handler, which would close it; the toolbar below does the same.
        builder.AddEventStopPropagationAttribute(17, "onclick", true);
        builder.AddMarkupContent(18, "<div id=\"osd-viewer\" class=\"osd-viewer\"></div>");
        builder.CloseElement();
        builder.AddMarkupContent(19, "\r\n        ");

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "osd-toolbar");
        builder.AddEventStopPropagationAttribute(22, "onclick", true);
        builder.AddMarkupContent(23, "<button id=\"osd-zoom-out\" title=\"Zoom out\">&minus;</button>\r\n            ");
        builder.AddMarkupContent(24, "<button id=\"osd-home\" title=\"Fit\">Fit</button>\r\n            ");
        builder.AddMarkupContent(25, "<button id=\"osd-zoom-in\" title=\"Zoom in\">+</button>\r\n            ");
        builder.AddMarkupContent(26, "<button id=\"osd-fullpage\" title=\"Full screen\">&#x26F6;</button>");
        builder.CloseElement();

        builder.CloseElement();
    }

    protected override void OnParametersSet()
    {
        _thumbnailUrl = Api.GetThumbnailUrl(SlabId);
        _fullResUrl = Api.GetFullResUrl(SlabId);
        _hasImage = true;
        if (SlabId != _metadataSlabId)
            _metadataLoaded = false;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_metadataLoaded)
        {
            // Set before the await so a second render during the metadata call cannot start
            // another fetch; OnParametersSet resets it when SlabId changes, so a new slab is
            // fetched again.
            _metadataLoaded = true;
            _metadataSlabId = SlabId;
            try
            {
                var metadata = await Api.GetImageMetadataAsync(SlabId);
                // A 404 yields null metadata, and a null or missing HasTrimmedJp2 is not equal to
                // true, so both give false.
                _hasJp2 = metadata?.HasTrimmedJp2 == true;
            }
            catch
            {
                _hasJp2 = false;
            }
        }
    }

    private async Task OpenViewer()
    {
        _viewerOpen = true;
        // Yield, then render, so the overlay and its osd-viewer div are in the DOM before the
        // delayed init call below looks for it.
        await Task.Yield();
        StateHasChanged();

        // Small delay to let the DOM settle, then init/open
        await Task.Delay(50);

        if (!_osdInitialized)
        {
            _dotNetRef = DotNetObjectReference.Create(this);
            await JS.InvokeAsync<bool>("SlabViewer.init", "osd-viewer", _dotNetRef);
            _osdInitialized = true;
        }

        // Pass the slabId to the JS viewer for JP2 tile lookups
        if (_hasJp2)
        {
            // The JP2 path gets the slab id as well as the trimmed image URL; the plain path gets
            // the URL only.
            await JS.InvokeAsync<bool>("SlabViewer.openJp2", SlabId, _fullResUrl);
        }
        else
        {
            await JS.InvokeAsync<bool>("SlabViewer.openImage", _fullResUrl);
        }
    }

    /// <summary>Called from JS when the user exits full page mode.</summary>
    [JSInvokable]
    public async Task CloseViewerFromJs()
    {
        _viewerOpen = false;
        if (_osdInitialized)
        {
            await JS.InvokeVoidAsync("SlabViewer.destroy");
            _osdInitialized = false;
        }
        // Called from script, not from a component event, so the re-render must be requested
        // explicitly.
        StateHasChanged();
    }

    /// <summary>
    /// Runs from the overlay's EventCallback, which re-renders the component after it completes, so
    /// no StateHasChanged is needed here.
    /// </summary>
    private async Task CloseViewer()
    {
        _viewerOpen = false;
        if (_osdInitialized)
        {
            await JS.InvokeVoidAsync("SlabViewer.destroy");
            _osdInitialized = false;
        }
    }

    private async Task OnOverlayClick(MouseEventArgs e)
    {
        await CloseViewer();
    }

    /// <summary>Called from JS when full-page state changes.</summary>
    [JSInvokable]
    public void OnFullPageChanged(bool isFullPage)
    {
        // No action needed on C# side currently.
    }

    private void OnImageError()
    {
        // The EventCallback re-render then replaces the img and hint with the No Image
        // placeholder.
        _hasImage = false;
    }

    public async ValueTask DisposeAsync()
    {
        if (_osdInitialized)
        {
            try { await JS.InvokeVoidAsync("SlabViewer.destroy"); }
            catch { /* Renderer may already be torn down during prerender→interactive transition */ }
            _osdInitialized = false;
        }
        _dotNetRef?.Dispose();
    }
}
