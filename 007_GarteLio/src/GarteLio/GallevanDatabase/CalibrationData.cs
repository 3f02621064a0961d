using GarteLio.Calibration.Models.DTO;
using ObtaNor.GarteLio.Calibration.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteLio.GallevanDatabase
{
    //This class just holds the byte data for the actual calibration settings data.
    //The actual calibration settings are in a class that can be serialized
    public sealed class CalibrationData : IDisposable
    {
        /// <summary>
        /// Primary key of the stored calibration record.
        /// </summary>
        [Key]
        public Guid CalibrationID { get; set; }
        /// <summary>
        /// Only this byte array is persisted; it holds the serialized calibration settings, kept in
        /// the Stuff field.
        /// </summary>
        public byte[] Data
        {
            get { return this.Stuff;  }
            set { this.Stuff = value; }
        }
        public void Dispose()
        {
            this.CalibrationsDisposed = true;
        }
        public bool Disposed
        {
            get { return CalibrationsDisposed;}
        }
        private bool CalibrationsDisposed = true;
        private void MyDispose(bool disposing)
        {

        }

        /// <summary>
        /// The NotMapped properties are never written to the database; only Data is stored.
        /// </summary>
        [NotMapped]
        public ScannerImagingEngineCalibrationDto DeserializedScanner { get; set; }
        [NotMapped]
        public D2CalibrationDto DeserializedD2Scanner { get; set; }
        [NotMapped]
        public CalibrationData2 Deserialized { get; set; }
        /// <summary>
        /// The photos the calibration was made from; Calibration.ToString counts them (8 for a
        /// 2-sided calibration).
        /// </summary>
        [NotMapped]
        public System.Collections.Generic.List<string> Images { get; set; } = new System.Collections.Generic.List<string>();

        private byte[] Stuff = null;
        private void MyInit()
        {
        }
    }
}
