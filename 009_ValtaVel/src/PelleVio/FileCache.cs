namespace PelleVio
{
    using MathNet.Numerics;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text.Json;
    using System.Threading;
    using System.Xml.Serialization;
    using PelleVio.Cluster;
    using System.Windows;

    public sealed class FileCache : IDisposable, IFileCache
    {
        private FileHelper loader = null;
        private string cacheDir;
        private ulong size = 0;
        private TimeSpan revalidateHourTimeout;
        private List<FileCache.CacheEntry> cacheEntries;
        private List<RemoteCachedInfo> remoteCachedInfos;
        private static XmlSerializer FileCacheXmlSerializer;

        private string fileActivityPath = null; // Want to keep track of this.

        static private List<FileCache> g_caches; // Just so we can call save as we exit.
        private bool isCacheDirty = false;
        private bool isCacheEntriesDirty = false;
        private bool isValidatingEntries = false;

        private volatile bool isDisposed = false;

        // Gets the directory this cache holds
        public string CacheDir { get { return cacheDir; } }
        public string RemoteRoot { get; }

        public ulong Size
        {
            get { return size; }
        }

        // Normalizes a file name to the cache's relative form.
        private static string cleanFileName(string fileName)
        {
            return fileName.Replace('\\', '/').TrimStart('/');
        }

        // Adds a cache entry, while keeping the size up to date.
        private void add(CacheEntry entry)
        {
            // The size is read from disk rather than trusted from the entry, so a missing file
            // counts as 0 bytes and the running total matches what is actually on disk.
            FileInfo file = new FileInfo($"{localCacheDir()}/{entry.LocalFileName}");
            entry.CachedSize = file.Exists ? (ulong)file.Length : 0;
            // The size total is only kept right if every entry goes through add() and remove(),
            // which both update it.
            this.size += entry.CachedSize;
            this.cacheEntries.Add(entry);
        }

        // Used to save as it removes stuff.
        private CacheEntry remove()
        {
            CacheEntry removed = null;
            if (this.cacheEntries.Count > 0)
            {
                removed = this.cacheEntries[0];
                // CachedSize is never saved to the index (see XmlIgnore), so it is only meaningful
                // after it has been recomputed from disk.
                this.size -= removed.CachedSize;
                this.cacheEntries.RemoveAt(0);
            }

            return removed;
        }

        private static XmlSerializer GetFileCacheXmlSerializer()
        {
            // The serializer is built once and shared by every cache instance. Building an
            // XmlSerializer is costly, so it is worth keeping.
            if (FileCache.FileCacheXmlSerializer == null)
            {
                FileCache.FileCacheXmlSerializer = new XmlSerializer(typeof(List<FileCache.CacheEntry>));
            }
            return FileCache.FileCacheXmlSerializer;
        }

        // The directory that holds the cached files, in temp.
        private string localCacheDir()
        {
            // Every cache lives under the user's temp path. If cacheDir is a rooted path,
            // Path.Combine returns it unchanged and temp is not used.
            return Path.Combine(Path.GetTempPath(), this.cacheDir);
        }

        private string getCacheFilename()
        {
            return $"{this.localCacheDir()}/file_cache.xml";
        }

        // Reads the cache entries saved on disk.
        private void loadCacheEntries()
        {
            // Throws if the index is missing or malformed. The constructor catches this and
            // retries.
            using (FileStream stream = File.OpenRead(this.getCacheFilename()))
            {
                this.cacheEntries = (List<FileCache.CacheEntry>)FileCache.GetFileCacheXmlSerializer().Deserialize(stream);
            }
        }

        // Deletes the local file of an entry that left the cache.
        private bool removeEntry(CacheEntry entry, bool save = false)
        {
            bool removed = false;
            if (entry != null && entry.LocalFileName != null)
            {
                // Local names are looked up in lower case, matching the lower-cased LocalFileName
                // that GetCachedFile stores.
                string localFile = $"{this.localCacheDir()}/{entry.LocalFileName.ToLower()}";
                if (File.Exists(localFile))
                {
                    File.Delete(localFile);
                    removed = true;
                }
            }

            // Saving is opt-in, so callers that remove many entries can write the index just once.
            if (save) this.SaveCacheEntries();
            return removed;
        }

        private void OnProgressChanged(object sender, PropertyChangedEventArgs e) { }

        /// <summary>
        ///   Gets a ReadOnly file handle from the cache entry and validates it (sort of).
        ///   If we don't have one in our cache, we tell FileHelper to start the download,
        ///   and purgeFiles to add to our cache.
        /// </summary>
        public MemoryStream GetFile(string remoteName)
        {
            // When neither the cache nor the loader has the file, the caller gets this empty
            // stream instead of an exception.
            MemoryStream retVal = new MemoryStream();
            String localFile = this.GetCachedFile(remoteName);

            if (localFile != null || this.loader.IsFilePresent(remoteName))
            {
                if (localFile == null)
                {
                    // We don't have it locally, let the loader know...
                    this.loader.Receive(remoteName);
                    // Looks the file up again after Receive so the name reflects whatever the
                    // loader has just put in the cache.
                    localFile = this.GetCachedFile(remoteName);
                }

                FileInfo file;
                try
                {
                    file = new FileInfo(Path.Combine(this.localCacheDir(), localFile));
                }
                catch (Exception exc)
                {
                    this.loader.Receive(remoteName); // Request the file be obtained.
                    System.Threading.Thread.Sleep(100);
                    // The retry after 100 ms gives the loader time to produce the file. A second
                    // failure here is not caught.
                    file = new FileInfo(Path.Combine(this.localCacheDir(), localFile));
                }

                if (file.Exists)
                {
                    // The bytes are copied into a non-writable MemoryStream, so no file handle
                    // stays open on the cached copy.
                    retVal = new MemoryStream(File.ReadAllBytes(file.FullName), false);
                }
                else
                {
                    Logs.Critical($"FileCache.GetFile cached file doesn't exist? {file.FullName}");
                    // Reached when a name was resolved but nothing exists at that path. This
                    // includes the absolute fallback path that GetCachedFile returns on a failed
                    // download.
                    throw new FileNotFoundException($"FileCache.GetFile cached file doesn't exist? {file.FullName}");
                }
            }
            return retVal;
        }

        public bool ValidateCacheOnNextAccess
        {
            get { return isCacheDirty == true; }
            set { isCacheDirty = value; }
        }

        /// <summary>
        /// Leads to a full purge on the refresh
        /// </summary>
        public void Flush()
        {
            // Every entry gets the current time as its RemoteDate, and the pending remote queue is
            // dropped, so nothing queued before the flush is applied afterwards.
            this.cacheEntries.ForEach(entry =>
            {
                entry.RemoteDate = FENDETOAppConfiguration.SharedInstance().FENDETOTimePoint.Now;
            });
            this.remoteCachedInfos.Clear();
        }

        public void InvalidateFile(string target, DateTime writeTime)
        {
            System.Diagnostics.Debug.WriteLine("Need to perform file invalidation: " + target + " " + writeTime.ToString());
            foreach (var cacheEntry in this.cacheEntries)
            {
                if (cacheEntry.RemoteFileName == target)
                {
                    // Every entry with this remote name is updated, because FindLast shows that
                    // duplicates can exist.
                    cacheEntry.RemoteDate = writeTime;
                }
            }

            // Cannot use the [dictionary.remove] since we need to remove all with target name (we may have more than one)
            this.remoteCachedInfos.RemoveAll(test => { return test.RelativePath == target; });
        }

        public string FileActivityPath {  get { return fileActivityPath; } }

        static FileCache() 
        {
            FileCache.g_caches = new List<FileCache>();
        }

        public static FileCache GetCache(FileHelper source, string cacheName, string remoteRoot, ulong maxSize = ulong.MaxValue, uint revalidateHourTimeout = uint.MaxValue)
        {
            // uint.MaxValue means "no timeout" and becomes default(TimeSpan), which the
            // constructor turns into Timeout.InfiniteTimeSpan. For example, 24 becomes one day.
            TimeSpan span = revalidateHourTimeout == uint.MaxValue ? default(TimeSpan) : TimeSpan.FromHours((double)revalidateHourTimeout);
            return FileCache.GetCacheTimeSpan(source, cacheName, remoteRoot, maxSize, span);
        }

        public static FileCache GetCacheTimeSpan(FileHelper source, string cacheName, string remoteRoot, ulong maxSize = ulong.MaxValue, TimeSpan revalidateTimeSpan = default)
        {
            // There is one instance per cache name. If one already exists, the loader, root, size
            // limit and timeout passed here are ignored.
            FileCache cache = FileCache.g_caches.Find(test => test.CacheDir == cacheName);
            if (cache == null)
            {
                cache = new FileCache(source, cacheName, remoteRoot, maxSize, revalidateTimeSpan);
                FileCache.g_caches.Add(cache);
            }
            return cache;
        }

        /// <summary>Initializes a CacheWrapper object.</summary>
        private FileCache(FileHelper source, string cacheName, string remoteRoot, ulong maxSize = ulong.MaxValue, TimeSpan revalidateTimeSpan = default)
        {
            this.size = 0;
            this.cacheEntries = new List<FileCache.CacheEntry>();
            this.remoteCachedInfos = new List<RemoteCachedInfo>();
            this.loader = source;
            source.PropertyChanged += new PropertyChangedEventHandler(OnProgressChanged);

            this.cacheDir = cacheName;
            this.RemoteRoot = remoteRoot;

            // We need to create a directory for this cache. Put it in temp.
            try
            {
                Directory.CreateDirectory(this.localCacheDir());
            }
            catch (Exception exc)
            {
                // Rethrowing with "throw exc" resets the exception's stack trace to this line.
                throw exc;
            }

            this.cacheEntries = new List<FileCache.CacheEntry>();

            // We must load whatever we have
            if (File.Exists(this.getCacheFilename()))
            {
                try
                {
                    this.loadCacheEntries();
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine("Deserialize failed on {0} {1}.", this.getCacheFilename(), e.Message);
                    Thread.Sleep(100); // let other thread save...
                    try
                    {
                        this.loadCacheEntries();
                    }
                    catch (Exception e1)
                    {
                        System.Diagnostics.Debug.WriteLine("Deserialize failed on {0} {1}.", this.getCacheFilename(), e1.Message);
                        Thread.Sleep(100); // let other thread save...
                        try
                        {
                            this.loadCacheEntries();
                        }
                        catch (Exception e2)
                        {
                            System.Diagnostics.Debug.WriteLine("Deserialize failed on {0} {1}.", this.getCacheFilename(), e2.Message);
                            this.cacheEntries = new List<FileCache.CacheEntry>();
                        }
                    }
                }
            }
            this.remoteCachedInfos = new List<RemoteCachedInfo>();

            // Loop over our entries, determining size at the same time.
            if (maxSize != ulong.MaxValue)
            {
                // we have a max limit.  We should verify if we don't exceed it.
                foreach (var entry in this.cacheEntries)
                {
                    FileInfo file = new FileInfo($"{this.localCacheDir()}/{entry.LocalFileName}");
                    entry.CachedSize = file.Exists ? (ulong)file.Length : 0;
                    this.size += entry.CachedSize;
                }

                // Entries are dropped oldest first until the total fits. For example, with sizes
                // 40, 30 and 50 and a limit of 100, only the 40 is removed, leaving 80.
                while (this.size > maxSize)
                {
                    CacheEntry entry = remove();
                    if (entry == null) break;
                    // Deletes the file of the entry that remove() already took out of the list and
                    // the size.
                    this.removeEntry(entry);
                }

                // Save to disk becaue we changed something.
                this.SaveCacheEntries();
            }
            else
            {
                foreach (var entry in this.cacheEntries)
                {
                    FileInfo file = new FileInfo($"{this.localCacheDir()}/{entry.LocalFileName}");
                    entry.CachedSize = file.Exists ? (ulong)file.Length : 0;
                    this.size += entry.CachedSize;
                }
            }

            // Validate everything
            this.validateCacheEntries();

            // Keeps InfiniteTimeSpan unless a non-default span was given.
            this.revalidateHourTimeout = Timeout.InfiniteTimeSpan;
            if (revalidateTimeSpan != default(TimeSpan))
            {
                this.revalidateHourTimeout = revalidateTimeSpan;
            }
            
            this.GetCachedFile(FENDETOGameConstants.k_FirstGameLaunchFile);
            Thread.Sleep(100); // let other bg thread do work..

            // Forces a second validation pass, because the first one cleared the flag.
            this.ValidateCacheOnNextAccess = true;
            this.validateCacheEntries();
            this.SaveCacheEntries();
        }

        public void ClearCache()
        {
            // Only the in-memory state is reset. Files in the cache folder and the saved index
            // stay on disk until the next save.
            size = 0;
            cacheEntries = new List<CacheEntry>();

            System.Threading.Thread.Sleep(110);
        }

        public static bool UnloadCache(string cacheName)
        {
            FileCache wrapper = FileCache.g_caches.Find(test => test.CacheDir == cacheName);
            if (wrapper != null)
            {
                // Saving before the instance is dropped lets a later GetCache with the same name
                // reload the current index.
                wrapper.SaveCacheEntries();
                wrapper.isDisposed = true;
                FileCache.g_caches.Remove(wrapper);
                return true;
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("Error in UnloadCache.");
                return false;
            }
        }


        // Gets a cached file, updating it if necessary.
        public string GetCachedFile(string remoteName)
        {
            string targetFile = null;
            CacheEntry entry = null;
            // A brand-new entry keeps this MaxValue as its RemoteDate.
            DateTime timestamp = DateTime.MaxValue;
            // FindLast takes the most recently added entry when a remote name appears more than
            // once.
            entry = this.cacheEntries.FindLast(test => { return test.RemoteFileName == remoteName; });
            if (entry != null)
            {
                timestamp = entry.RemoteDate;
                targetFile = entry.LocalFileName;
            }

            try
            {
                bool isFileCacheValid = this.isFileCacheValid(entry);
                // Only evaluated when the entry is valid, so targetFile is non-null whenever
                // ToLower is called.
                bool hasFileOnDevice = isFileCacheValid && File.Exists($"{localCacheDir()}/{targetFile.ToLower()}");
                //  Check if this file need not to be redownloaded
                if (isFileCacheValid && hasFileOnDevice)
                {
                    return targetFile;
                }

                // The file is missing or needs to be updated, therefore download again
                targetFile = loader.Download(remoteName);
                if (targetFile != null)
                {
                    bool isNewEntry = false;
                    FileInfo file = new FileInfo($"{localCacheDir()}/{targetFile}");
                    ulong remoteFileSize = 0;
                    if (file.Exists) remoteFileSize = (ulong)file.Length;
                    if (entry == null)
                    {   // New Entry, so we need to add it.
                        entry = new CacheEntry();
                        entry.RemoteDate = timestamp;
                        entry.RemoteFileName = remoteName;
                        entry.CachedSize = remoteFileSize;
                        // Stored in lower case so that every later lookup, which also lower-cases,
                        // finds the same file.
                        entry.LocalFileName = targetFile.ToLower();
                        isNewEntry = true;
                    }
                    else
                    {
                        // Refreshing an existing entry stamps it with local time, not with the
                        // remote time.
                        entry.RemoteDate = DateTime.Now;
                        entry.CachedSize = remoteFileSize;
                    }

                    // Move the downloaded file to its local name in the cache.
                    if (file.Exists)
                    {
                        // Renames the download to the entry's existing local name, so an entry
                        // keeps one stable file name across downloads.
                        if (targetFile.ToLower() != entry.LocalFileName && entry.LocalFileName != null)
                        {
                            file.MoveTo($"{localCacheDir()}/{entry.LocalFileName.ToLower()}");
                            targetFile = entry.LocalFileName.ToLower();
                        }

                        // Only added once a file exists on disk. A new entry whose download left
                        // no file is never added.
                        if (isNewEntry) this.add(entry);
                    }
                    else
                    {
                        if (entry.LocalFileName != null)
                        {
                            Logs.Message($"We either couldn't find or redownload the remote file {remoteName}; using local file {entry.LocalFileName}");
                            targetFile = entry.LocalFileName;
                        }
                        else
                        {
                            Logs.Critical($"We couldn't find or download the remote file {remoteName} to {targetFile}, skipping");
                        }
                    }
                }
                else
                {
                    //  File still not downloaded, let's just set it to the archive file.
                    targetFile = $"{localCacheDir()}/{remoteName}"; // Use the remote name as default, since it didn't download
                }
            }
            catch (Exception exc)
            {
                targetFile = $"{localCacheDir()}/{remoteName}"; // Use the remote name as default, since it didn't download
            }
            return targetFile;
        }



        /// <summary>
        ///   Updates the cache with entries from the local queue.
        /// </summary>
        private void addLocalQueue()
        {
            if(this.remoteCachedInfos != null)
            {
                this.remoteCachedInfos.ForEach(info =>
                {
                    if(this.isFileLocal(info.RelativePath))
                    {
                        string localfile = this.GetCachedFile(info.RelativePath); // update/download and obtain.  Should happen in the same thread to avoid collisions.
                        CacheEntry entry = this.cacheEntries.FindLast(test => { return test.RemoteFileName == info.RelativePath; });
                        if(entry != null)
                        {
                            // if we have an entry, then we updated it...
                            entry.RemoteDate = Extensions.ToUniversalTime(info.Timestamp);
                        }

                        this.remoteCachedInfos.Remove(info);
                    }
                });
            }
        }

        // Determines whether a file is present in the cache
        private bool isFileLocal(string relativePath)
        {
            // In the Develop environment every lookup outside a validation pass revalidates the whole cache first.
            bool fromNetwork = FENDETOAppConfiguration.SharedInstance().SelectedEnvironment() == NWEnvEnvironment.Develop;
            if(fromNetwork && !this.isValidatingEntries)
            {
                // Lazily validate our file database on each access.
                this.ValidateCacheOnNextAccess = true;
                this.validateCacheEntries();
            }
            return (this.cacheEntries.Find(test => test.RemoteFileName == relativePath) != null);
        }

        // Determines whether a cache entry is valid
        private bool isFileCacheValid(CacheEntry entry)
        {
            try
            {
                if (entry != null)
                {
                    // An entry is only considered usable once it has a local file name. Whether
                    // the file exists is checked separately.
                    return entry.LocalFileName != null;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                Logs.Exception($"Was unable to check file update status, error: {exc.Message}");
                return false;
            }
        }

        // Make sure cache entries are correct.  Corrects invalid entries in cacheEntry.
        private void validateCacheEntries()
        {
            // Validation is skipped unless the flag is set, and the flag is cleared at the end, so
            // each request runs only one pass.
            if (!this.ValidateCacheOnNextAccess)
                return;

            this.isValidatingEntries = true;
            try
            {
                this.addLocalQueue();
            }
            catch(Exception e)
            {
                Logs.Warning($"Failed to add all packages from {this.cacheDir} loader!");
            }
            finally
            {
                this.isValidatingEntries = false;
            }

            // Validate everything
            try
            {
                // Entries without a local name or without a file are marked with MinValue so they
                // can be told apart from fetched ones.
                this.cacheEntries.Where(cache => cache.LocalFileName == null || File.Exists($"{this.localCacheDir()}/{cache.LocalFileName.ToLower()}") == false)
                .ToList()
                .ForEach(cache => {
                    cache.RemoteDate = DateTime.MinValue;
                });
            }
            catch(Exception w)
            {
                Logs.Warning($"Some of the remote cached info is missing or cannot be accessed at the given time! {this.cacheEntries}");
            }

            foreach (CacheEntry entry in this.cacheEntries)
            {
                try
                {
                    if (this.isFileCacheValid(entry))
                    {
                        if (File.Exists($"{this.localCacheDir()}/{entry.LocalFileName.ToLower()}") == false)
                        {
                            entry.RemoteDate = DateTime.MinValue;
                        }
                        else
                        {
                            // Files with the bundle extension are loaded through the loader. An
                            // empty result counts as a broken bundle and the file is deleted, so
                            // GetCachedFile downloads it again.
                            if ($"{entry.LocalFileName.ToLower()}".EndsWith(FENDETOGameConstants.k_asset_bundle_extension) && entry.LocalFileName.Length > 4 &&
                                this.loader.LoadFile(File.ReadAllBytes($"{this.localCacheDir()}/{entry.LocalFileName.ToLower()}")).AccessResult.Length == 0)
                            {
                                // Delete it, then...
                                File.Delete($"{this.localCacheDir()}/{entry.LocalFileName.ToLower()}");

                                entry.RemoteDate = DateTime.MinValue;
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Logs.Exception($"validateCacheEntries.devCte00 {exc.Message}");
                    // Any failure while checking an entry also discards its file.
                    File.Delete($"{this.localCacheDir()}/{entry.LocalFileName.ToLower()}");

                    entry.RemoteDate = DateTime.MinValue;
                    // This check keeps us from loading broken files off the disk.
                }
            }

            this.ValidateCacheOnNextAccess = false; // Mark as already done, so we don't redo it in a loop.
        }

        public void SaveCacheEntries()
        {
            XmlSerializer serializer = FileCache.GetFileCacheXmlSerializer();
            // File.Create truncates an existing index, so a partly written file can be left behind
            // if serialization throws.
            using (FileStream stream = File.Create(this.getCacheFilename()))
            {
                serializer.Serialize(stream, this.cacheEntries);
            }
        }

        public CacheEntry GetCacheStatus(string remoteName)
        {
            CacheEntry entry = null;
            if (this.cacheEntries.Count > 0)
            {
                entry = this.cacheEntries.Find(test => { return test.RemoteFileName == remoteName; });
                // The clone is shallow, but every field is a value type or an immutable string, so
                // the caller cannot change the cached entry.
                if (entry != null) entry = entry.Clone(); // Return the clone, so the caller can't modify the internal cache.
            }
            return entry;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed { get { return this.isDisposed; } }

        private void Dispose(bool disposing)
        {
            if (!this.isDisposed)
            {
                if (disposing)
                {
                    // Unsubscribes from the loader so that it no longer holds a reference to this
                    // cache.
                    this.loader.PropertyChanged -= this.OnProgressChanged;
                }

                this.isDisposed = true;
            }
        }

        public class CacheEntry : IComparable<CacheEntry>
        {
            // When we last validated this file
            private DateTime lastValidated = DateTime.Now;
            public DateTime LastValidated { get { return lastValidated; } set { lastValidated = value; } }

            // When the file was last updated on the remote server
            private DateTime remoteDate;
            public DateTime RemoteDate { get { return remoteDate; } set { remoteDate = value; } }

            // This file's name.
            private string remoteFileName;
            public string RemoteFileName { get { return remoteFileName; } set { remoteFileName = value; } }

            // This file's name in the local cache.
            private string localFileName;
            public string LocalFileName { get { return localFileName; } set { localFileName = value; } }

            private ulong cachedSize = 0;
            [XmlIgnore]
            public ulong CachedSize { get { return cachedSize; } set { cachedSize = value; } }

            public CacheEntry() { }

            public CacheEntry Clone()
            {
                var retVal = (CacheEntry)this.MemberwiseClone();

                return retVal;
            }

            /// <summary> Returns a string representation of this object.</summary> 
            public override string ToString()
            {
                return $"CacheEntry Information for {remoteFileName}:\n\tLocalFile = {localFileName}\n\tRemoteFile Last updated {remoteDate}, cached at {lastValidated}.";
            }

            /// <summary>
            ///   Need comparison for sorting.
            /// </summary>
            public int CompareTo(CacheEntry other)
            {
                if (other == null)
                    return 1;

                // Negated ordinal comparison, so a sort puts remote names in descending order. A
                // null other sorts first.
                return String.Compare(remoteFileName, other.remoteFileName, StringComparison.Ordinal) * -1;
            }
        }

        public class RemoteCachedInfo : IComparable
        {
            private string relativePath;
            public string RelativePath { get { return relativePath; } set { relativePath = value; } }

            private DateTime timestamp;
            public DateTime Timestamp { get { return timestamp; } set { timestamp = value; } }

            public RemoteCachedInfo() { } // Do nothing, the serializer will hit this...

            public RemoteCachedInfo(string remoteRoot, string targetFile, DateTime targetTimestamp)
            {
                // Strips the remote root prefix, then normalises the rest. For example, root "r"
                // and target "r\a\b.txt" give "a/b.txt". The target must be at least as long as
                // the root.
                this.relativePath = cleanFileName(targetFile.Substring(remoteRoot.Length));
                // Timestamps are kept in UTC.
                this.Timestamp = targetTimestamp.ToUniversalTime();
            }

            public int CompareTo(object obj)
            {
                if (!(obj is RemoteCachedInfo)) return 1;
                // Unlike CacheEntry, this uses the culture-sensitive string CompareTo in ascending
                // order. Any non-RemoteCachedInfo sorts before this one.
                return this.relativePath.CompareTo(((RemoteCachedInfo)obj).relativePath);
            }
        }
    }
}
