using GalleVan.Api.Controllers;
using GalleVan.Api.Infrastructure;
using GalleVan.Api.Services;
using GalleVan.Data.Image;
using GalleVan.Data.Infrastructure;
using ImageMagick;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace Web.Tests.Api;

public class ImagesControllerTests : IClassFixture<SlabImageFolder>
{
    private readonly SlabImageFolder _folder;
    private readonly ImagesController _controller;

    public ImagesControllerTests(SlabImageFolder folder)
    {
        _folder = folder;
        var storage = new LocalFileSystemSlabImageStorage(new ConnectionManager { StoragePath = folder.Root });
        _controller = new ImagesController(new SlabImageService(storage), new Jp2TileProvider(storage));
    }

    [Fact]
    public async Task Image_routes_serve_the_slab_files_with_their_types()
    {
        var id = _folder.SlabId;
        var routes = new (Func<Task<IActionResult>> Get, string File, string Type)[]
        {
            (() => _controller.GetThumbnail(id, default), SlabImageNames.Thumbnail, "image/png"),
            (() => _controller.GetPartialRes(id, default), SlabImageNames.PartialResJpg, "image/jpeg"),
            (() => _controller.GetTrimmed(id, default), SlabImageNames.TrimmedJpg, "image/jpeg"),
            (() => _controller.GetEnhanced(id, default), SlabImageNames.EnhancedJpg, "image/jpeg"),
            (() => _controller.GetMarkup(id, default), SlabImageNames.Markup, "image/png"),
        };
        foreach (var (get, file, type) in routes)
        {
            var result = Assert.IsType<FileContentResult>(await get());
            Assert.Equal(type, result.ContentType);
            Assert.Equal(_folder.Read(file), result.FileContents);
        }

        var jp2 = Assert.IsType<FileStreamResult>(await _controller.GetJp2(id, default));
        Assert.Equal("image/jp2", jp2.ContentType);
        Assert.True(jp2.EnableRangeProcessing);
        Assert.Equal(_folder.Read(SlabImageNames.TrimmedJp2), ((MemoryStream)jp2.FileStream).ToArray());

        var metadata = Assert.IsType<SlabImageMetadata>(
            Assert.IsType<OkObjectResult>((await _controller.GetMetadata(id, default)).Result).Value);
        Assert.Equal(
            new SlabImageMetadata(id, true, false, true, false, true, true, true, false, true, metadata.LastModified),
            metadata);
        Assert.NotNull(metadata.LastModified);
    }

    [Fact]
    public async Task Jp2_pyramid_lists_its_levels_and_serves_decoded_png_tiles()
    {
        var id = _folder.SlabId;
        var info = Assert.IsType<Jp2PyramidInfo>(Assert.IsType<OkObjectResult>(await _controller.GetJp2Info(id, default)).Value);
        Assert.Equal((600, 400, 256), (info.Width, info.Height, info.TileSize));
        Assert.Equal(
            [new Jp2LevelInfo(0, 600, 400, 3, 2), new Jp2LevelInfo(1, 300, 200, 2, 1), new Jp2LevelInfo(2, 150, 100, 1, 1)],
            info.Levels);

        // Level 0: the first tile is red and full size, the last column is blue and cut to the edge.
        AssertTile(await _controller.GetJp2Tile(id, 0, 0, 0, default), 256, 256, MagickColors.Red);
        AssertTile(await _controller.GetJp2Tile(id, 0, 2, 1, default), 600 - 512, 400 - 256, MagickColors.Blue);
        // Level 2 is the whole image at a quarter size.
        AssertTile(await _controller.GetJp2Tile(id, 2, 0, 0, default), 150, 100, MagickColors.Red);

        Assert.IsType<NotFoundResult>(await _controller.GetJp2Tile(id, 3, 0, 0, default));
        Assert.IsType<NotFoundResult>(await _controller.GetJp2Tile(id, 0, 3, 0, default));
        Assert.IsType<NotFoundResult>(await _controller.GetJp2Tile(id, 1, 0, -1, default));
    }

    [Fact]
    public async Task A_slab_without_a_folder_gives_404_on_every_image_route()
    {
        var id = Guid.NewGuid();
        Assert.IsType<NotFoundResult>(await _controller.GetThumbnail(id, default));
        Assert.IsType<NotFoundResult>(await _controller.GetPartialRes(id, default));
        Assert.IsType<NotFoundResult>(await _controller.GetTrimmed(id, default));
        Assert.IsType<NotFoundResult>(await _controller.GetEnhanced(id, default));
        Assert.IsType<NotFoundResult>(await _controller.GetMarkup(id, default));
        Assert.IsType<NotFoundResult>(await _controller.GetJp2(id, default));
        Assert.IsType<NotFoundResult>(await _controller.GetJp2Info(id, default));
        Assert.IsType<NotFoundResult>(await _controller.GetJp2Tile(id, 0, 0, 0, default));

        var metadata = Assert.IsType<OkObjectResult>((await _controller.GetMetadata(id, default)).Result).Value;
        Assert.Equal(new SlabImageMetadata(id, false, false, false, false, false, false, false, false, false, null), metadata);
    }

    private static void AssertTile(IActionResult result, int width, int height, IMagickColor<byte> colour)
    {
        var file = Assert.IsType<FileContentResult>(result);
        Assert.Equal("image/png", file.ContentType);
        using var tile = new MagickImage(file.FileContents);
        Assert.Equal(MagickFormat.Png, tile.Format);
        Assert.Equal(((uint)width, (uint)height), (tile.Width, tile.Height));
        using var pixels = tile.GetPixels();
        var pixel = pixels.GetPixel(width / 4, height / 2).ToColor()!;
        Assert.InRange(Math.Abs(pixel.R - colour.R) + Math.Abs(pixel.G - colour.G) + Math.Abs(pixel.B - colour.B), 0, 30);
    }
}
