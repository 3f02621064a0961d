/*
 * Holds a calibration row for Entity Framework together with the calibration set-up screens'
 * in-memory view of it. Background images live as files under the data directory.
 * GetRotationString builds a name suffix, and the SetBackgroundImage overloads pass through a Save
 * builder into one private method that writes the file through FileHelper. GetBackgroundImage and
 * RemoveBackgroundImage look the file up under a path built the same way. NotMapped members such
 * as offsets, image and transform exist only in memory, and three of them raise change
 * notifications through BindableBase.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using PelleVio;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Linq;
using System.Data.Sql;
using System.Drawing;
using System.IO;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// BindableBase supplies SetProperty. Only MachineConfig, OffsetX and OffsetY notify listeners,
    /// and the auto-properties do not.
    /// </summary>
    public class Calibration : Prism.Mvvm.BindableBase
    {
        [StringLength(64)]
        public string Name { get; set; }
        public bool Inactive { get; set; } = false;
        public Guid CalibrationID { get; set; }

        [Column(TypeName = "date")]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Null when the calibration belongs to no photostation; ToString then leaves out the
        /// station name.
        /// </summary>
        public Guid? PhotostationUID { get; set; }

        /// <summary>
        /// The database assigns this number on insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int BarcodeID { get; set; }

        [NotMapped]
        public ValtaVel.MillimetersPerPixel PixelScale { get; set; }
        [NotMapped]
        public PointF LocalOrigin { get; set; }

        [ForeignKey("PhotostationUID")]
        public virtual Photostation? Photostation { get; set; }

        /// <summary>
        /// The calibration's own ID serves as the foreign key, so the data row shares its key.
        /// </summary>
        [ForeignKey("CalibrationID")]
        public virtual CalibrationData CalibrationData { get; set; }

        /// <summary>
        /// What the calibration targets; Photostation.BackgroundCalibration picks the Background ones.
        /// </summary>
        public enum targetTypes
        {
            Background
        }

        /// <summary>
        /// Not a column of the Calibrations table, so a loaded calibration targets the background.
        /// </summary>
        [NotMapped]
        public targetTypes TargetType { get; set; }


        public Calibration()
        {
        }

        #region Non-database Properties

        /// <summary>
        /// Slabs has no NotMapped attribute, so Entity Framework treats it as a navigation
        /// collection despite the region name.
        /// </summary>
        private ICollection<Slab> _slabs;

        public virtual ICollection<Slab> Slabs
        {
            get { return _slabs; }
            set { _slabs = value; }
        }
        [NotMapped]
        public string DisplayName => this.ToString();
        #endregion

        public Calibration InvalidateAndBuildReplacement(FileHelper helper,string dataDirectory)
        {
            return null;
        }


        #region Object Members

        /// <summary>
        /// A set Name always wins. Otherwise the result joins an unpadded year.month.day, the
        /// photostation name in parentheses when there is one, and an image label with no space
        /// before it. For example, 3 images give "3 images" and 8 give "2-sided". This needs
        /// CalibrationData and its Images loaded.
        /// </summary>
        public override string ToString()
        {
            var date = this.Timestamp;
            var photostation = this.Photostation;
            

            if (this.Name is not null)
            {
                return this.Name;
            }
            string imgs= (CalibrationData.Images.Count()==8)?"2-sided":CalibrationData.Images.Count().ToString()+" images";
            if (photostation != null)
            {
                return $"[{date.Year}.{date.Month}.{date.Day}] ({photostation.Name})"+imgs;
            }
            else
            {
                return $"[{date.Year}.{date.Month}.{date.Day}]"+imgs;
            }
        }

        #endregion


        #region Static Members

        /// <summary>
        /// rotated and mask give "_Rotated_Mask", mask alone gives "_Mask", and neither gives an
        /// empty suffix.
        /// </summary>
        private string GetRotationString(bool rotated,bool mask=false)
        {
            string imageRotatedType = "";
            if (rotated)
            {
                imageRotatedType = "_Rotated";
            }
            if (mask)
            {
                imageRotatedType += "_Mask";
            }
            return imageRotatedType;
        }

        /// <summary>
        /// Yields dataDirectory/Calibration/CalibrationImage_{id}{suffix}.jpg, or null when no file
        /// exists there.
        /// </summary>
        public string GetBackgroundImagePath(string dataDirectory, bool rotated,bool mask=false)
        {
            string imagePath= System.IO.Path.Combine(dataDirectory, "Calibration", $@"CalibrationImage_{this.CalibrationID}{GetRotationString(rotated, mask)}.jpg");
            if (File.Exists(imagePath))
                return imagePath;
            return null;
        }

        /// <summary>
        /// A fluent builder: every field starts null, and each setter returns the same instance for
        /// chaining.
        /// </summary>
        public class Save
        {
            public Guid? CleaningPipelineUID { get; set; }
            public string ImageSet { get; set; }
            public bool? Inactive { get; set; }
            public Imaging.EditableBitmap Image { get; set; }
            public bool? Rotated { get; set; }
            public bool? Mask { get; set; }

            public Save()
            {
                Inactive = null;
                CleaningPipelineUID = null;
                ImageSet = null;
                Image = null;
                Rotated = null;
                Mask = null;
            }


            public Save SetBackgroundData(Imaging.EditableBitmap data)
            {
                Image = data;

                return this;
            }
        
            public Save SetIsRotated( bool? rotated)
            {
                this.Rotated = rotated;
                return this;
            }
        }

        public bool SetBackgroundImage(System.Drawing.Bitmap image, FileHelper helper, string dataDirectory, bool rotated,bool mask)
        {
            
            return SetBackgroundImage(new Imaging.EditableBitmap(image), helper, dataDirectory, rotated, mask);
        }

        /// <summary>
        /// Rotation goes both into the Save and as a parameter. The private overload reads the
        /// parameter, not Save.Rotated.
        /// </summary>
        public bool SetBackgroundImage(Imaging.EditableBitmap image, FileHelper helper, string dataDirectory, bool rotated, bool mask)
        {
           Save save = new Save()
                .SetBackgroundData(image)
                .SetIsRotated(rotated);
               return SetBackgroundImage(save, helper, dataDirectory,rotated,mask);
        }
        /// <summary>
        /// Writes a copy built from data.Image.bmp() rather than the caller's bitmap. The shown
        /// code returns true whenever SaveImage does not throw.
        /// </summary>
        private bool SetBackgroundImage(Save data, FileHelper helper, string dataDirectory, bool rotated,bool mask)
        {
            string path = System.IO.Path.Combine(dataDirectory, "Calibration", $@"CalibrationImage_{this.CalibrationID}{GetRotationString(rotated, mask)}.jpg");
            Imaging.EditableBitmap image = new Imaging.EditableBitmap(data.Image.bmp());
            Imaging.EditableBitmap newImage = null;
            if (mask == true)//converting to grescale will destroy the mask
            {
               newImage=image;
            }
            else { newImage = image.ToGrayscale(); }

            helper.SaveImage(newImage, path,System.Drawing.Imaging.ImageFormat.Tiff,"tif");
            return true;
        }

        /// <summary>
        /// Returns null when no file matches the name; otherwise it returns what helper.LoadImage
        /// reads.
        /// </summary>
        public Imaging.EditableBitmap? GetBackgroundImage(FileHelper helper, string dataDirectory, bool rotated, bool mask)
        {
            string path = GetBackgroundImagePath(dataDirectory, rotated,mask);

            if (path == null) { return null; }

            var bitmap=helper.LoadImage(path);

            return bitmap;
        }
        /// <summary>
        /// True only when a file existed and was deleted; false when there was nothing to remove.
        /// </summary>
        public bool RemoveBackgroundImage(FileHelper helper, string dataDirectory, bool rotated, bool mask)
        {
            string path = System.IO.Path.Combine(dataDirectory, "Calibration", $@"CalibrationImage_{this.CalibrationID}{GetRotationString(rotated, mask)}.jpg");
            if (File.Exists(path))
            {
                File.Delete(path);
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// The shift of the origin being previewed, in micrometres; not stored.
        /// </summary>
        [NotMapped]
        public PointF Offset { get; set; }

        // What the machine set-up screens read of a calibration. The table has no columns for these: they live in
        // memory only.

        [NotMapped]
        public Guid UID => CalibrationID;

        /// <summary>
        /// The calibration's ID and date under the names the machine set-up screens give them.
        /// </summary>
        [NotMapped]
        public Guid UIDGuid { get => CalibrationID; set => CalibrationID = value; }
        /// <summary>
        /// Timestamp is a SQL date column, so a time set here is lost once saved.
        /// </summary>
        [NotMapped]
        public DateTime CreatedUTC { get => Timestamp; set => Timestamp = value; }

        /// <summary>
        /// An inactive calibration: no slab takes it.
        /// </summary>
        [NotMapped]
        public bool IgnoreSlab => Inactive;

        /// <summary>
        /// The calibration's image and the transform from its pixels to millimetres.
        /// </summary>
        [NotMapped]
        public byte[] Image { get; set; }
        [NotMapped]
        public System.Windows.Media.Matrix ImageTransform { get; set; }

        /// <summary>
        /// The machine the calibration is for: its photostation's, unless set.
        /// </summary>
        [NotMapped]
        public MachineConfig MachineConfig
        {
            // A value set here takes precedence. Setting null falls back to the photostation's
            // config, and with no photostation either, the result is null.
            get => machineConfig ?? Photostation?.MachineConfig;
            set => SetProperty(ref machineConfig, value);
        }
        private MachineConfig machineConfig;

        /// <summary>
        /// The calibration's offset from the machine origin, in millimetres.
        /// </summary>
        [NotMapped]
        public decimal OffsetX { get => offsetX; set => SetProperty(ref offsetX, value); }
        /// <summary>
        /// Backing fields for the notifying offset properties.
        /// </summary>
        private decimal offsetX;

        [NotMapped]
        public decimal OffsetY { get => offsetY; set => SetProperty(ref offsetY, value); }
        private decimal offsetY;

        /// <summary>
        /// The slabs taken with this calibration.
        /// </summary>
        [NotMapped]
        public int TotalSlabsEffected => Slabs?.Count ?? 0;

        /// <summary>
        /// The photostations this calibration sets up: its own, with its slabs and offset.
        /// </summary>
        [NotMapped]
        public List<SetupPhotostation> SetupPhotostations => Photostation == null ? new List<SetupPhotostation>()
            : new List<SetupPhotostation> { new SetupPhotostation { PhotostationUID = Photostation.PhotostationID, SlabsEffected = TotalSlabsEffected, OffsetX = OffsetX, OffsetY = OffsetY } };
    }

    /// <summary>
    /// A photostation as a calibration sets it up: which one, the slabs taken there and its offset in millimetres.
    /// </summary>
    public class SetupPhotostation
    {
        /// <summary>
        /// Copied from Photostation.PhotostationID by Calibration.SetupPhotostations.
        /// </summary>
        public Guid PhotostationUID { get; set; }

        public int SlabsEffected { get; set; }

        public decimal OffsetX { get; set; }

        public decimal OffsetY { get; set; }
    }
}
