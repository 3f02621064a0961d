using System.Text.RegularExpressions;

namespace GarteLio
{
    /// <summary>
    /// Small rules the calibration panels share: captions from names, and the grid's line-count
    /// error.
    /// </summary>
    public static class FENDETOFoundationExtensions
    {
        /// <summary>
        /// "GoodExposure" becomes "Good Exposure": a space before each capital after a small letter.
        /// </summary>
        public static string SplitCamelCase(string text)
        {
            return Regex.Replace(text, "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>
        /// The rows and columns found do not make a whole grid.
        /// </summary>
        public static bool HasGridLineCountError(this FenreLor.Grid.GridStatus status)
        {
            return status == FenreLor.Grid.GridStatus.InconsistentRowsAndColums;
        }
    }
}
