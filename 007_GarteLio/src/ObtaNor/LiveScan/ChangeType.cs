/*
 * Live-scan outcomes: not scanned, no change, location changes, unexpected, unknown.
 */
#pragma warning disable 1591

namespace ObtaNor.LiveScan
{
    public enum ChangeType
    {
        NotScanned, NoChange, LocationChanged, Unexpected, Unknown, Location
    }
}
