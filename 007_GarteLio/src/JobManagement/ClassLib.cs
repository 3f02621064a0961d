using System.Drawing;

namespace ClassLib
{
    /// <summary>
    /// Button captions shared by the job management dialogs.
    /// </summary>
    public static class Properties
    {
        public const string Close = "Close";
        public const string Cancel = "Cancel";
    }
}

namespace JobManagement
{
    /// <summary>
    /// Display options of the job management dialogs.
    /// </summary>
    internal static class Options
    {
        public static Color FormBackColor => SystemColors.Control;
    }
}
