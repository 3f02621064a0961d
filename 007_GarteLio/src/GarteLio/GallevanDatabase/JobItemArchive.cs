using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

using FenreLor;
using LabelsUtility.Ghostscript;

namespace GarteLio.GallevanDatabase
{
    public partial class GallevanDBDataContext
    {
        public ArchiveService GetArchiveService() { return new ArchiveService(this); }

        public MillService GetMillService() { return new MillService(this); }

        public AttachmentService GetAttachmentService() { return new AttachmentService(this); }
    }

    /// <summary>
    /// The saved job item files (layout, notes) kept under the job directory.
    /// </summary>
    public class ArchiveService
    {
        private readonly GallevanDBDataContext database;

        public ArchiveService(GallevanDBDataContext database) { this.database = database; }

        /// <summary>
        /// Opens the compressed file of a job item: JobDirectory\jobNumber\jobItemID.zip.
        /// </summary>
        public Stream GetJobItem(CancellationToken cancellationToken, string jobNumber, Guid jobItemID)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return File.OpenRead(Path.Combine(database.JobDirectory, jobNumber, jobItemID + ".zip"));
        }
    }

    /// <summary>
    /// The slabs of a mill (the shop that owns the job).
    /// </summary>
    public class MillService
    {
        private readonly GallevanDBDataContext database;

        public MillService(GallevanDBDataContext database) { this.database = database; }

        /// <summary>
        /// The slab with this ID, or null when the database has none. The database holds the
        /// slabs of one mill, so the slab ID alone finds it.
        /// </summary>
        public Task<DBSlab> SlabByUID(CancellationToken cancellationToken, Guid millUID, Guid slabUID)
        {
            return Task.Run(() =>
            {
                Slab slab = database.Slabs.FirstOrDefault(s => s.SlabID == slabUID);
                return slab == null ? null : new DBSlab(database, slab);
            }, cancellationToken);
        }
    }

    /// <summary>
    /// The PDF files attached to job items.
    /// </summary>
    public class AttachmentService
    {
        private readonly GallevanDBDataContext database;

        public AttachmentService(GallevanDBDataContext database) { this.database = database; }

        /// <summary>
        /// One page of a job item attachment; the attachment's Value is the path of its PDF.
        /// </summary>
        public AttachmentPage AttachmentJobItemGetPage(Guid attachmentID, int pageIndex)
        {
            AttachmentJobItem attachment = database.AttachmentJobItems.First(a => a.AttachmentID == attachmentID);
            return new AttachmentPage(attachment.Value, pageIndex);
        }
    }

    public class AttachmentPage
    {
        private readonly string path;
        private readonly int pageIndex;

        public AttachmentPage(string path, int pageIndex)
        {
            this.path = path;
            this.pageIndex = pageIndex;
        }

        /// <summary>
        /// Renders the page to a bitmap.
        /// </summary>
        public Bitmap PrepareForBitmap()
        {
            using (FileStream stream = File.OpenRead(path))
                return Data.GetPdfPage(stream, pageIndex);
        }
    }

    /// <summary>
    /// Reads a compressed (gzip) job item file as its plain content.
    /// </summary>
    public class ZippedFileStream : GZipStream
    {
        public ZippedFileStream(Stream compressed) : base(compressed, CompressionMode.Decompress) { }
    }

    /// <summary>
    /// Loads the saved workspace of a job item.
    /// </summary>
    public static class Workspace
    {
        private static readonly XmlSerializer jobItemSerializer = new XmlSerializer(typeof(Gallevan.JobItem));

        /// <summary>
        /// Reads the job item's XML; with keepOpen the stream is left open for the caller.
        /// </summary>
        public static Gallevan.JobItem LoadJobItem(Stream stream, bool keepOpen)
        {
            Gallevan.JobItem result = (Gallevan.JobItem)jobItemSerializer.Deserialize(stream);
            if (!keepOpen)
                stream.Dispose();
            return result;
        }
    }
}

namespace Gallevan
{
    /// <summary>
    /// The saved workspace of a job item: the notes written on its layout.
    /// </summary>
    public class JobItem
    {
        public List<Slab3D.Note> Notes { get; set; } = new List<Slab3D.Note>();
    }
}

namespace Slab3D
{
    /// <summary>
    /// A text written on a layout, with the outline it was placed in.
    /// </summary>
    public class Note
    {
        public Outline Outline { get; set; } = new Outline();

        public string Text { get; set; }

        public string FontFamilyName { get; set; }

        public double FontSize { get; set; }

        /// <summary>
        /// Stretch of the text in X and Y.
        /// </summary>
        public SizeF FontScaler { get; set; } = new SizeF(1, 1);

        /// <summary>
        /// The outline of the text as one polyline of points, scaled by FontScaler and placed at
        /// the first outline point.
        /// </summary>
        public IEnumerable<ContourPoint> GetFlattenedTextPath()
        {
            ContourPoint origin = Outline.Points.FirstOrDefault() ?? new ContourPoint(0, 0);
            using (GraphicsPath path = new GraphicsPath())
            using (FontFamily family = new FontFamily(FontFamilyName))
            {
                path.AddString(Text, family, (int)FontStyle.Regular, (float)FontSize, new PointF(0, 0), StringFormat.GenericDefault);
                path.Flatten();
                return path.PathPoints.Select(p => new ContourPoint(origin.X + p.X * FontScaler.Width, origin.Y + p.Y * FontScaler.Height)).ToList();
            }
        }
    }

    public class Outline
    {
        public List<ContourPoint> Points { get; set; } = new List<ContourPoint>();
    }
}
