/*
 * Keeps an in-memory list of slab objects for the ".slb" files under one directory tree, and keeps
 * that list in step with the disk through a FileSystemWatcher. LoadSlabs builds the list on a
 * background task. On the calling thread it then tests the picture database and, if that works,
 * uses EF6init to send batches of slab file paths to New_Slab_Creator through DBfileStartJob. The
 * _slabs list is shared by the loader task, the watcher handlers and the public methods. SaveSlab
 * writes a slab back to the root of Location, and Dispose stops the watcher and empties the list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelbeRo;
using TelbeRo.FENDETO;
using System.Linq.Expressions;
using System.Reflection;
using Xceed.Zip;

namespace GarteLio
{
    /// <summary>
    /// Many ISlabDirectory queries here return fixed values (0, null or true) rather than looking
    /// at the slabs. Only loading, saving, finding, removing and watching files act on real data.
    /// </summary>
    public sealed class DiskSlabDirectory : IDisposable, ISlabDirectory
    {
        /// <summary>
        /// Created in the constructor and disposed in Dispose; its handlers keep _slabs matched to
        /// files that are added, deleted or renamed.
        /// </summary>
        private FileSystemWatcher _watcher;

        /// <summary>
        /// Shared by the LoadSlabs task, the Deleted and Renamed handler threads, and callers of
        /// the public methods.
        /// </summary>
        private List<Slab> _slabs = new List<Slab>();

        private string _location;

        /// <summary>
        /// Never null; the public Filters property is what the loader and the Created handler
        /// actually check.
        /// </summary>
        private List<string> _filters;
        /// <summary>
        /// Checked by the Deleted and Renamed handler threads, which return without touching _slabs
        /// when it is true.
        /// </summary>
        private bool _ignoreWatcherEvents;

        /// <summary>
        /// Always returns 0 whatever the attribute or filter list.
        /// </summary>
        public double GetTotal(string slabtribute, List<SlabtributeQuery> filterData = null)
        {
            // legacy DiskSlabDirectory implementation is not supported
            return 0;
        }

        public double GetAverage(string slabtribute, List<SlabtributeQuery> filterData = null)
        {
            // legacy DiskSlabDirectory implementation is not supported
            return 0;
        }

        public Dictionary<string, int> GetDistinctCounts(string slabtribute, List<SlabtributeQuery> filterData = null)
        {
            // legacy DiskSlabDirectory implementation is not supported
            return null;
        }

        /// <summary>
        /// Always reports read-only, even though AddSlab, SaveSlab and DeleteSlab still change the
        /// list and the disk.
        /// </summary>
        public bool ReadOnly()
        {
            return true;
        }

        public List<Slab> Slabs => _slabs;

        /// <summary>
        /// Adds without a duplicate check, so the same slab or ID can be listed twice.
        /// </summary>
        public void AddSlab(Slab slab)
        {
                _slabs.Add(slab);
        }

        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }

        public List<string> Filters { get; private set; }

        /// <summary>
        /// Filters keeps the difference between null and empty. Null turns filtering off. An empty
        /// list turns it on with no entries, and since Exists on an empty list is false, no file
        /// then passes in LoadSlabs or the Created handler.
        /// </summary>
        public DiskSlabDirectory(string location, bool loadSlabs, List<string> filters = null)
        {
            Location = location;

            _filters = filters ?? new List<string>();
            if (filters == null)
                Filters = null;
            else if (filters.Count == 0)
                Filters = _filters;
            else
                Filters = filters;

            // Throws if location is not an existing directory, before any handler is attached.
            _watcher = new FileSystemWatcher(Location, "*.slb");

            _watcher.IncludeSubdirectories = true;
            _watcher.EnableRaisingEvents = true;

            _watcher.Created += _watcher_Created;
            _watcher.Deleted += _watcher_Deleted;
            _watcher.Renamed += _watcher_Renamed;

            // When loadSlabs is false, the instance is stored in ConverterTables.Library, and
            // neither the file scan nor the database start-up runs.
            if (loadSlabs) LoadSlabs();
            else ConverterTables.Library = this;

        }

        /// <summary>
        /// Returns before the background scan ends, so Slabs and GetSlabCount can still show the
        /// old contents right after the call.
        /// </summary>
        public void LoadSlabs()
        {
            // The task is not awaited, and any exception it throws outside the per-file try is
            // never observed.
            _ = Task.Run(() =>
            {
                var slabs = new List<Slab>();
                var files = Directory.EnumerateFiles(Location, "*.slb", SearchOption.AllDirectories);
                // Example: with Filters = ["Archive"], "C:\\lib\\Archive\\a.slb" is kept and
                // "C:\\lib\\b.slb" is dropped. The test is a plain substring check on the full
                // path.
                if (Filters != null)
                    files = files.Where(fileName =>
                    {
                        // Any file that Slab.Create rejects is only logged and left out of the
                        // results.
                        return Filters?.Exists(filter => fileName.Contains(filter)) ?? true;
                    });

                foreach (var file in files)
                {
                    try
                    {
                        var result = Slab.Create(file);
                        slabs.Add(result);
                    }
                    catch (Exception ex)
                    {
                        Debug.Print(string.Format("DiskSlabDirectory.LoadSlabs exception opening file {0}.  Exception {1}", file, ex.Message));
                        try
                        {
                            Debug.Print("         deleting " + file);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // The scanned slabs are added in one AddRange after every file has been tried, so
                // callers see either none or all of them.
                _slabs.AddRange(slabs);
            });
            // FilesInLibraryCount is set only when this test connection opens. When the open
            // fails, EF6init returns without doing anything.
            try
            {
                var testConn = new SqlConnection(DatabaseClass.Current.PicturesConnectionString);
                testConn.Open();
                testConn.Close();
                FilesInLibraryCount = true;
            }
            catch (Exception)
            {
                Debug.WriteLine("Using Provided db '" + DatabaseClass.PictureDBpath + "' in " + LINQtoCSV.CsvPath);
            }

            // Runs on the caller's thread while the scan task may still be running.
            EF6init();
        }

        public void ClearSlabList()
        {
            _slabs.Clear();
        }

        public int GetSlabCount()
        {
            return _slabs.Count;
        }

        /// <summary>
        /// Returns null when no slab has the ID; with duplicates, the first match wins.
        /// </summary>
        public Slab FindSlab(Guid guid)
        {
                return _slabs.FirstOrDefault(result => result.ID == guid);
        }

        /// <summary>
        /// Returns true whether or not a slab was found. Only the in-memory entry is removed; the
        /// file on disk stays.
        /// </summary>
        public bool DeleteSlab(Guid guid)
        {
            // remove from library
            var index = _slabs.FindIndex(z => z.ID == guid);
            if (index > -1) _slabs.RemoveAt(index);
            return true;
        }
        /// <summary>
        /// Always returns true for any ID.
        /// </summary>
        public bool GetSlabInLayout(Guid id)
        {
            return true;
        }

        /// <summary>
        /// Returns true when there is nothing to save, false for a finalized slab or a failed
        /// write, and true after a successful write.
        /// </summary>
        public bool SaveSlab(Slab slab, bool forceDigitalSlabAuthorization)
        {
            // Checked before Finalized, so a finalized slab with status None still returns true.
            if (slab.SlabOperationStatus == SlabOperationStatus.None) return true; // No further action needed
            if (slab.Finalized) return false;
            // MinValue marks an unset date, so a creation date is set only once, on the first
            // save.
            if (slab.CreationDate == DateTime.MinValue)
                slab.CreationDate = DateTime.Now;

            // GenerateFileMap/CopyFileMap fill this shared list from every image cacher. It is
            // then handed to PictureCache in a single call.
            System.Collections.ArrayList CacheList = new System.Collections.ArrayList();
            foreach (var superBundleCacher in slab.GetAllImageCachers())
                superBundleCacher.Image.CopyFileMap(superBundleCacher.Image.GenerateFileMap(), CacheList);

            // When any image cacher has file-map entries, the picture cache files are copied
            // first; the slab file is written in either case.
            if (CacheList.Count > 0)
            {
                PictureCache.CopyCacheFile(CacheList);
            }
            {
                var layoutName = slab.Label + ".slb";
                // The file always goes in the root of Location and is named from Label. A slab
                // loaded from a subdirectory is therefore written to a new path, and two slabs
                // with the same label share one file.
                var filename = Path.Combine(Location, layoutName);

                try
                {
                    // When this throws, the method returns before Origin, status, SaveDateTime and
                    // Path change, so the slab still shows as unsaved.
                    SaveSlabFile(slab, filename);
                }
                catch (Exception ex)
                {
                    Debug.Print(string.Format("DiskSlabDirectory.SaveSlab file in use exception on file {0}. Exception {1}", slab.Path, ex.Message));
                    Console.WriteLine($@"Error saving {ex.Message}");
                    return false;
                }
                // These fields are updated only once the slab file is written.
                slab.Origin = SlabOrigin.Local;
                slab.SlabOperationStatus = SlabOperationStatus.None;
                slab.SaveDateTime = DateTime.Now;
                slab.Path = filename;
            }
            return true;
        }

        /// <summary>
        /// Always returns null, so callers must handle a null list.
        /// </summary>
        public List<Slab> GetFilteredSlabs(List<SlabtributeQuery> filters, string sqlQuery, string order, bool ascending)
        {
            return null;
        }

        /// <summary>
        /// Each slab is removed from PictureCache before the list is cleared.
        /// </summary>
        public void UnloadSlabs()
        {
                foreach (var result in _slabs)
                    PictureCache.RemoveSlab(result);
                _slabs.Clear();
        }

        public bool UpdateSlabSlabtributes(Slab activeStock)
        {
            Debug.WriteLine("Legacy DiskSlabDirectory.UpdateSlabSLabtribute not supported");
            return true;
        }


        public event SlabDirectoryHandlers.OnSlabtributesUpdated SlabtributesUpdated;

        /// <summary>
        /// Set in LoadSlabs when the database test connection opens; EF6init does nothing unless it
        /// is true.
        /// </summary>
        bool FilesInLibraryCount;
        /// <summary>
        /// Created in EF6init and searched with BinarySearch, which only gives correct answers
        /// while the list is sorted.
        /// </summary>
        private List<string> jobsQueued;
        /// <summary>
        /// Kept in a field so the timer stays referenced while it runs; only the speed 1 or 2 cases
        /// create it.
        /// </summary>
        private System.Threading.Timer jobQueueTimer;
        public event SlabDirectoryHandlers.DirectoryInitializeHandler DirectoryInitialize;

        /// <summary>
        /// Sets up the Entity Framework context, then builds the list of slab files to process and
        /// sends them to DBfileStartJob in batches of text separated by newlines.
        /// </summary>
        private void EF6init()
        {
            if (FilesInLibraryCount)
            {
                try
                {
                    try
                    {
                        // Any failure in database initialisation is printed, and the queueing
                        // below still goes ahead.
                        using(NWDsContainer db = new NWDsContainer()) {
                            db.Database.Initialize(false);
                            db.SaveChanges();
                            db.Database.Connection.Close();
                        };
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(@"ERROR:" + ex.Message);
                    }
                    // The cache list file is read whole and split on CR and LF, so a file ending
                    // "\r\n" gives empty entries. The loop skips those.
                    var pname = Environment.ExpandEnvironmentVariables(@"%USERPROFILE%\Documents\LanteDexLibraryData\PictureCacheData.csv"); // files separated by newline, not comma
                    Dictionary<string, SB.BundleCacheFile> bundleCacheList;
                    var cnt = "";
                    // Fixed at 1, so the timer below is started and files are gathered into
                    // batches in the else branch further down.
                    var speed = 1;
                    jobsQueued = new List<string>();
                    switch (speed)
                    {
                        case 0:
                            break;
                        case 1:
                            // Starts after 500 ms and then fires every 1000 ms. Each tick calls
                            // DBfileStartJob with an empty string on a thread-pool task.
                            jobQueueTimer = new System.Threading.Timer(_o => { Task.Run(() => { DBfileQueuedJob(""); }); }, null, 500, 1000);
                            break;
                        case 2:
                            jobQueueTimer = new System.Threading.Timer(_o => { Task.Run(() => { DBfileQueuedJob(""); }); }, null, 5000, 1000);
                            break;
                    }
                    // A missing or empty file leaves cnt empty, and the directory scan below is
                    // used instead.
                    if (File.Exists(pname))
                    { cnt = File.ReadAllText(pname);
                    }

                    bundleCacheList = LINQtoCSV.CsvSB.GetCacheList();

                    // The cache list wins when it has text. Otherwise every .SLB under Location is
                    // listed, including subdirectories.
                    string[] filepaths = !string.IsNullOrEmpty(cnt) ? cnt.Split('\r', '\n') : Directory.GetFiles(Location + "\\", "*.SLB", SearchOption.AllDirectories);
                    int count = filepaths.Count();
                    {
                        var counter = 0;
                        var batch = 0;
                        string jobBuffer = "";
                        // counter reads the path, and batch counts every entry, blank ones
                        // included, toward the next dispatch.
                        while (counter < count)
                        {
                            string file = filepaths[counter++];
                            // batch goes up before the blank-line check, so empty entries from the
                            // split still count toward the limit of 10.
                            batch++;
                            if (!string.IsNullOrWhiteSpace(file))
                            {
                                // A global cancel flag stops the loop. Paths still held in
                                // jobBuffer are sent by the leftover step below.
                                if (DBgloabalData.globalcancel) break;
                                SB.BundleCacheFile entry;
                                // A path found in the cache list uses that entry's LibraryPath. An
                                // unknown path gets a new entry whose LibraryPath is the path
                                // itself.
                                if (bundleCacheList.ContainsKey(file))
                                {
                                    entry = bundleCacheList[file];
                                }
                                else
                                    entry = new SB.BundleCacheFile() { LibraryPath = file };
                                // Paths already recorded as sent are skipped and only logged.
                                if (jobsQueued.BinarySearch(entry.LibraryPath) < 0)
                                {
                                    if (speed == 2)
                                    {
                                        var fixin = new FileInfo(file);
                                        if (fixin.Exists)
                                        {
                                            // 50 * 1024 * 1024 = 52,428,800 bytes; files this
                                            // large or larger are logged and not sent.
                                            if (fixin.Length < (50 * 1024 * 1024))
                                            {
                                                if (batch > 0)
                                                {
                                                    bool noerror = true;
                                                    // The buffer is copied into a local so the task
                                                    // keeps this text even after jobBuffer is reset on
                                                    // the next line.
                                                    var queuedBuffer = jobBuffer;
                                                    try
                                                    {
                                                        Task.Run(() => { DBfileStartJob(queuedBuffer); });
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Debug.Print(ex.Message);
                                                        noerror = false;
                                                    }
                                                    if (noerror)
                                                    {
                                                        jobBuffer = "";
                                                        batch = 0;
                                                    }
                                                    else
                                                    {
                                                        counter = -1;
                                                        filepaths = Directory.GetFiles(Location + "\\", "*.SLB", SearchOption.AllDirectories);
                                                        count = filepaths.Count();
                                                        jobBuffer = "";
                                                        batch = 0;
                                                    }
                                                }
                                                Task.Run(() => { DBfileStartJob(file); });
                                            }
                                            else
                                            {
                                                Debug.Print("file too large");
                                            }
                                        }
                                        else
                                            Debug.Print("Skipping NotExistsCheck");
                                    }
                                    else
                                    {
                                        // Example: for files 1 to 11, batch reaches 11 on file 11.
                                        // Files 1 to 10 are then sent as one job, and file 11
                                        // starts the next buffer.
                                        if (batch > 10)
                                        {
                                            bool noerror = true;
                                            var queuedBuffer = jobBuffer;
                                            try
                                            {
                                                Task.Run(() => { DBfileStartJob(queuedBuffer); });
                                            }
                                            catch (Exception ex)
                                            {
                                                Debug.Print(ex.Message);
                                                noerror = false;
                                            }
                                            if (noerror)
                                            {
                                                jobBuffer = "";
                                                batch = 0;
                                            }
                                            else
                                            {
                                                counter = -1;
                                                filepaths = Directory.GetFiles(Location + "\\", "*.SLB", SearchOption.AllDirectories);
                                                count = filepaths.Count();
                                                jobBuffer = "";
                                                batch = 0;
                                            }
                                        }
                                        // Each path ends with a newline; DBfileStartJob uses that
                                        // newline to tell a batch from a single path.
                                        jobBuffer += file + Environment.NewLine;
                                    }
                                }
                                else
                                    Debug.Print("ALREADY SENT JOB");
                            }
                        }
                        // Process any leftover jobBuffer
                        if (!string.IsNullOrWhiteSpace(jobBuffer.Trim()))
                        {
                            // Sends the final partial batch, for example files 12 to 15 after a
                            // batch of 11. The local copy keeps the text fixed once jobBuffer is
                            // cleared.
                            var leftoverBuffer = jobBuffer;
                            try
                            {
                                Task.Run(() => { DBfileStartJob(leftoverBuffer); });
                            }
                            catch { }
                            jobBuffer = "";
                        }
                    }
                }
                catch (Exception)
                {
                    // Reached when anything outside the inner database try throws. It breaks into
                    // an attached debugger.
                    Debug.WriteLine($"Cannot connect to libary database ({DatabaseClass.PictureDBpath}) Check permissions.");
                    Debugger.Break();
                }
            }
        }

        /// <summary>
        /// Static, so one mutex serves every DiskSlabDirectory instance. It guards the
        /// check-and-add on jobsQueued and the creation of the creator's tasks.
        /// </summary>
        static Mutex SXFmutex = new Mutex();
        /// <summary>
        /// Called by the timer callback; it simply passes its argument on to DBfileStartJob.
        /// </summary>
        void DBfileQueuedJob(string test1)
        {
            DBfileStartJob(test1);
        }

        /// <summary>
        /// Text holding a newline is treated as a batch of paths; anything else counts as one path.
        /// </summary>
        void DBfileStartJob(string test1)
        {
            try
            {
                // A Mutex belongs to the thread that acquired it, so each release below runs on
                // this same thread before any wait.
                SXFmutex.WaitOne();
                string file = test1;
                if (file.Contains(Environment.NewLine))
                { 
                    List<string> value;
                    string[] filepaths;
                    value = new List<string>();
                    // Splits on Environment.NewLine. Blank pieces are skipped, and paths are
                    // trimmed before the duplicate check.
                    filepaths = file.Split(new string[1] { Environment.NewLine }, StringSplitOptions.None);
                    string[] array = filepaths;
                    foreach (string args in array)
                    {
                        if (string.IsNullOrWhiteSpace(args)) continue;
                        // Paths already in jobsQueued are left out, so a path sent in two
                        // overlapping batches is processed only once.
                        if (jobsQueued.BinarySearch(args.Trim()) < 0)
                        {
                            jobsQueued.Add(args.Trim());
                            value.Add(args.Trim());
                        }
                    }
                    // Sorting here keeps jobsQueued in order for the BinarySearch checks in this
                    // method and in EF6init.
                    jobsQueued.Sort();
                    filepaths = new string[value.Count];
                    value.CopyTo(filepaths);
                    // The creator receives only the new, non-duplicate paths from this batch.
                    New_Slab_Creator daemon = new New_Slab_Creator {NewLayouts = filepaths};
                    List<Task> jobs = daemon.StartTasks();
                    // Released before waiting, so other jobs can queue while this batch's tasks
                    // run.
                    SXFmutex.ReleaseMutex();
                    try
                    {
                        while (jobs.Count > 0)
                        {
                            // 24 / 3 is integer 8. With 20 tasks, (19)/8 = 2 and index 2 is
                            // removed without waiting. With 1 task, 0/8 = 0 matches Count - 1, so
                            // that task is waited on. Only the last remaining task is ever waited
                            // on.
                            int completed = (jobs.Count - 1) / (24 / 3);
                            if (completed != jobs.Count - 1)
                            {
                                jobs.RemoveAt(completed);
                                continue;
                            }
                            jobs[0].Wait();
                            jobs.RemoveAt(0);
                        }
                        daemon.Destroy();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    New_Slab_Creator daemon = new New_Slab_Creator();
                    // The single path is added without re-sorting, unlike the batch branch.
                    if (jobsQueued.BinarySearch(file) < 0)
                    {
                        jobsQueued.Add(file);
                        Task task = daemon.QueueNewLayout(file);
                        // Released before task.Wait so the mutex is not held while the layout is
                        // created.
                        SXFmutex.ReleaseMutex();
                        task.Wait();
                        daemon.Destroy();
                    }
                    else
                    {
                        SXFmutex.ReleaseMutex();
                        Debug.Print("ALREADY JOB QUEUED: " + file);
                    }
                }
            }
            catch {
                // Releasing a mutex this thread no longer holds throws; the inner catch swallows
                // that case.
                try
                {
                    SXFmutex.ReleaseMutex();
                }
                catch
                { }
            }
        }

        public event SlabDirectoryHandlers.ChangedHandler Changed;

        /// <summary>
        /// Takes an optional property name, which defaults to null.
        /// </summary>
        private void NotifyChanged(string propertyName = null)
        {
            this.Changed?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event SlabDirectoryHandlers.AddedHandler Added;

        /// <summary>
        /// Runs on the watcher's thread and reads the new file there with Slab.Create. An exception
        /// from it is not caught here.
        /// </summary>
        private void _watcher_Created(object sender, FileSystemEventArgs e)
        {
            var path = e.FullPath;
            // This uses the same substring rule as LoadSlabs: null Filters lets every file
            // through, and an empty list lets none through.
            if (Filters != null)
            {
                if (!Filters.Exists(filter => path.Contains(filter)))
                {
                    Debug.WriteLine("Skipping file due to filter: " + path);
                    return;
                }
            }
            // Calls the private path overload below, not the public AddSlab(Slab).
            AddSlab(path);
        }

        /// <summary>
        /// Adds without checking for an existing entry with the same path, then raises Added with
        /// the new slab.
        /// </summary>
        private void AddSlab(string file)
        {
            var slab = Slab.Create(file);
            _slabs.Add(slab);
            Added?.Invoke(this, slab);
        }

        /// <summary>
        /// Each delete event is handled on a new thread, so handlers can run alongside each other
        /// and alongside LoadSlabs.
        /// </summary>
        private void _watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            var thread = new Thread(o =>
            {
                if (_ignoreWatcherEvents)
                    return;

                // The match uses the exact full path string, so a slab whose Path differs in form
                // from the event path is not removed.
                var index = _slabs.FindIndex(result => result.Path == e.FullPath);
                if (index < 0)
                    return;
                var slab = _slabs[index];
                _slabs.RemoveAt(index);
                Removed?.Invoke(this, slab);
            });
            thread.Start();
        }
        public event SlabDirectoryHandlers.RemovedHandler Removed;

        /// <summary>
        /// Only the in-memory slab's Path is updated; no file is read again.
        /// </summary>
        private void _watcher_Renamed(object sender, RenamedEventArgs e)
        {
            var slabID = e.OldFullPath;

            var thread = new Thread(o =>
            {
                if (_ignoreWatcherEvents)
                    return;

                // The slab is looked up by its old full path; when no slab matches, nothing
                // happens.
                var slab = _slabs.Find(result => result.Path == slabID);
                if (slab == null)
                    return;
                // Path is set through reflection on the runtime type. GetProperty returns null if
                // that type has no public Path property.
                System.Reflection.PropertyInfo pi = slab.GetType().GetProperty("Path");
                pi.SetValue(slab, e.FullPath);
                Renamed?.Invoke(this, slab, e.OldFullPath);
            });
            thread.Start();
        }

        public event SlabDirectoryHandlers.RenamedHandler Renamed;

        private bool _disposed;

        public bool Disposed => _disposed;

        /// <summary>
        /// Can be called more than once; later calls return at once.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Guards against disposing the watcher and clearing the list twice.
            if (Disposed) return;

            if (disposing)
            {
                // Disposing the watcher stops new file events, but handler threads already started
                // may still be running.
                _watcher.Dispose();
                _slabs.Clear();
            }
            _disposed = true;
        }
    }
}
