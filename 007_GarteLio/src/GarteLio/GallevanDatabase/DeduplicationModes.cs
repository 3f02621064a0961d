/*
 * Deduplication modes: operator, auto, overwrite, or photostation changed.
 */
#pragma warning disable 1591

namespace GarteLio.GallevanDatabase
{
    public enum DeduplicationModes
    {
        Operator,
        Auto,
        Overwrite,
        PhotostationChanged
    }
}
