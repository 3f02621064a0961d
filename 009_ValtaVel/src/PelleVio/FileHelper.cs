namespace PelleVio
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Linq;
    using System.Security;
    using System.Threading;
    using FenreLor;
    
    public sealed partial class FileHelper : IDisposable
    {
        /// <summary>
        /// Set only when the constructor connects a UNC share, and null otherwise; Dispose allows
        /// for both.
        /// </summary>
        private NetworkFileAccess networkAccess;
        private string username;
        private string password;
        /// <summary>
        /// When true, no share connection is made in the constructor, and FTP requests go out with
        /// KeepAlive off, so each one closes its connection.
        /// </summary>
        private bool immediatelyForgetConnection;
        private WebClient webClient;
        private NetworkCredential credential;
        /// <summary>
        /// Null until SetCache is called; RestoreFile and SaveFile check for null before each use.
        /// </summary>
        private IFileCache cache;
        /// <summary>
        /// The constructor's networkPath, which is null for the parameterless constructor.
        /// LabelsDir, GetCalibrationDir and LocationMarkDir need it non-null, because IsFTP calls
        /// StartsWith on it. MapPath does not, because GetPathCombine drops null parts.
        /// </summary>
        private readonly string dataDir;
        private static bool enabled = true;
        private static Stopwatch stopwatch = new Stopwatch();
        
        public string Username
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
        }
        
        public string Password
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCache(IFileCache cache)
        {
            this.cache = cache;
        }
        
        /// <summary>
        /// A helper for local and anonymous storage, with no network credentials.
        /// </summary>
        public FileHelper() : this(null, null)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FileHelper(string username, string password, string networkPath = null, bool immediatelyForgetConnection = false)
        {
            this.username = username;
            this.password = password;
            Username = username;
            Password = password;
            this.immediatelyForgetConnection = immediatelyForgetConnection;
            dataDir = networkPath;
            // Made even when both values are null. The same object authenticates WebClient uploads
            // and downloads and every FTP request.
            credential = new NetworkCredential(username, password);
            webClient = new WebClient { Credentials = credential };
            // A share is connected with the given credentials now, unless it is to be forgotten
            // at once.
            if (!immediatelyForgetConnection && networkPath != null && networkPath.StartsWith(@"\\"))
            {
                networkAccess = new NetworkFileAccess(networkPath, username, password);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsRemote(string path)
        {
            return path.StartsWith(@"\\") || path.StartsWith("//") || IsFTP(path);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsFTP(string directory)
        {
            return directory.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetFiles(string directory, string matchFileOrExtension, bool ignoreErrors = false)
        {
            // An extension (".slab") matches every file that ends with it; anything else is a
            // file name or pattern.
            string pattern = matchFileOrExtension.StartsWith(".") ? "*" + matchFileOrExtension : matchFileOrExtension;
            try
            {
                if (IsFTP(directory))
                {
                    FtpWebRequest request = CreateFtpRequest(directory);
                    request.Method = WebRequestMethods.Ftp.ListDirectory;
                    using (WebResponse response = request.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        // The listing is split on CR and LF, and each entry is cut to its file
                        // name in case the server returns paths. Entries are kept when they match
                        // the pattern under VB Like with text, case-insensitive, comparison, then
                        // joined back onto the directory with Combine.
                        return reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(name => Path.GetFileName(name))
                            .Where(name => Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(name, pattern, Microsoft.VisualBasic.CompareMethod.Text))
                            .Select(name => Combine(directory, name)).ToArray();
                    }
                }
                return Directory.GetFiles(directory, pattern);
            }
            catch (Exception) when (ignoreErrors)
            {
                return new string[0];
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TreeNode<DirItem> BuildDirectoryTree(string dir, string extension)
        {
            // The root node stands for dir itself and is marked as a directory; the children are
            // added under it.
            TreeNode<DirItem> root = new TreeNode<DirItem>(new DirItem(dir, true));
            if (IsFTP(dir))
            {
                BuildFtpTree(dir, extension, root);
            }
            else
            {
                BuildLocalTree(dir, extension, root);
            }
            return root;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLocalTree(string dir, string extension, TreeNode<DirItem> node)
        {
            // Subfolders come first, each added as a directory node that the recursion fills. A
            // failure while listing subfolders reaches the caller, while file-listing errors are
            // swallowed by GetFiles with ignoreErrors.
            foreach (string sub in Directory.GetDirectories(dir))
            {
                BuildLocalTree(sub, extension, node.AddChild(new DirItem(sub, true)));
            }
            foreach (string file in GetFiles(dir, extension, true))
            {
                node.AddChild(new DirItem(file));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildFtpTree(string dir, string extension, TreeNode<DirItem> node)
        {
            // A plain FTP listing does not tell folders from files, so only the matching files
            // of the folder are added.
            foreach (string file in GetFiles(dir, extension, true))
            {
                node.AddChild(new DirItem(file));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AppendTextToFile(string target, string content)
        {
            // File.AppendAllText creates the file when it is missing, but not its folder.
            File.AppendAllText(target, content);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteLocalFile(
            MemoryStream source,
            string target)
        {
            // The file written before is kept as the backup that RestoreDiskFile falls back on.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
            if (File.Exists(target))
            {
                File.Copy(target, GetBackupFileName(target), true);
            }
            File.WriteAllBytes(target, source.ToArray());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SaveLocalDiskFile(MemoryStream source, string target)
        {
            try
            {
                WriteLocalFile(source, target);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveFtpFile(MemoryStream source, string target)
        {
            webClient.UploadData(target, source.ToArray());
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveNetworkFile(MemoryStream source, string target)
        {
            WriteLocalFile(source, target);
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveFile(byte[] source, string target, bool noRetry = false) =>
            SaveFile(new MemoryStream(source), target, noRetry);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveFile(MemoryStream source, string target, bool noRetry = false)
        {
            // A failure that may pass (a locked file, a network hiccup) is tried twice more, a
            // second apart, unless noRetry.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    // FTP is tested before IsRemote because IsRemote also matches FTP URLs. Each
                    // branch reads the bytes with ToArray, so the stream's position does not
                    // matter. Failing three times goes: attempt 0 fails, wait; attempt 1 fails,
                    // wait; attempt 2 fails, false.
                    bool saved = IsFTP(target) ? SaveFtpFile(source, target) : IsRemote(target) ? SaveNetworkFile(source, target) : SaveLocalDiskFile(source, target);
                    // Runs even when saved is false. A non-retryable exception leaves the method
                    // before this line, so in that case no invalidation happens.
                    cache?.InvalidateFile(target, DateTime.Now);
                    return saved;
                }
                catch (Exception ex) when (IsRetryableException(ex))
                {
                    if (noRetry || attempt >= 2)
                    {
                        return false;
                    }
                    Thread.Sleep(1000);
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime GetDateTime(string target)
        {
            if (IsFTP(target))
            {
                FtpWebRequest request = CreateFtpRequest(target);
                request.Method = WebRequestMethods.Ftp.GetDateTimestamp;
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return response.LastModified;
                }
            }
            return File.GetLastWriteTime(target);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public long GetFileSize(string target)
        {
            if (IsFTP(target))
            {
                FtpWebRequest request = CreateFtpRequest(target);
                request.Method = WebRequestMethods.Ftp.GetFileSize;
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    return response.ContentLength;
                }
            }
            return new FileInfo(target).Length;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsRetryableException(Exception exception)
        {
            // FileNotFoundException and DirectoryNotFoundException are IOExceptions, so a missing
            // file counts as retryable. RestoreFile with autoRetryCount 2 therefore tries a
            // missing file three times before returning null.
            return exception is IOException || exception is WebException;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsValidPath(string path)
        {
            // Null, empty or whitespace-only paths are invalid, so "   " gives false. Only path
            // characters are checked, not file-name characters.
            return !string.IsNullOrWhiteSpace(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CanRestoreDiskFile(string source)
        {
            // Checks the same two files RestoreDiskFile reads, so true means RestoreDiskFile
            // returns bytes unless a file is removed in between.
            return File.Exists(source) || File.Exists(GetBackupFileName(source));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] RestoreDiskFile(string source)
        {
            // The file itself, or the backup of the version before when the file is gone.
            if (File.Exists(source))
            {
                return File.ReadAllBytes(source);
            }
            string backup = GetBackupFileName(source);
            return File.Exists(backup) ? File.ReadAllBytes(backup) : null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetBackupFileName(string source)
        {
            // "a.xml" gives "a.xml.bak". The suffix is appended, not put in place of the
            // extension.
            return source + ".bak";
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string StripIllegalFilenameCharacters(string source, bool stripPathChars = false) =>
            new string(source.Where(c => Array.IndexOf(stripPathChars ? Path.GetInvalidFileNameChars() : Path.GetInvalidPathChars(), c) < 0).ToArray());
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HomogenizePath(ref string source)
        {
            // FTP paths take '/', every other path the system's separator; true when a separator
            // was changed.
            string homogenized = IsFTP(source) ? source.Replace('\\', '/') : source.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            bool changed = homogenized != source;
            source = homogenized;
            return changed;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MemoryStream RestoreFile(string source, bool noRetry = false, int autoRetryCount = 0, bool noCache = false)
        {
            // With a cache, the result comes straight from cache.GetFile, so the retry arguments
            // below are not used.
            if (cache != null && !noCache)
            {
                return cache.GetFile(source);
            }
            // autoRetryCount 0 means one attempt. With 2: attempts 0, 1 and 2, two one-second
            // waits, then null. noRetry stops after the first failure. An
            // UnauthorizedAccessException is not retryable and reaches the caller. UNC paths are
            // read with File.ReadAllBytes.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return new MemoryStream(IsFTP(source) ? webClient.DownloadData(source) : File.ReadAllBytes(source));
                }
                catch (Exception ex) when (IsRetryableException(ex))
                {
                    if (noRetry || attempt >= autoRetryCount)
                    {
                        return null;
                    }
                    Thread.Sleep(1000);
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Combine(params string[] paths) =>
            paths.Aggregate((root, path) => Combine(root, path));
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Combine(string root, string path) =>
            IsFTP(root) ? root.TrimEnd('/') + "/" + path.TrimStart('/') : Path.Combine(root, path);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LocalFileExists(string file) =>
            File.Exists(file);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool FileExists(string file)
        {
            if (IsFTP(file))
            {
                try
                {
                    GetFileSize(file);
                    return true;
                }
                catch (WebException)
                {
                    return false;
                }
            }
            return File.Exists(file);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Delete(string file)
        {
            try
            {
                File.Delete(file);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RemoveFile(string file)
        {
            if (IsFTP(file))
            {
                FtpWebRequest request = CreateFtpRequest(file);
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                request.GetResponse().Close();
                return true;
            }
            return Delete(file);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DirectoryExists(string directory)
        {
            if (IsFTP(directory))
            {
                try
                {
                    FtpWebRequest request = CreateFtpRequest(directory);
                    request.Method = WebRequestMethods.Ftp.ListDirectory;
                    request.GetResponse().Close();
                    return true;
                }
                catch (WebException)
                {
                    return false;
                }
            }
            return Directory.Exists(directory);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CreateDirectory(string location, bool ignoreIfExists = false)
        {
            // An existing directory is a failure unless ignoreIfExists.
            if (DirectoryExists(location))
            {
                return ignoreIfExists;
            }
            if (IsFTP(location))
            {
                FtpWebRequest request = CreateFtpRequest(location);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                request.GetResponse().Close();
            }
            else
            {
                Directory.CreateDirectory(location);
            }
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RemoveDirectory(string location)
        {
            // Returns true or throws. A local directory is deleted with all its contents.
            if (IsFTP(location))
            {
                FtpWebRequest request = CreateFtpRequest(location);
                request.Method = WebRequestMethods.Ftp.RemoveDirectory;
                request.GetResponse().Close();
            }
            else
            {
                Directory.Delete(location, true);
            }
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private FtpWebRequest CreateFtpRequest(string uri)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
            request.Credentials = credential;
            request.KeepAlive = !immediatelyForgetConnection;
            return request;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool StorageAvailable(string path) =>
            DirectoryExists(path);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LocalCopy(string source, string dest, string searchPattern = null, bool overwrite = false)
        {
            // A file is copied to dest; a directory has its files (those matching searchPattern)
            // copied into dest.
            try
            {
                if (File.Exists(source))
                {
                    File.Copy(source, dest, overwrite);
                    return true;
                }
                // Reached when source is not a file. If source is not a directory either,
                // Directory.GetFiles throws DirectoryNotFoundException, an IOException, giving
                // false after dest has been created. Without overwrite, an existing target file
                // also ends the copy with false, part-way through. Subfolders are not copied here.
                Directory.CreateDirectory(dest);
                foreach (string file in Directory.GetFiles(source, searchPattern ?? "*"))
                {
                    File.Copy(file, Path.Combine(dest, Path.GetFileName(file)), overwrite);
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LocalXCopy(string source, string dest, bool overwrite = false)
        {
            // Like xcopy /s: the files of source and of all its subdirectories.
            if (!LocalCopy(source, dest, null, overwrite))
            {
                return false;
            }
            // Subfolders keep their names under dest. The first failure returns false and leaves
            // what was already copied in place.
            foreach (string dir in Directory.GetDirectories(source))
            {
                if (!LocalXCopy(dir, Path.Combine(dest, Path.GetFileName(dir)), overwrite))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The folder that holds this program's per-version user settings folders (the parent of
        /// the folder of the current user.config).
        /// </summary>
        public static DirectoryInfo GetPublisherFolderInfo()
        {
            // Only the path of the per-user config file is used; the folder above the file's own
            // folder is returned.
            string userConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            return Directory.GetParent(Path.GetDirectoryName(userConfig));
        }

        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo target)
        {
            LocalXCopy(source.FullName, target.FullName);
        }
        
        /// <summary>
        /// The data folder the helper was made for (its network path); the slab, job, calibration,
        /// label and location-mark folders lie under it.
        /// </summary>
        public string DataDir => dataDir;

        /// <summary>
        /// Recomputed on each access from dataDir.
        /// </summary>
        public string LabelsDir => Combine(dataDir, "Labels");

        public string GetCalibrationDir() => Combine(dataDir, "Calibrations");

        /// <summary>
        /// A dataDir of "\\srv\data" with name "A" gives "\\srv\data\LocationMarks\A".
        /// </summary>
        public string LocationMarkDir(string name) => Combine(Combine(dataDir, "LocationMarks"), name);

        /// <summary>
        /// The parts joined into one path; empty parts (no extra folder) are left out.
        /// </summary>
        public string GetPathCombine(params string[] parts) =>
            Combine(parts.Where(part => !string.IsNullOrEmpty(part)).ToArray());

        /// <summary>
        /// As GetPathCombine, made absolute (FTP paths stay as they are).
        /// </summary>
        public string GetPathCombinePreQualified(params string[] parts)
        {
            // If every part is null or empty, Combine gets an empty array and throws.
            string path = GetPathCombine(parts);
            // A relative path is resolved against the current directory.
            return IsFTP(path) ? path : Path.GetFullPath(path);
        }

        /// <summary>
        /// Deletes the file of the joined path where it exists; false when it cannot be deleted.
        /// </summary>
        public bool DeleteFile(params string[] parts)
        {
            string path = GetPathCombine(parts);
            // A missing file counts as success and nothing is removed; an FTP deletion that fails
            // throws.
            return !FileExists(path) || RemoveFile(path);
        }

        /// <summary>
        /// Opens the file (created where missing) for reading and writing.
        /// </summary>
        /// <summary>
        /// The file's contents, read through RestoreFile.
        /// </summary>
        public Stream OpenReadStream(string path) => RestoreFile(path);

        /// <summary>
        /// The file opened for writing, through GetFileWriteStream.
        /// </summary>
        public Stream OpenWriteStream(string path)
        {
            // Opens with FileMode.OpenOrCreate, so the file keeps its existing bytes (see
            // GetFileWriteStream).
            GetFileWriteStream(path, out Stream stream);
            return stream;
        }

        /// <summary>
        /// A path relative to the data folder, made full.
        /// </summary>
        public string MapPath(string relativePath) => GetPathCombine(dataDir, relativePath);

        /// <summary>
        /// A file name under the folder the polishing machine (MPG) reads its programs from.
        /// </summary>
        public static string ForMPG(string fileName) => Combine("forMPG", fileName);

        /// <summary>
        /// The name a file is written under: the name given, as it is.
        /// </summary>
        public static string Opther(string fileName, bool overwrite) => fileName;

        public void GetFileWriteStream(string path, out Stream stream)
        {
            // OpenOrCreate does not truncate: writing fewer bytes than the file holds leaves the
            // old tail in place, unlike the four-argument overload's Create. Other handles may
            // read but not write while it is open. Only local and UNC paths work here, not FTP.
            stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        }

        /// <summary>
        /// Creates (or empties) the file of the joined path for writing.
        /// </summary>
        public void GetFileWriteStream(string root, string extra, string name, out Stream stream)
        {
            // An empty extra drops out: root "C:\d", extra "" and name "f.txt" give "C:\d\f.txt".
            string path = GetPathCombine(root, extra, name);
            // FileMode.Create does not make missing folders, so the folder is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Truncates an existing file. FileShare.None keeps every other handle out until the
            // stream is closed.
            stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
        }

        /// <summary>
        /// Opens the file of the joined path for reading, trying again a second later up to
        /// retries times while it is locked.
        /// </summary>
        public Stream GetFileStreamSafe(string root, string extra, string name, int retries)
        {
            // With retries 2, attempts 0 and 1 fail and wait, and the failure of attempt 2 reaches
            // the caller; retries 0 means one try. A missing file throws FileNotFoundException, an
            // IOException, so it is waited on too.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    // FileShare.ReadWrite lets this open a file that another handle is writing.
                    return new FileStream(GetPathCombine(root, extra, name), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                catch (IOException) when (attempt < retries)
                {
                    Thread.Sleep(1000);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // networkAccess is null unless the constructor connected a share.
            networkAccess?.Dispose();
            webClient?.Dispose();
        }
        
        [DebuggerDisplay("directory: {isDirectory}  path:{fullPath} ")]
        public readonly struct DirItem
        {
            public readonly string fullPath;
            public readonly string name;
            public readonly bool isDirectory;
            
            public string Name
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get;
            }
            
            public bool IsDirectory
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DirItem(string path, bool isDirectory = false) : this()
            {
                fullPath = path;
                // Trailing separators are trimmed so that "C:\a\b\" is named "b" rather than "".
                name = Path.GetFileName(path.TrimEnd('\\', '/'));
                this.isDirectory = isDirectory;
                Name = name;
                IsDirectory = isDirectory;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static implicit operator string(DirItem di)
            {
                return di.fullPath;
            }
        }

        /// <summary>
        /// The path with the separators its kind of storage takes.
        /// </summary>
        public string CorrectPath(string path)
        {
            // HomogenizePath changes only this method's copy of the string, and its changed flag
            // is dropped.
            HomogenizePath(ref path);
            return path;
        }

        /// <summary>
        /// Saves the image as PNG unless the target already holds the same bytes; true when the
        /// target holds the image afterwards.
        /// </summary>
        public bool SaveIfDifferent(System.Drawing.Image image, string target, bool createDirectory, bool noRetry)
        {
            // Separators are fixed first, so the existence check, the read and the save all use
            // the same path.
            target = CorrectPath(target);

            using (var stream = new MemoryStream())
            {
                // The comparison is of encoded PNG bytes, so the same pixels encoded differently
                // count as different.
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                if (FileExists(target))
                {
                    // The read goes through RestoreFile, so it may come from the cache, and it
                    // makes one attempt because autoRetryCount is 0. A null result counts as
                    // different and the image is saved.
                    using (var existing = RestoreFile(target, noRetry))
                        if (existing != null && existing.ToArray().SequenceEqual(stream.ToArray()))
                            return true;
                }

                // Creating the folder passes ignoreIfExists true, so an existing folder is not a
                // failure.
                if (createDirectory)
                    CreateDirectory(Path.GetDirectoryName(target), true);

                // The result is SaveFile's, so a failed save gives false after its retries.
                return SaveFile(stream.ToArray(), target, noRetry);
            }
        }
    }
}
