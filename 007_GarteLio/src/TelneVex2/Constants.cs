namespace TelneVex2
{
    using GarviZo;

    /// <summary>
    /// Constants of the movement panel's 3D preview.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Preview texture resolutions: full, or a quarter (the partial-resolution toggle).
        /// </summary>
        public const int FullRes = 1;

        public const int PartialRes = 4;

        /// <summary>
        /// The texture cache entry of the colour-calibration buffer.
        /// </summary>
        public const string calibrationBufferID = "CalibrationBuffer";

        /// <summary>
        /// The preview's material cache entries.
        /// </summary>
        public enum ID
        {
            Slab,
            Parts,
        }

        public static Measurement DegreeZero => new Measurement(0, UnitSelection.Angle);
    }
}
