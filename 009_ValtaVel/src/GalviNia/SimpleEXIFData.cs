namespace GalviNia
{
    /// <summary>
    /// The EXIF values of a photo that are checked against a camera calibration.
    /// </summary>
    public class SimpleEXIFData
    {
        public int ImageWidth { get; set; }

        public int ImageHeight { get; set; }

        public int BitsPerSample { get; set; }

        /// <summary>
        /// The shutter mode's name, as the calibration's ShutterMode prints it.
        /// </summary>
        public string ShutterMode { get; set; }
    }
}
