using GalleVan.Data.Image;
using ImageMagick;
using ImageMagick.Drawing;

namespace Web.Tests.Api;

/// <summary>
/// A temporary storage root holding one slab folder: a 600x400 JP2 (left half red, right half
/// blue, three resolutions) and small files for the plain image variants.
/// </summary>
public sealed class SlabImageFolder : IDisposable
{
    public string Root { get; } = Directory.CreateTempSubdirectory("slabs").FullName;
    public Guid SlabId { get; } = Guid.NewGuid();

    public SlabImageFolder()
    {
        var dir = Directory.CreateDirectory(Path.Combine(Root, SlabId.ToString())).FullName;
        using var image = new MagickImage(MagickColors.Red, 600, 400);
        new Drawables().FillColor(MagickColors.Blue).Rectangle(300, 0, 599, 399).Draw(image);
        image.Settings.SetDefine(MagickFormat.Jp2, "number-resolutions", "3");
        image.Write(Path.Combine(dir, SlabImageNames.TrimmedJp2), MagickFormat.Jp2);
        image.Write(Path.Combine(dir, SlabImageNames.TrimmedJpg), MagickFormat.Jpeg);
        image.Write(Path.Combine(dir, SlabImageNames.EnhancedJpg), MagickFormat.Jpeg);
        using var small = new MagickImage(MagickColors.Green, 60, 40);
        small.Write(Path.Combine(dir, SlabImageNames.Thumbnail), MagickFormat.Png);
        small.Write(Path.Combine(dir, SlabImageNames.PartialResJpg), MagickFormat.Jpeg);
        small.Write(Path.Combine(dir, SlabImageNames.Markup), MagickFormat.Png);
    }

    public byte[] Read(string fileName) => File.ReadAllBytes(Path.Combine(Root, SlabId.ToString(), fileName));

    public void Dispose() => Directory.Delete(Root, true);
}
