namespace GalviNia
{
    using System;

    /// <summary>
    /// Camera settings that take priority over the values recorded in an image's metadata. Each
    /// setting has its own backing field.
    /// </summary>
    public class ForcedEXIFData
    {
        /// <summary>
        /// Compression setting override.
        /// </summary>
        private string compression;
        /// <summary>
        /// Focal length override.
        /// </summary>
        private Double focalLength;
        /// <summary>
        /// Serial number override.
        /// </summary>
        private string serialNumber;
        /// <summary>
        /// Camera model override.
        /// </summary>
        private string camera;
        /// <summary>
        /// Unsigned, so a negative ISO cannot be stored.
        /// </summary>
        private UInt32 iso;
        /// <summary>
        /// Aperture override.
        /// </summary>
        private Double aperture;
        /// <summary>
        /// Shutter speed override.
        /// </summary>
        private Double shutterSpeed;
        /// <summary>
        /// Stored as text rather than as a numeric code.
        /// </summary>
        private string whiteBalance;
        /// <summary>
        /// Signed, because a white balance shift can go either way along the A/B axis.
        /// </summary>
        private Int32 whiteBalanceShiftAB;
        /// <summary>
        /// Signed, because a white balance shift can go either way along the G/M axis.
        /// </summary>
        private Int32 whiteBalanceShiftGM;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ForcedEXIFData()
        {
        }

        /// <summary>
        /// Builds the overrides starting from values already read from an image.
        /// </summary>
        public ForcedEXIFData(SimpleEXIFData exif)
        {
        }


        public string Compression
        {
            get { return compression; }
            set { compression = value; }
        }

        public Double FocalLength
        {
            get { return focalLength; }
            set { focalLength = value; }
        }

        public String SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public String Camera
        {
            get { return camera; }
            set { camera = value; }
        }

        /// <summary>
        /// Range check shared by the validity properties below.
        /// </summary>
        private static Boolean IsInRange(Double a, Double b, Double c)
        {
            // a lies between b and c, both included
            return a >= b && a <= c;
        }

        public UInt32 ISO
        {
            get { return iso; }
            set { iso = value; }
        }

        public Double Aperture
        {
            get { return aperture; }
            set { aperture = value; }
        }

        /// <summary>
        /// Lets callers ask whether the shutter speed is usable before reading it.
        /// </summary>
        public Boolean ShutterSpeedValid
        {
            // from 1/8000 s to 30 s
            get { return IsInRange(shutterSpeed, 1.0 / 8000, 30); }
        }

        public Double ShutterSpeed
        {
            get { return shutterSpeed; }
            set { shutterSpeed = value; }
        }

        /// <summary>
        /// Lets callers ask whether the white balance is usable before reading it.
        /// </summary>
        public Boolean WhiteBalanceValid
        {
            get { return !String.IsNullOrEmpty(whiteBalance); }
        }

        public String WhiteBalance
        {
            get { return whiteBalance; }
            set { whiteBalance = value; }
        }

        /// <summary>
        /// Lets callers ask whether the A/B shift is usable before reading it.
        /// </summary>
        public Boolean WhiteBalanceShiftABValid
        {
            // the camera shifts white balance by up to nine steps either way
            get { return IsInRange(whiteBalanceShiftAB, -9, 9); }
        }

        public Int32 WhiteBalanceShiftAB
        {
            get { return whiteBalanceShiftAB; }
            set { whiteBalanceShiftAB = value; }
        }

        /// <summary>
        /// Lets callers ask whether the G/M shift is usable before reading it.
        /// </summary>
        public Boolean WhiteBalanceShiftGMValid
        {
            get { return IsInRange(whiteBalanceShiftGM, -9, 9); }
        }

        public Int32 WhiteBalanceShiftGM
        {
            get { return whiteBalanceShiftGM; }
            set { whiteBalanceShiftGM = value; }
        }

        /// <summary>
        /// Name of the shot; the saved photo files are named after it.
        /// </summary>
        public String Shot { get; set; }

        /// <summary>
        /// The photo keeps its full size: it is saved only as a jumbo (.JMB) file.
        /// </summary>
        public Boolean KeepImageSize { get; set; }

    }
}
