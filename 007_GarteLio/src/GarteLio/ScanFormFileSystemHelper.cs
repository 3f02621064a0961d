namespace GallevanCommands
{
    /// <summary>
    /// The scan choices form hands this to its choice management; the choices of this version are
    /// scanned from the database alone, so it holds nothing yet.
    /// </summary>
    public class ScanFormFileSystemHelper
    {
    }
}
