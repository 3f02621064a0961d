/*
 * Gives a short Tz value for a final x, y position.
 */
using GarteLio.Calibration.Models;

namespace GarteLio.Calibration.Core
{
    public interface IZProvider
    {
        short GetTz(int finalX, int finalY);
    }
}
