/*
 * Serves a slab's images over HTTP: metadata, several rendered variants, the JPEG2000 file, and
 * single tiles from its pyramid. Each variant endpoint hands a deferred service call to
 * ReturnImage, which runs it and turns a null result into 404 or the bytes into a file response
 * with that endpoint's fixed content type. The JP2 file and the variants come from the image
 * service, while pyramid info and tiles come from the tile provider. Every endpoint except
 * metadata sends a one-hour cache header that lets shared caches keep the response.
 */
using Microsoft.AspNetCore.Mvc;
using GalleVan.Api.Services;
using GalleVan.Data.Image;

namespace GalleVan.Api.Controllers;

/// <summary>
/// Controller for accessing slab images.
/// </summary>
[ApiController]
[Route("api/slabs/{slabId:guid}/images")]
public class ImagesController : ControllerBase
{
    private readonly ISlabImageService _imageService;
    private readonly IJp2TileProvider _jp2TileProvider;

    public ImagesController(ISlabImageService imageService, IJp2TileProvider jp2TileProvider)
    {
        _imageService = imageService;
        _jp2TileProvider = jp2TileProvider;
    }

    /// <summary>
    /// Gets image metadata for a slab.
    /// </summary>
    [HttpGet("metadata")]
    public async Task<ActionResult<SlabImageMetadata>> GetMetadata(
        Guid slabId, 
        CancellationToken ct)
    {
        // The result goes straight into a 200 response; unlike the other endpoints, no null check
        // maps it to 404.
        var metadata = await _imageService.GetImageMetadataAsync(slabId, ct);
        return Ok(metadata);
    }

    /// <summary>
    /// Gets the thumbnail image.
    /// </summary>
    [HttpGet("thumbnail")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetThumbnail(Guid slabId, CancellationToken ct)
    {
        return await ReturnImage(() => _imageService.GetThumbnailAsync(slabId, ct), "image/png");
    }

    /// <summary>
    /// Gets the partial resolution image.
    /// </summary>
    [HttpGet("partial-res")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetPartialRes(Guid slabId, CancellationToken ct)
    {
        return await ReturnImage(() => _imageService.GetPartialResJpgAsync(slabId, ct), "image/jpeg");
    }

    /// <summary>
    /// Gets the trimmed image (JPEG).
    /// </summary>
    [HttpGet("trimmed")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetTrimmed(Guid slabId, CancellationToken ct)
    {
        return await ReturnImage(() => _imageService.GetTrimmedJpgAsync(slabId, ct), "image/jpeg");
    }

    /// <summary>
    /// Gets the enhanced image (JPEG).
    /// </summary>
    [HttpGet("enhanced")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetEnhanced(Guid slabId, CancellationToken ct)
    {
        return await ReturnImage(() => _imageService.GetEnhancedImageAsync(slabId, ct), "image/jpeg");
    }

    /// <summary>
    /// Gets the markup image (PNG).
    /// </summary>
    [HttpGet("markup")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetMarkup(Guid slabId, CancellationToken ct)
    {
        return await ReturnImage(() => _imageService.GetMarkupImageAsync(slabId, ct), "image/png");
    }

    /// <summary>
    /// Gets the trimmed image as JPEG2000.
    /// </summary>
    [HttpGet("jp2")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetJp2(Guid slabId, CancellationToken ct)
    {
        // The whole file is read into memory before it is streamed.
        var data = await _imageService.GetTrimmedJp2Async(slabId, ct);
        if (data == null)
            return NotFound();

        var stream = new MemoryStream(data);
        // With range processing on, a request carrying a Range header such as bytes=0-1023 gets
        // 206 Partial Content with just those 1024 bytes; the other image endpoints always send
        // the whole file.
        return File(stream, "image/jp2", enableRangeProcessing: true);
    }

    /// <summary>
    /// Gets JP2 pyramid info (dimensions and size for each decomposition level).
    /// </summary>
    [HttpGet("jp2/info")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetJp2Info(Guid slabId, CancellationToken ct)
    {
        // A null from the provider means no pyramid is available for this slab and becomes 404.
        var info = await _jp2TileProvider.GetPyramidInfoAsync(slabId, ct);
        if (info is null)
            return NotFound();

        return Ok(info);
    }

    /// <summary>
    /// Gets a JP2 tile from the pyramid.
    /// </summary>
    [HttpGet("jp2/tiles/{level:int}/{col:int}/{row:int}")]
    [ResponseCache(Duration = 3600, Location = ResponseCacheLocation.Any)]
    public async Task<IActionResult> GetJp2Tile(Guid slabId, int level, int col, int row, CancellationToken ct)
    {
        // The route's int constraints are the only check on level, column and row here; any value
        // they allow is passed on, and a null from the provider becomes 404.
        var data = await _jp2TileProvider.GetTileAsync(slabId, level, col, row, ct);
        if (data is null)
            return NotFound();

        // Tiles are always served as PNG, whatever format the source JP2 holds.
        return File(data, "image/png");
    }

    /// <summary>
    /// Taking a Func lets each endpoint only name its fetch; the call runs here exactly once and
    /// the response is sent without range processing.
    /// </summary>
    private async Task<IActionResult> ReturnImage(
        Func<Task<byte[]?>> getImage,
        string contentType)
    {
        var data = await getImage();
        
        if (data == null)
            return NotFound();
        
        return File(data, contentType);
    }
}
