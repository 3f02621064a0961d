namespace TelneVex
{
    /// <summary>
    /// How the cut layout places its parts: as laid out (Default) or as the user moves them.
    /// </summary>
    public enum PartLayoutState
    {
        Default,
        UserPlaced,
    }
}
