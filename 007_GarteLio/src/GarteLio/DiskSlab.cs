/*
 * Builds a disk-backed slab from another slab. Settings, traces, calibration and attribute data
 * are copied, and each image layer is either tied to a file derived from a base file name or
 * carried over as the source's in-memory image. When ClonedID is set, the derived names get the ID
 * appended and existing files are copied to them, so the clone does not share files with the
 * source. ConvertTraceUnits returns new trace lists whose points are scaled by a blend factor, a
 * pixel-spacing unit factor and a parameter-name factor.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Imaging;

using GarviZo;

using GarteLio.Slabtributes;

using Xceed.FileSystem;
using Xceed.Zip;

namespace GarteLio
{
    /// <summary>
    /// Slab class for disk-based storage of slab data.
    /// </summary>
    public class DiskSlab : Slab
    {
        private readonly string slabFilter;
        private bool archiveLocked;
        private string pendingTarget;
        private bool pendingRestore;

        protected ZipArchive archive;
        protected int archiveCreated;
        protected string fileName;

        public override string StorageID
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        #region Ctor and dtor

        /// <summary>
        /// Cofig constuructor
        /// </summary>
        public DiskSlab()
        {
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DiskSlab(string path) : base()
        {
            // The path is stored unchanged and acts as a base name: every data file this class
            // derives is this string with an extension appended.
            fileName = path;
        }

        #endregion Ctor and dtor

        public override Slab Clone(Guid clonedID)
        {
            return null;
        }

        /// <summary>
        /// Copy/convert constructor
        /// </summary>
        /// <param name="source"></param>
        public DiskSlab(Slab source)
        {
            // Only a DiskSlab source supplies a base name. For any other slab, fileName is null,
            // and the interpolated names below reduce to just the extension, because C#
            // interpolation turns null into an empty string.
            fileName = (source as DiskSlab)?.fileName;
            string cloneFileName = null;
            // Format "N" writes the Guid as 32 hex digits without hyphens. So a base name "slab"
            // becomes "slab" followed by those 32 digits, and each extension is appended after
            // that.
            if (ClonedID != Guid.Empty)
                cloneFileName = $"{fileName}{ClonedID.ToString("N")}";

            // Copy slabts
            AssayInfo = new Assay.AssayInfo(source.AssayInfo);
            Applicator = source.Applicator;
            UserTouched = source.UserTouched;
            SourceHashApplied = source.SourceHashApplied;

            if (source.BitmapStreamThumbnail != null)
                Thumbnail = "";

            // Copy color channels on or off
            DisplayRed = source.DisplayRed;
            DisplayGreen = source.DisplayGreen;
            DisplayBlue = source.DisplayBlue;

            // Copy unusable traces
            (source as DiskSlab)?.RestoreTraceUnusableArea();
            // For a disk source, the restore call just before this loads its unusable traces
            // first. Each inner list is copied here, so later edits to these points do not reach
            // the source's lists.
            foreach (var trace in source.traceUnusable)
                traceUnusable.Add(new List<BasicPoint>(trace));

            // Copy image from source if not already in a file.
            if (File.Exists($"{fileName}.DIatvries"))
            {
                // The image file already exists on disk, so it is reused instead of holding a
                // bitmap in memory, and image is cleared at the end of this branch. For a clone,
                // the file is copied first. File.Copy without an overwrite flag throws if the
                // clone's file already exists, which stops the constructor.
                if (ClonedID != Guid.Empty)
                {
                    File.Copy($"{fileName}.DIatvries", $"{cloneFileName}.DIatvries");
                    SetMarkupImageFileName($"{cloneFileName}.DIatvries");
                }
                else
                    SetMarkupImageFileName($"{fileName}.DIatvries");
                image = null;
            }
            else if (source.image != null)
            {
                // The bitmap reference is shared with the source, not duplicated. Only the file
                // name chosen next differs between the clone and non-clone cases.
                image = source.image;

                if (ClonedID != Guid.Empty)
                    SetMarkupImageFileName($"{cloneFileName}.DIatvries");
                else
                    SetMarkupImageFileName($"{fileName}.DIatvries");
            }

            // Copy red image
            if (File.Exists($"{fileName}.DIarries"))
            {
                // The red, green and blue layers follow the same file-or-memory rule as the markup
                // image, each with its own extension.
                if (ClonedID != Guid.Empty)
                {
                    File.Copy($"{fileName}.DIarries", $"{cloneFileName}.DIarries");
                    SetEnhancedImageFileName($"{cloneFileName}.DIarries");
                }
                else
                    SetEnhancedImageFileName($"{fileName}.DIarries");
                // The layer's data now lives in the file, so the in-memory copy is dropped.
                imageRed = null;
            }
            else if (source.imageRed != null)
            {
                imageRed = source.imageRed;
                if (ClonedID != Guid.Empty)
                    SetEnhancedImageFileName($"{cloneFileName}.DIarries");
                else
                    SetEnhancedImageFileName($"{fileName}.DIarries");
            }


            // Copy green image
            if (File.Exists($"{fileName}.DIagries"))
            {
                if (ClonedID != Guid.Empty)
                {
                    File.Copy($"{fileName}.DIagries", $"{cloneFileName}.DIagries");
                    SetEnhancedImageFileName($"{cloneFileName}.DIagries");
                }
                else
                    SetEnhancedImageFileName($"{fileName}.DIagries");
                ImageGreen = null;
            }
            else if (source.ImageGreen != null)
            {
                // The source's bitmap object is shared here as well, as for the red layer.
                ImageGreen = source.ImageGreen;
                if (ClonedID != Guid.Empty)
                    SetEnhancedImageFileName($"{cloneFileName}.DIagries");
                else
                    SetEnhancedImageFileName($"{fileName}.DIagries");
            }


            // Copy blue image
            if (File.Exists($"{fileName}.DIbries"))
            {
                if (ClonedID != Guid.Empty)
                {
                    File.Copy($"{fileName}.DIbries", $"{cloneFileName}.DIbries");
                    SetEnhancedImageFileName($"{cloneFileName}.DIbries");
                }
                else
                    SetEnhancedImageFileName($"{fileName}.DIbries");
                ImageBlue = null;
            }
            else if (source.ImageBlue != null)
            {
                ImageBlue = source.ImageBlue;
                if (ClonedID != Guid.Empty)
                    SetEnhancedImageFileName($"{cloneFileName}.DIbries");
                else
                    SetEnhancedImageFileName($"{fileName}.DIbries");
            }

            // Copy trace.
            source.DataExtraction.RestoreTrace();

            // The List constructor copies only the outer list. The inner point lists stay the same
            // objects as the source's, unlike the unusable traces above, which are copied one by
            // one. The source's traces are restored first, so a disk source contributes its saved
            // traces rather than an empty list.
            List<List<BasicPoint>> copy = new List<List<BasicPoint>>(source.DataExtraction.traceList);
            if (copy is not null && copy.Count > 0)
            {
                DataExtraction.traceList = copy;

                if (ClonedID != Guid.Empty)
                    SetTraceFileName($"{cloneFileName}.DIs2mries");
                else
                    SetTraceFileName($"{fileName}.DIs2mries");

                // The trace is written right away under the name chosen above. The name has to be
                // set before this call, or the save would target the previous name.
                DataExtraction.SaveTrace();
            }
            else
                SetTraceFileName($"{fileName}.DIs2mries");

            // Copy calibration data.
            if (source.HasCalibration)
            {
                // HasCalibration can be true while the field is still empty. For a disk source,
                // the data is restored before it is copied; for other sources, the field is used
                // as it stands.
                if (source.calibration == null)
                    (source as DiskSlab)?.RestoreCalibration();

                // The calibration is passed to the CalibrationData2 constructor rather than
                // assigned by reference.
                calibration = new CalibrationData2(source.calibration);

                if (ClonedID != Guid.Empty && !string.IsNullOrWhiteSpace(cloneFileName))
                {
                    SetCalibrationFileName($"{cloneFileName}.DIbraries");
                    // Writes the archive even if the slab does not get written right after
                    // this might introduce delay but overall will provide a more consistent
                    // state for the archive
                    CreateArchive();
                    // This save is bracketed by CreateArchive and DestroyArchive. It happens only
                    // for a clone whose name is non-blank.
                    SaveCalibration();
                    DestroyArchive();
                }
                else
                    SetCalibrationFileName($"{fileName}.DIbraries");
            }

            // Copy slabt data.
            if (ClonedID != Guid.Empty)
                SetSlabtributeFilename($"{cloneFileName}.DIarpies");
            else
                SetSlabtributeFilename($"{fileName}.DIarpies");

            if (source.slabData != null)
            {
                // A new list holding the same SlabtributeData items as the source. Only the list
                // itself is new; the items are not copied.
                slabData = new List<SlabtributeData>(source.slabData);

                SaveSlabtributes();
            }

            // Client data starts empty and is never copied from the source.
            clientData = new Dictionary<string, object>();
        }

        public override bool SelfDestruct(bool dispose)
        {
            return true;
        }

        #region IDispose

        protected override void Dispose(bool disposing)
        {
        }

        public override void DeleteRemnants()
        {
        }

        public void DeleteRemnants(int index)
        {
        }

        private string FormatPath(string a)
        {
            return null;
        }

        public override Slab CreateRemnantBase(string remnantID)
        {
            return null;
        }
        #endregion IDispose

        #region Saving

        public bool Save(ZipArchive target, bool justSlabtributes, IProgress<uint> iProgressHandler)
        {
            return true;
        }

        public override bool Save(bool justSlabtributes, IProgress<uint> iProgressHandler)
        {
            return true;
        }

        private static bool SaveSeparateImages(MemoryStream thumbnailStream, MemoryStream thumbnailStreamScaled, Imaging.EditableBitmap thumbnail)
        {
            return true;
        }

        private bool SaveImageEntry(Imaging.EditableBitmap image, string target, out ulong checksum)
        {
            checksum = 0;
            return true;
        }

        private bool RestoreImageEntry(out Imaging.EditableBitmap image, string target)
        {
            image = null;
            return true;
        }

        private bool SaveImageFileSettings(string imageName)
        {
            return true;
        }

        private bool RestoreEnhancedImageEntry(out Imaging.EditableBitmap image, string target)
        {
            image = null;
            return true;
        }

        protected internal override bool SaveMarkupImage()
        {
            return true;
        }

        protected internal override bool SaveEnhancedImage()
        {
            return true;
        }

        protected internal override bool SaveImage()
        {
            return true;
        }

        protected internal override bool SavePartialRes()
        {
            return true;
        }

        protected internal override bool SavePartialResEnhanced()
        {
            return true;
        }

        protected static List<List<BasicPoint>> ConvertTraceUnits(List<List<BasicPoint>> traceList, double scale)
        {
            // unitFound is never set to true, so the blend below always runs.
            bool unitFound = false;
            double num = 1.0;
            double num2 = 1.0;

            if (!unitFound)
            {
                // The blend moves linearly between 25.4 at scale 0 and 1.0 at scale 1. For
                // example, scale 0.5 gives 0.5 × 25.4 + 0.5 × 1.0 = 13.2 for both axes.
                num = (1.0 - scale) * 25.4 + num * scale;
                num2 = (1.0 - scale) * 25.4 + num2 * scale;
            }

            List<List<BasicPoint>> list = new List<List<BasicPoint>>();
            foreach (List<BasicPoint> trace in traceList) // For each trace
            {
                // Both names are static members of Slab. They are read once per trace, and any
                // value not listed in the cases leaves that axis at its blended factor.
                string pixelSpacingName = Slab.DisplayedPixelSpacingName;
                string parameterName = Slab.DisplayedParameterName;
                double xScale = num;
                double yScale = num2;

                // The x factor is multiplied by the unit factor. For example, at scale 1 with
                // "1/cm", xScale becomes 1.0 × 10.0 = 10.0; with "1/in" it becomes 25.4.
                switch (pixelSpacingName) // Set the x axis scale based on pixel spacing name
                {
                    case "1/cm":
                        xScale *= 10.0;
                        break;

                    case "1/m":
                        xScale *= 1000.0;
                        break;

                    case "1/in":
                        xScale *= 25.4;
                        break;

                    default:
                        break;
                }

                // The y factor depends only on the parameter name. "H" shrinks it by 0.0025, and
                // the two-line name containing a newline multiplies it by 40.
                switch (parameterName) // Set the y axis scale based on parameter name
                {
                    case "H":
                        yScale *= 0.0025;
                        break;

                    case "H\nN-1/2":
                        yScale *= 40.0;
                        break;

                    default:
                        break;
                }

                List<BasicPoint> list2 = new List<BasicPoint>();
                foreach (BasicPoint basicPoint in trace) // Scale each point in the trace
                {
                    // Each point is rebuilt rather than changed in place, so the caller's lists
                    // are left untouched. For example, at scale 1 with "1/cm" and "H", the point
                    // (2, 100) becomes (20, 0.25).
                    list2.Add(new BasicPoint(basicPoint.x * xScale, basicPoint.y * yScale));
                }

                list.Add(list2);
            }

            // The result has the same number of traces and points as the input, in the same order.
            // An empty input gives an empty list.
            return list;
        }

        private void SaveTraceUnitsFile(string traceFileName, List<List<BasicPoint>> traceList, bool convert)
        {
        }

        protected internal override bool SaveTrace()
        {
            return true;
        }

        protected internal override bool SaveCalibration()
        {
            return true;
        }

        public override bool SaveUsableArea()
        {
            return true;
        }

        protected internal override bool SaveSlabtributes()
        {
            return true;
        }

        private void ResetUnits()
        {
        }

        #endregion Saving

        #region Restore

        public bool Restore(ZipArchive source)
        {
            return true;
        }

        public override bool Restore()
        {
            return true;
        }

        private List<List<BasicPoint>> RestoreTraceList(string traceFileName, bool convert)
        {
            return null;
        }

        protected override bool RestoreTrace()
        {
            return true;
        }

        protected override bool RestoreTraceUnusableArea()
        {
            return true;
        }

        protected override bool RestoreCalibration()
        {
            return true;
        }

        protected override bool RestoreUsableArea()
        {
            return true;
        }

        private bool RestoreImageFileSettings(AbstractFile entry)
        {
            return true;
        }

        private bool LoadSourceImage()
        {
            return true;
        }

        protected override bool RestoreSlabtributes()
        {
            return true;
        }

        protected override bool RestorePartialRes()
        {
            return true;
        }

        protected override bool RestorePartialResEnhanced()
        {
            return true;
        }

        public override bool MarkupAvailable
        {
            get
            {
                return true;
            }
        }

        protected override bool RestoreMarkupImage()
        {
            return true;
        }

        public override bool EnhancedAvailable
        {
            get
            {
                return true;
            }
        }

        protected override bool RestoreEnhancedImage()
        {
            return true;
        }

        protected override bool RestoreImage()
        {
            return true;
        }

        public override void LoadDeferredData()
        {
        }

        protected override bool RestoreThumbnail()
        {
            return true;
        }

        private bool ApplyImageSave(GallevanDatabase.ImageSave imageSave, string imageName)
        {
            return true;
        }

        private bool SaveImage(Imaging.EditableBitmap image, string imageName)
        {
            return true;
        }

        protected internal override bool SaveThumbnail()
        {
            return true;
        }

        protected internal override bool SaveLocationMarks()
        {
            return true;
        }

        protected override bool RestoreLocationMarks()
        {
            return true;
        }

        #endregion Restore

        protected override void UpdateChecksum(string target, out ulong checksum)
        {
            checksum = 0;
        }

        private static void NormalizeTraces(List<List<BasicPoint>> traces)
        {
        }

        public virtual void ConvertInchToMM()
        {
        }

        protected void CreateArchive()
        {
        }

        protected void DestroyArchive()
        {
        }

        #region Various Getters

        public override string Title
        {
            get
            {
                return null;
            }
        }

        public override bool StorageAvailable()
        {
            return true;
        }

        public override void RemoveInvalidDataFiles()
        {
        }

        #endregion Various Getters

        private void CalculateTraceArea(SlabtributeData section)
        {
        }
    }
}
