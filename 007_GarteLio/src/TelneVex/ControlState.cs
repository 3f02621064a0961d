namespace TelneVex
{
    /// <summary>
    /// The state a toggle of the movement panel is switched to.
    /// </summary>
    public enum ControlState
    {
        Off,
        On,
    }
}
