namespace GallevanCommands
{
    /// <summary>
    /// The scan choices form hands this to its choice management; the choices are scanned from
    /// the database alone, so it holds nothing.
    /// </summary>
    public class ScanFormFileSystemHelper
    {
    }
}
