// Stands in for Xceed Zip for .NET (Xceed.Zip), not served here: a zip archive kept in a file, read and written
// through System.IO.Compression.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xceed.FileSystem;

namespace Xceed.Zip
{
    public static class Licenser
    {
        /// <summary>Kept as given; nothing here checks it.</summary>
        public static string LicenseKey { get; set; }
    }

    /// <summary>The root folder of a zip file; its files are the entries at the root of the archive.</summary>
    public class ZipArchive : AbstractFolder
    {
        public ZipArchive(AbstractFile zipFile)
        {
            ZipFile = zipFile;
        }

        public AbstractFile ZipFile { get; }

        public override string FullName => ZipFile.FullName;

        public override string Name => ZipFile.Name;

        public override bool Exists => ZipFile.Exists;

        public override AbstractFile GetFile(string name) => new ZippedFile(this, name);

        public override IEnumerable<AbstractFile> GetFiles()
        {
            if (!Exists) return new List<AbstractFile>();
            using (var stream = ZipFile.OpenRead())
            using (var archive = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Read))
                return archive.Entries.Where(e => !e.FullName.EndsWith("/")).Select(e => (AbstractFile)new ZippedFile(this, e.FullName)).ToList();
        }
    }

    /// <summary>One entry of a zip archive; reading copies it out, writing replaces it when the stream is closed.</summary>
    public class ZippedFile : AbstractFile
    {
        private readonly ZipArchive owner;

        public ZippedFile(ZipArchive owner, string entryName)
        {
            this.owner = owner;
            FullName = entryName;
        }

        public override string FullName { get; }

        public override string Name => Path.GetFileName(FullName);

        public override bool Exists
        {
            get
            {
                if (!owner.Exists) return false;
                using (var stream = owner.ZipFile.OpenRead())
                using (var archive = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Read))
                    return archive.GetEntry(FullName) != null;
            }
        }

        public override Stream OpenRead()
        {
            var copy = new MemoryStream();
            using (var stream = owner.ZipFile.OpenRead())
            using (var archive = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Read))
            {
                var entry = archive.GetEntry(FullName) ?? throw new FileNotFoundException("No such entry in the zip file.", FullName);
                using (var entryStream = entry.Open()) entryStream.CopyTo(copy);
            }
            copy.Position = 0;
            return copy;
        }

        public override Stream OpenWrite(bool overwrite)
        {
            if (!overwrite && Exists) throw new IOException($"{FullName} already exists in the zip file.");
            return new EntryWriteStream(this);
        }

        private void Write(byte[] data)
        {
            var existing = new MemoryStream();
            if (owner.Exists)
                using (var stream = owner.ZipFile.OpenRead()) stream.CopyTo(existing);
            using (var archive = new System.IO.Compression.ZipArchive(existing, ZipArchiveMode.Update, true))
            {
                archive.GetEntry(FullName)?.Delete();
                using (var entryStream = archive.CreateEntry(FullName).Open()) entryStream.Write(data, 0, data.Length);
            }
            using (var target = owner.ZipFile.OpenWrite(true))
            {
                existing.Position = 0;
                existing.CopyTo(target);
            }
        }

        private sealed class EntryWriteStream : MemoryStream
        {
            private readonly ZippedFile file;
            private bool written;

            public EntryWriteStream(ZippedFile file)
            {
                this.file = file;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && !written)
                {
                    written = true;
                    file.Write(ToArray());
                }
                base.Dispose(disposing);
            }
        }
    }
}
