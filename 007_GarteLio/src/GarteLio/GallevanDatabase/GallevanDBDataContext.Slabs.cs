using System;
using System.Data.Entity;

namespace GarteLio.GallevanDatabase
{
    public partial class GallevanDBDataContext
    {
        /// <summary>
        /// Which scans saw which slab (Inventory.ScanSlab).
        /// </summary>
        public virtual DbSet<ScanSlab> Scan_Slabs { get; set; }

        /// <summary>
        /// The files beside a slab's image that hold its slabtributes, besides the .slabtributes file.
        /// </summary>
        public static readonly string[] SlabtributesExtensions = { "Slabtributes.json" };

        /// <summary>
        /// The part of a calibrated image's file name that names the calibration it was made with.
        /// </summary>
        public static string CalibrationExtension2020(Calibration calibration)
        {
            return calibration == null ? string.Empty : "_" + calibration.CalibrationID.ToString("N");
        }

        /// <summary>
        /// Writes an entity's changed values back through the context, leaving its row in place;
        /// returns the number of rows written.
        /// </summary>
        public int ViewUpdate(string view, Type entityType, object entity)
        {
            Entry(entity).State = EntityState.Modified;
            return SaveChanges();
        }

        /// <summary>
        /// A new calibration, stored at once so that it can be looked up by its ID.
        /// </summary>
        public Calibration CreateCalibration()
        {
            var calibration = new Calibration { CalibrationID = Guid.NewGuid(), Timestamp = DateTime.Now };
            Calibrations.Add(calibration);
            SaveChanges();
            return calibration;
        }
    }
}
