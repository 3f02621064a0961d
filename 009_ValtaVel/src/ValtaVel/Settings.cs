using System.Globalization;

namespace ValtaVel
{
    /// <summary>
    /// Display settings of the views. Internal, so it does not clash with the programs' own
    /// Properties.Settings classes.
    /// </summary>
    internal static class Settings
    {
        /// <summary>
        /// A metric length (millimetres) as text, with " mm" after it when withUnits.
        /// </summary>
        public static string StringFormatMetric(double millimeters, bool withUnits)
        {
            return millimeters.ToString("0.###", CultureInfo.InvariantCulture) + (withUnits ? " mm" : "");
        }
    }
}
