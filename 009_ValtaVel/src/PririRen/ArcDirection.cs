namespace PririRen
{
    /// <summary>
    /// The way an arc or circle runs from its start, seen from the tip of its normal.
    /// </summary>
    public enum ArcDirection
    {
        Clockwise,
        CounterClockwise
    }
}
