namespace ValtaVel
{
    /// <summary>
    /// State a SubRenderUnifiedBuffer keeps beside its offset and count; the members that would
    /// use it are hollow in this version, so it holds nothing yet.
    /// </summary>
    internal sealed class SubRenderHelper
    {
    }
}
