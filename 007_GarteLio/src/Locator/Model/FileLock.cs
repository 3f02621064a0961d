using System;
using System.IO;
using PelleVio;

namespace Locator.Model
{
    /// <summary>
    /// The Locator's enumerations.
    /// </summary>
    public static class Enum
    {
        /// <summary>
        /// The folders the Locator locks while it writes into them.
        /// </summary>
        public enum FileLock
        {
            MPG
        }
    }

    public static class FileLockExtensions
    {
        /// <summary>
        /// Holds the folder's lock file open alone until disposed; another writer waiting on the same lock fails to
        /// open it meanwhile.
        /// </summary>
        public static IDisposable FileLock(this FileHelper fileHelper, Enum.FileLock folder)
        {
            string lockFile = fileHelper.MapPath(FileHelper.ForMPG(folder + ".lock"));
            return new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 1, FileOptions.DeleteOnClose);
        }
    }
}
