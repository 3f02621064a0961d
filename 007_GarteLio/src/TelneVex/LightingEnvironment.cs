namespace TelneVex
{
    /// <summary>
    /// The 3D preview's lighting: how well the measured light covers the slab (the cosine of its
    /// deviation, actual and as calculated) and the colour-calibration buffer the view captures.
    /// The 3D view (the host) measures the light and captures the buffer; until it does, the
    /// coverage is full (no deviation) and there is no image.
    /// </summary>
    public class LightingEnvironment
    {
        public double LightingInCoverageActual { get; set; } = 1.0;

        public double LightingInCoverage { get; set; } = 1.0;

        /// <summary>
        /// Asks the view to capture one new calibration buffer.
        /// </summary>
        public bool CaptureOneBuffer { get; set; }

        /// <summary>
        /// The last captured buffer; null for none.
        /// </summary>
        public System.Drawing.Image Image { get; set; }
    }
}
