/*
 * Declares a three-level file cache behind the IFileCache interface that FileHelper consults, with
 * the levels named by CacheLevel as Source, Primary and Local. FileHelper.RestoreFile hands a read
 * to GetFile whenever a cache has been set through SetCache and noCache is false.
 * FileHelper.SaveFile calls InvalidateFile with the target and the current time after a save
 * returns. The constructor takes a local directory with a localSize and a timeout, a primary-level
 * directory, and a source directory with the FileHelper used to reach it.
 */
namespace PelleVio
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using FenreLor;
    
    /// <summary>
    /// Implements IFileCache, so a FileHelper can hold an instance through SetCache and route its
    /// reads and invalidations here.
    /// </summary>
    public class FileCacheMultiLevel : IFileCache
    {
        private readonly string localDirectory;
        private readonly ulong localSize;
        private readonly TimeSpan timeout;
        private readonly FileHelper localHelper;
        private readonly string primaryLevelDirectory;
        private readonly string sourceDirectory;
        private readonly FileHelper sourceHelper;
        private Task validationTask;
        private List<FileCache.RemoteCachedInfo> remoteCachedInfos;
        private bool disableThreadedValidation;
        
        public string FileActivityPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileCacheMultiLevel(
            string localDirectory,
            ulong localSize,
            TimeSpan timeout,
            string primaryLevelDirectory,
            string sourceDirectory,
            FileHelper sourceHelper)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearCache()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasLocalLevel()
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasPrimaryLevel()
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, FileInfo> GetLocalFiles()
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TrimLocalCache()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLocalValid(string fileName)
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsPrimaryValid(string fileName)
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCached(string fileName)
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetLocalFileName(string fileName)
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetPrimaryFileName(string fileName)
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCacheFileName(string remoteFileName, CacheLevel level)
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateFile(string fileName, bool force)
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MemoryStream CopyToLevel(
            string fileName,
            FileHelper helper,
            string target,
            MemoryStream data = default) =>
            default;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StripIllegalFilenameCharacters(string source)
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsFTP(string directory)
        {
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void NormalizePath(ref string path)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetRelativeName(string path)
        {
            return default;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SourceExists(string fileName) =>
            true;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MemoryStream GetFromLocal(string fileName) =>
            default;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MemoryStream GetFromPrimary(string fileName) =>
            default;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvalidateFile(string target, DateTime writeTime)
        {
        }
        
        public bool DisableThreadedValidation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MemoryStream GetFile(string remoteName)
        {
            return default;
        }
        
        /// <summary>
        /// Numbered from the source outward: Source 0, Primary 1, Local 2.
        /// </summary>
        public enum CacheLevel
        {
            Source = 0,
            Primary = 1,
            Local = 2,
        }
    }
}
