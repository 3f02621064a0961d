namespace PelleVio
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Security;
    using FenreLor;
    
    /// <summary>
    /// Sealed and IDisposable, so an owner that creates one is responsible for calling Dispose.
    /// </summary>
    public sealed class FileHelper : IDisposable
    {
        private NetworkFileAccess networkAccess;
        private string username;
        private string password;
        /// <summary>
        /// When true, the network connection is meant to be dropped after each use instead of kept
        /// open.
        /// </summary>
        private bool immediatelyForgetConnection;
        private WebClient webClient;
        private NetworkCredential credential;
        private IFileCache cache;
        /// <summary>
        /// Static, so one value is shared by every FileHelper in the process, not set per instance.
        /// </summary>
        private static bool enabled = true;
        /// <summary>
        /// A single static Stopwatch is shared by all instances and threads. Stopwatch instance
        /// members are not thread safe, so concurrent Start and Stop calls can interfere with each
        /// other.
        /// </summary>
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
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FileHelper(string username, string password, string networkPath = null, bool immediatelyForgetConnection = false)
        {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsRemote(string path)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsFTP(string directory)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetFiles(string directory, string matchFileOrExtension, bool ignoreErrors = false)
        {
            return default;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TreeNode<DirItem> BuildDirectoryTree(string dir, string extension)
        {
            return default;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildLocalTree(string dir, string extension, TreeNode<DirItem> node)
        {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BuildFtpTree(string dir, string extension, TreeNode<DirItem> node)
        {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AppendTextToFile(string target, string content)
        {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void WriteLocalFile(
            MemoryStream source,
            string target)
        {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool SaveLocalDiskFile(MemoryStream source, string target)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveFtpFile(MemoryStream source, string target) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveNetworkFile(MemoryStream source, string target) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveFile(byte[] source, string target, bool noRetry = false) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SaveFile(MemoryStream source, string target, bool noRetry = false) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DateTime GetDateTime(string target) =>
            default;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public long GetFileSize(string target) =>
            0;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsRetryableException(Exception exception)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsValidPath(string path)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CanRestoreDiskFile(string source)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static byte[] RestoreDiskFile(string source)
        {
            return default;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetBackupFileName(string source)
        {
            return default;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string StripIllegalFilenameCharacters(string source, bool stripPathChars = false) =>
            default;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HomogenizePath(ref string source)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MemoryStream RestoreFile(string source, bool noRetry = false, int autoRetryCount = 0, bool noCache = false)
        {
            return default;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Combine(params string[] paths) =>
            default;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string Combine(string root, string path) =>
            default;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LocalFileExists(string file) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool FileExists(string file)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool Delete(string file) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RemoveFile(string file) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DirectoryExists(string directory)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CreateDirectory(string location, bool ignoreIfExists = false) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RemoveDirectory(string location) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private FtpWebRequest CreateFtpRequest(string uri) =>
            default;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool StorageAvailable(string path) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LocalCopy(string source, string dest, string searchPattern = null, bool overwrite = false) =>
            true;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LocalXCopy(string source, string dest, bool overwrite = false)
        {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }
        
        /// <summary>
        /// The display string reads the isDirectory and fullPath fields, so renaming those fields
        /// breaks the debugger view silently.
        /// </summary>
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
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public static implicit operator string(DirItem di)
            {
                return default;
            }
        }
    }
}
