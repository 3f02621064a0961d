using System;
using System.IO;

namespace PelleVio
{
    /// <summary>
    /// A local cache of remote files (FileCache, FileCacheMultiLevel) that a FileHelper reads
    /// through.
    /// </summary>
    public interface IFileCache
    {
        MemoryStream GetFile(string remoteName);

        void InvalidateFile(string target, DateTime writeTime);

        void ClearCache();
    }
}
