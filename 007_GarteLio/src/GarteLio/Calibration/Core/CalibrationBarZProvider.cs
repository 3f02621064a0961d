using System;
using GarteLio.Calibration.ImageProcessing;

namespace GarteLio.Calibration.Core
{
    /// <summary>
    /// A deterministic, immutable PixelZ provider built from a calibration-bar snapshot.
    /// </summary>
    public class CalibrationBarZProvider : IZProvider
    {
        private readonly short defaultZ;
        private readonly float topBarStart;
        private readonly float topBarEnd;
        private readonly float topPlaneZ;

        public CalibrationBarZProvider(float defaultZ, float topBarStart, float topBarEnd, float topPlaneZ, float bottomBarEnd, float bottomPlaneZ)
        {
            // The default is rounded to a short once here, so out-of-bar lookups return it
            // unchanged.
            this.defaultZ = (short)Math.Round(defaultZ);
            this.topBarStart = topBarStart;
            this.topBarEnd = topBarEnd;
            this.topPlaneZ = topPlaneZ;
        }

        /// <summary>
        /// Inside the bar, Z falls linearly from topPlaneZ at topBarStart to 0 at topBarEnd, e.g.
        /// start 0, end 100, plane 10, x 20 gives 8.
        /// </summary>
        public short GetTz(int finalX, int finalY)
        {
            // Return defaultZ if not within bar bounds
            if (finalX < topBarStart || finalX > topBarEnd)
            {
                return defaultZ;
            }

            // Equal bar bounds would divide by zero below, so the whole plane Z is returned
            // instead.
            if (topBarEnd == topBarStart)
            {
                return (short)Math.Round(topPlaneZ);
            }

            // If we're inside the top bar, return its Z.
            return (short)Math.Round(((topBarEnd - finalX) / (topBarEnd - topBarStart)) * topPlaneZ);
        }
    }
}
