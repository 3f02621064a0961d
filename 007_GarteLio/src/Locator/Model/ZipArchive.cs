using System.IO;
using System.IO.Compression;
using PelleVio;

namespace Locator.Model
{
    /// <summary>
    /// A zip archive written to a stream, whose entries are files read through a FileHelper.
    /// </summary>
    public sealed class ZipArchive
    {
        private readonly System.IO.Compression.ZipArchive archive;

        public ZipArchive(Stream stream)
        {
            archive = new System.IO.Compression.ZipArchive(stream, ZipArchiveMode.Create);
        }

        /// <summary>
        /// Adds the file at path under the entry name.
        /// </summary>
        public void Add(FileHelper fileHelper, string path, string entryName)
        {
            using (Stream source = fileHelper.OpenReadStream(path))
            using (Stream entry = archive.CreateEntry(entryName).Open())
                source.CopyTo(entry);
        }

        /// <summary>
        /// Finishes the archive and closes its stream.
        /// </summary>
        public void Close()
        {
            archive.Dispose();
        }
    }
}
