namespace GalleVan.Data.Image;

/// <summary>
/// Provides read-only access to slab image file data.
/// </summary>
public interface ISlabImageStorage
{
    /// <summary>
    /// Reads the raw bytes of a slab image file.
    /// </summary>
    /// <param name="slabId">The slab's unique identifier.</param>
    /// <param name="fileName">The image file name (e.g. "Image.jpg").</param>
    /// <returns>The file contents as a byte array.</returns>
    Task<byte[]> ReadFileAsync(Guid slabId, string fileName, CancellationToken ct = default);

    /// <summary>
    /// Checks whether a specific image file exists for a slab.
    /// </summary>
    /// <param name="slabId">The slab's unique identifier.</param>
    /// <param name="fileName">The image file name to check (e.g. "Image.jpg").</param>
    /// <returns><see langword="true"/> if the file exists; otherwise <see langword="false"/>.</returns>
    Task<bool> FileExistsAsync(Guid slabId, string fileName, CancellationToken ct = default);

    /// <summary>
    /// Gets the last-modified timestamp for a slab's image directory.
    /// </summary>
    /// <param name="slabId">The slab's unique identifier.</param>
    /// <returns>
    /// The timestamp of the directory's last modification, or <see langword="null"/>
    /// if the slab has no image directory.
    /// </returns>
    Task<DateTime?> GetLastModifiedAsync(Guid slabId, CancellationToken ct = default);
}
