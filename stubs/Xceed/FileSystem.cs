// Stands in for Xceed FileSystem (Xceed.FileSystem), not served here: files and folders on disk, working through System.IO.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Xceed.FileSystem
{
    public static class Licenser
    {
        /// <summary>Kept as given; nothing here checks it.</summary>
        public static string LicenseKey { get; set; }
    }

    public abstract class FileSystemItem
    {
        public abstract string FullName { get; }

        public abstract string Name { get; }

        public abstract bool Exists { get; }
    }

    public abstract class AbstractFile : FileSystemItem
    {
        public abstract Stream OpenRead();

        public abstract Stream OpenWrite(bool overwrite);
    }

    public abstract class AbstractFolder : FileSystemItem
    {
        public abstract AbstractFile GetFile(string name);

        public abstract IEnumerable<AbstractFile> GetFiles();
    }

    public class DiskFile : AbstractFile
    {
        public DiskFile(string fullName)
        {
            FullName = Path.GetFullPath(fullName);
        }

        public override string FullName { get; }

        public override string Name => Path.GetFileName(FullName);

        public override bool Exists => File.Exists(FullName);

        public override Stream OpenRead() => File.OpenRead(FullName);

        public override Stream OpenWrite(bool overwrite) => new FileStream(FullName, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write);
    }

    public class DiskFolder : AbstractFolder
    {
        public DiskFolder(string fullName)
        {
            FullName = Path.GetFullPath(fullName);
        }

        public override string FullName { get; }

        public override string Name => Path.GetFileName(FullName);

        public override bool Exists => Directory.Exists(FullName);

        public override AbstractFile GetFile(string name) => new DiskFile(Path.Combine(FullName, name));

        public override IEnumerable<AbstractFile> GetFiles() => Directory.GetFiles(FullName).Select(f => (AbstractFile)new DiskFile(f)).ToList();
    }
}
