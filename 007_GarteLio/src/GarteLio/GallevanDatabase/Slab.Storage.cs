using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Imaging;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// The slab's geometry, file storage, slabtribute file and checksums.
    /// </summary>
    public partial class Slab
    {
        /// <summary>
        /// Environment variables that switch the authenticity checks of IsAuthentic on.
        /// </summary>
        public const string AuthenticatePathLabel = "AuthenticatePath";
        public const string AuthenticateImagesLabel = "AuthenticateImages";

        private readonly HashSet<string> watchedProperties = new HashSet<string> ();

        /// <summary>
        /// The outline traced from the slab's image: its Trace, which the save writes.
        /// </summary>
        [NotMapped]
        public SlabBoundary Boundary { get => this.Trace; set => this.Trace = value?.Polygons; }

        /// <summary>
        /// The box around the traced outline; while there is none, a box of no size at the origin,
        /// so that a first trace is not shifted.
        /// </summary>
        [NotMapped]
        public BoundingBox WorkingBounds => null == this.Boundary ? new BoundingBox (0, 0, 0, 0) : new BoundingBox (this.Boundary.Polygons.SelectMany (p => p));

        /// <summary>
        /// The slab table's CalibrationStatus text (such as "Uncalibrated").
        /// </summary>
        [Column ("CalibrationStatus")]
        public string CalibrationStatusText { get; set; }

        /// <summary>
        /// The calibration status the CalibrationStatus text names; text that names none counts as
        /// uncalibrated.
        /// </summary>
        [NotMapped]
        public SM.Slab.Calibration_Status CalibrationStatus
        {
            get { return Enum.TryParse (this.CalibrationStatusText, true, out SM.Slab.Calibration_Status status) ? status : SM.Slab.Calibration_Status.UNCALIBRATED; }
            set { this.CalibrationStatusText = value.ToString (); }
        }

        /// <summary>
        /// The slab's rectangle: (A, B) its lower-left corner, (C, D) its upper-right corner and
        /// X by Y its size, relative to the origin.
        /// </summary>
        [NotMapped]
        public Millimeter A { get; set; }

        [NotMapped]
        public Millimeter B { get; set; }

        [NotMapped]
        public Millimeter C { get; set; }

        [NotMapped]
        public Millimeter D { get; set; }

        [NotMapped]
        public Millimeter X { get; set; }

        [NotMapped]
        public Millimeter Y { get; set; }

        /// <summary>
        /// Where the trimmed image starts in the image it was cut from, in pixels.
        /// </summary>
        public int TrimmedMinx => this.TrimmedBitmap?.TrimmingMinx ?? 0;

        public int TrimmedMiny => this.TrimmedBitmap?.TrimmingMiny ?? 0;

        /// <summary>
        /// The trimmed image that UnloadDeferredData lets go of.
        /// </summary>
        public EditableBitmap DeferredTrimmedBitmap => this.TrimmedBitmap;

        /// <summary>
        /// The folder of the slab's files, ending in a separator so that file names can be
        /// appended to it.
        /// </summary>
        [NotMapped]
        public string StoragePath
        {
            get
            {
                var folder = StorageProvider.GetResourcePath (string.Empty);
                return folder.Length == 0 || folder.EndsWith (Path.DirectorySeparatorChar.ToString ()) ? folder : folder + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// The file of the slab's markup image, beside its image.
        /// </summary>
        public string MarkupFilename => Path.ChangeExtension (StorageProvider.GetResourcePath (this.StoragePath, this.StoragePathExtraData), ".mark.jpg");

        [NotMapped]
        public SlabChecksums Checksum { get; } = new SlabChecksums ();

        /// <summary>
        /// The slab's slabtributes by name, as read from its slabtributes file.
        /// </summary>
        [NotMapped]
        public Dictionary<string, object> AttributeDictionary { get; set; }

        private string SlabtributesFilename => this.StoragePath + this.StoragePathExtraData + ".slabtributes";

        /// <summary>
        /// Reads the "name|value" lines of the slabtributes file; no file gives no slabtributes.
        /// </summary>
        protected void LoadAttributeDictionary ()
        {
            this.AttributeDictionary = new Dictionary<string, object> ();
            if (!File.Exists (this.SlabtributesFilename))
                return;

            foreach (var line in File.ReadAllLines (this.SlabtributesFilename))
            {
                var pair = line.Split ('|');
                if (pair.Length == 2)
                    this.AttributeDictionary[pair[0]] = pair[1];
            }
        }

        /// <summary>
        /// Writes the named slabtributes as "name|value" lines, the form LoadAttributeDictionary
        /// reads.
        /// </summary>
        protected void WriteSlabtributesForProvenance (StreamWriter writer, IEnumerable<string> names)
        {
            foreach (var name in names)
                writer.WriteLine (name + "|" + this.AttributeDictionary[name]);
        }

        public object GetSlabtribute (string name)
        {
            if (null == this.AttributeDictionary)
                this.LoadAttributeDictionary ();
            return this.AttributeDictionary.TryGetValue (name, out var value) ? value : null;
        }

        /// <summary>
        /// Loads the slabtributes the first time a member is looked up by name.
        /// </summary>
        protected void DoPropertyDependencyLookup (Type type, string name)
        {
            if (null == this.AttributeDictionary)
                this.LoadAttributeDictionary ();
        }

        /// <summary>
        /// Changes of the named properties are passed to ReschannelCallback.
        /// </summary>
        protected void WatchProperties (params string[] names)
        {
            if (this.watchedProperties.Count == 0)
                this.PropertyChanged += this.WatchedPropertyChanged;
            this.watchedProperties.UnionWith (names);
        }

        protected void UnwatchProperties ()
        {
            if (this.watchedProperties.Count > 0)
                this.PropertyChanged -= this.WatchedPropertyChanged;
            this.watchedProperties.Clear ();
        }

        private void WatchedPropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            if (this.watchedProperties.Contains (e.PropertyName))
                this.ReschannelCallback (sender, e);
        }

        /// <summary>
        /// The traced outline has at least one polygon of three or more points.
        /// </summary>
        public bool HasValidGeometry ()
        {
            return null != this.Boundary && this.Boundary.Polygons.Any (p => p.Count >= 3);
        }

        /// <summary>
        /// A polynomial hash of the values: each step multiplies by 257 and adds the next value.
        /// </summary>
        protected ulong ComputedPolynomialChecksum (IEnumerable<ulong> values)
        {
            ulong sum = 0;
            unchecked
            {
                foreach (var value in values)
                    sum = sum * 257 + value;
            }
            return sum;
        }

        /// <summary>
        /// The stored image still has the checksum recorded when it was saved.
        /// </summary>
        public bool IsImagesAuthentic ()
        {
            return this.Checksum.Image == this.GetImageAuthentication ();
        }

        /// <summary>
        /// Writes the bitmap as PNG for a ".png" name and as JPEG otherwise; the checksum is that
        /// of the bytes written.
        /// </summary>
        protected bool SaveImageJpgPng (string target, Bitmap source, out ulong checksum)
        {
            checksum = 0;
            if (null == source)
                return false;

            using (var stream = new MemoryStream ())
            {
                source.Save (stream, Path.GetExtension (target).ToLowerInvariant () == ".png" ? ImageFormat.Png : ImageFormat.Jpeg);
                checksum = this.GetChecksum (stream);
                return PelleVio.FileHelper.SaveLocalDiskFile (stream, target);
            }
        }

        protected bool SaveImageJpgPng (string target, EditableBitmap source, out ulong checksum)
        {
            checksum = 0;
            return null != source && this.SaveImageJpgPng (target, source.ToBitmap (), out checksum);
        }

        /// <summary>
        /// A thumbnail of the trimmed image, 128 pixels on its longer side; with withMarkup the
        /// markup image is drawn over it.
        /// </summary>
        public Bitmap BuildThumbnail (bool withMarkup = true)
        {
            if (null == this.TrimmedBitmap || this.TrimmedBitmap.Width == 0 || this.TrimmedBitmap.Height == 0)
                return null;

            double scale = 128.0 / Math.Max (this.TrimmedBitmap.Width, this.TrimmedBitmap.Height);
            var thumbnail = new Bitmap (Math.Max (1, (int)(this.TrimmedBitmap.Width * scale)), Math.Max (1, (int)(this.TrimmedBitmap.Height * scale)));
            using (var graphics = Graphics.FromImage (thumbnail))
            using (var trimmed = this.TrimmedBitmap.ToBitmap ())
            {
                graphics.DrawImage (trimmed, 0, 0, thumbnail.Width, thumbnail.Height);
                if (withMarkup && null != this.MarkupBitmap)
                    graphics.DrawImage (this.MarkupBitmap, 0, 0, thumbnail.Width, thumbnail.Height);
            }
            return thumbnail;
        }

        /// <summary>
        /// The trimmed image with the markup image drawn over it at the same size.
        /// </summary>
        private EditableBitmap BuildCombinedSlabAndMarkup ()
        {
            if (null == this.TrimmedBitmap)
                return null;

            var combined = this.TrimmedBitmap.Clone ();
            if (null != this.MarkupBitmap)
                using (var graphics = Graphics.FromImage (combined))
                    graphics.DrawImage (this.MarkupBitmap, 0, 0, combined.Width, combined.Height);
            return combined;
        }

        protected internal bool SaveThumbnail ()
        {
            var thumbnail = this.BuildThumbnail ();
            if (null == thumbnail)
                return true;

            using (thumbnail)
            {
                var saved = this.SaveImageJpgPng (StorageProvider.GetResourcePath (this.StoragePath, this.StoragePathExtraData) + ".thumbnail.jpg", thumbnail, out ulong digest);
                if (saved)
                    this.Checksum.Thumbnail = digest;
                return saved;
            }
        }

        /// <summary>
        /// Saves the images, trace, marks, slabtributes and thumbnail, and then the row.
        /// </summary>
        public void SaveAllData ()
        {
            if (this.Save (false, null))
                using (var db = new GallevanDBDataContext ())
                {
                    if (db.Slabs.Any (s => s.SlabID == this.SlabID))
                        db.Entry (this).State = System.Data.Entity.EntityState.Modified;
                    else
                        db.Slabs.Add (this);
                    db.SaveChanges ();
                }
        }

        /// <summary>
        /// The source cut to the bounds of the traced outlines; trimmedOrigin is where the cut
        /// starts in the source.
        /// </summary>
        protected EditableBitmap GetTrimmedBitmap (EditableBitmap source, Color backgroundColor, List<List<Point>> bitmapTrace, out Point trimmedOrigin)
        {
            var trimmed = source.Clone ();
            trimmed.DefaultBackgroundColor = backgroundColor;
            trimmed.TrimByBounds (bitmapTrace, backgroundColor, 0);
            trimmedOrigin = new Point (trimmed.TrimmingMinx, trimmed.TrimmingMiny);
            return trimmed;
        }

        /// <summary>
        /// One contour for each traced polygon.
        /// </summary>
        private List<Contour> BuildTracedContours ()
        {
            return (this.Trace ?? new List<List<BasicPoint>> ()).Select (polygon => new Contour (polygon.Select ((p, i) => (IBasicGeometry)new BasicLine (p, polygon[(i + 1) % polygon.Count])).ToList ())).ToList ();
        }
    }

    /// <summary>
    /// The traced outline of a slab: closed polygons, in millimetres.
    /// </summary>
    public class SlabBoundary
    {
        public SlabBoundary (List<List<BasicPoint>> polygons)
        {
            this.Polygons = polygons;
        }

        public List<List<BasicPoint>> Polygons { get; }

        public static implicit operator SlabBoundary (List<List<BasicPoint>> polygons)
        {
            return null == polygons ? null : new SlabBoundary (polygons);
        }

        /// <summary>
        /// The polygons as areas.
        /// </summary>
        public BasicL2D Outline => new BasicL2D (this.Polygons);

        /// <summary>
        /// The polygons for point-in-outline tests, in millimetres.
        /// </summary>
        public BasicL2D PathsAtMillimeterResolution => this.Outline;

        /// <summary>
        /// The enclosed area, square millimetres turned into square metres.
        /// </summary>
        public UnitArea<Meter> CalculateArea ()
        {
            return new UnitArea<Meter> (this.Outline.Area / 1e6);
        }
    }

    /// <summary>
    /// The checksums of a slab's saved files.
    /// </summary>
    public class SlabChecksums
    {
        public ulong Image { get; set; }

        public ulong Thumbnail { get; set; }

        public ulong Markup { get; set; }

        /// <summary>
        /// The extension of the file checksummed last, and whether a checksum is to be taken.
        /// </summary>
        public string Selector { get; set; }

        public bool Generate { get; set; }
    }

    /// <summary>
    /// Where the slabs' files are kept: the slab data folder of the current connection.
    /// </summary>
    public static class StorageProvider
    {
        private static string Root => PublicSettings.CurrentConnection?.SlabDataDir ?? string.Empty;

        public static string GetResourcePath (string name)
        {
            return Path.Combine (Root, name);
        }

        /// <summary>
        /// A file in a folder; a relative folder is taken under the slab data folder.
        /// </summary>
        public static string GetResourcePath (string folder, string name)
        {
            return Path.Combine (Root, folder ?? string.Empty, name ?? string.Empty);
        }

        public static void DeleteResource (string name)
        {
            var path = GetResourcePath (name);
            if (File.Exists (path))
                File.Delete (path);
        }

        /// <summary>
        /// Writes the data to the file of that path and extension. The checksum is that of the
        /// file the data replaces, which the caller took before the write.
        /// </summary>
        public static void Write (string path, string extension, ulong checksum, MemoryStream data)
        {
            File.WriteAllBytes (GetResourcePath (path) + extension, data.ToArray ());
        }
    }

    /// <summary>
    /// Number conversions of stored slabtribute values.
    /// </summary>
    public static class SlabtributeMath
    {
        /// <summary>
        /// A whole-number slabtribute as a double. No slabtribute type stores its numbers scaled,
        /// so the value is kept as it is.
        /// </summary>
        public static double ConvertToDouble (long value, string enumType)
        {
            return value;
        }
    }

    /// <summary>
    /// Names and values the slab data uses.
    /// </summary>
    public static class SM
    {
        public static class Slab
        {
            public enum Calibration_Status
            {
                UNCALIBRATED,
                CALIBRATED,
                CALIBRATED_TRACED
            }

            public static class Slab_Attribute
            {
                /// <summary>
                /// The slabtribute that holds the location marks, serialized.
                /// </summary>
                public const string LOC_MARKUP_COORDINATES = "LOC_MARKUP_COORDINATES";
            }
        }
    }
}
