/*
 * Returns the same encoded Z for every pixel position. The value is fixed at construction, either
 * from a raw encoded value or from a height placed between two plane heights.
 */
using System;
using GarteLio.Calibration.Models;

namespace GarteLio.Calibration.Core
{
    public class OneZProvider : IZProvider
    {
        private readonly short _tZ;
        public OneZProvider(float z, float topPlaneZ, float bottomPlaneZ)
        {
            // If the two planes are less than 0.001 apart, the top plane Z is encoded directly and
            // z is ignored.
            _tZ = Math.Abs(topPlaneZ - bottomPlaneZ) < 0.001f
                ? CalibrationSurfaceZEncoding.Encode(topPlaneZ)
                : SurfacePlaneProvider2.ToTz(z, topPlaneZ, bottomPlaneZ);
        }
        public OneZProvider(short tz)
        {
            _tZ = tz;
        }
        public short GetTz(int finalX, int finalY) => _tZ;
    }
}
