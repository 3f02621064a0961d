using GalleVan.Data.Image;
using GalleVan.Data.Infrastructure;

namespace GalleVan.Api.Infrastructure;

/// <summary>
/// File system implementation of slab image storage.
/// Images are stored as files in directories named by slab GUID.
/// </summary>
public class LocalFileSystemSlabImageStorage : ISlabImageStorage
{
    private readonly ConnectionManager _connectionManager;

    public LocalFileSystemSlabImageStorage(ConnectionManager connectionManager)
    {
        _connectionManager = connectionManager ?? throw new ArgumentNullException(nameof(connectionManager));
    }

    /// <inheritdoc />
    public Task<byte[]?> ReadFileAsync(Guid slabId, string fileName, CancellationToken ct = default)
    {
        var filePath = GetFilePath(slabId, fileName);
        if (!File.Exists(filePath))
            return Task.FromResult<byte[]?>(null);

        // The file can disappear between the Exists check and the read; ReadAllBytesAsync turns
        // that race into null as well.
        return ReadAllBytesAsync(filePath, ct);
    }

    /// <inheritdoc />
    public Task<bool> FileExistsAsync(Guid slabId, string fileName, CancellationToken ct = default)
    {
        var filePath = GetFilePath(slabId, fileName);
        return Task.FromResult(File.Exists(filePath));
    }

    /// <inheritdoc />
    public Task<DateTime?> GetLastModifiedAsync(Guid slabId, CancellationToken ct = default)
    {
        var dirPath = GetDirectoryPath(slabId);
        if (!Directory.Exists(dirPath))
            return Task.FromResult<DateTime?>(null);

        // Return the most recent modification time among files
        var files = Directory.GetFiles(dirPath);
        // An empty directory yields null, the same as a directory that does not exist.
        if (files.Length == 0)
            return Task.FromResult<DateTime?>(null);

        // Keeps the latest UTC write time among the directory's top-level files; files written at
        // 10:00 and 12:30 give 12:30, and subdirectories are not searched.
        DateTime? latest = null;
        foreach (var file in files)
        {
            var modified = File.GetLastWriteTimeUtc(file);
            if (latest == null || modified > latest)
                latest = modified;
        }

        return Task.FromResult(latest);
    }

    private string GetDirectoryPath(Guid slabId)
    {
        // Guid.ToString() uses the default lowercase hyphenated 36-character form, so folder names
        // must match that form.
        return Path.Combine(_connectionManager.StoragePath, slabId.ToString());
    }

    private string GetFilePath(Guid slabId, string fileName)
    {
        var directory = GetDirectoryPath(slabId);
        return Path.Combine(directory, fileName);
    }

    /// <summary>
    /// Only not-found errors become null; other I/O failures, such as access denied, and
    /// cancellation reach the caller.
    /// </summary>
    private static async Task<byte[]?> ReadAllBytesAsync(string path, CancellationToken ct)
    {
        try
        {
            return await File.ReadAllBytesAsync(path, ct).ConfigureAwait(false);
        }
        catch (FileNotFoundException)
        {
            return null;
        }
        catch (DirectoryNotFoundException)
        {
            return null;
        }
    }
}
