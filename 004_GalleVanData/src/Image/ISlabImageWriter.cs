namespace GalleVan.Data.Image;

/// <summary>
/// Provides write/delete access to slab image files.
/// </summary>
public interface ISlabImageWriter
{
    /// <summary>
    /// Writes a file to the slab's image directory.
    /// </summary>
    /// <param name="slabId">The slab's unique identifier.</param>
    /// <param name="fileName">The image file name (e.g. "Image.jpg").</param>
    /// <param name="data">The file contents to write.</param>
    Task WriteFileAsync(Guid slabId, string fileName, byte[] data, CancellationToken ct = default);

    /// <summary>
    /// Deletes all files for a given slab's image directory.
    /// </summary>
    /// <param name="slabId">The slab's unique identifier.</param>
    /// <returns>A task that completes when deletion is finished.</returns>
    Task DeleteSlabFilesAsync(Guid slabId, CancellationToken ct = default);

    /// <summary>
    /// Gets the full directory path for a slab's image files.
    /// </summary>
    string GetSlabDirectoryPath(Guid slabId);
}
