using System.Text.RegularExpressions;

namespace GarteLio.Systems
{
    /// <summary>
    /// What becomes of the contents (holes, cut-outs) of a shape found invalid on import.
    /// </summary>
    public enum InvalidShapeContentsPolicy
    {
        Keep,
        Discard
    }

    public static class InvalidShapeContentsPolicyExtensions
    {
        /// <summary>
        /// The policy's name in words, as the preferences list it.
        /// </summary>
        public static string AsDisplayString(this InvalidShapeContentsPolicy policy)
        {
            return Regex.Replace(policy.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }
    }

    /// <summary>
    /// The rules shapes are laid out by while the program runs (set from the preferences).
    /// </summary>
    public static class ShapeLayout
    {
        public static InvalidShapeContentsPolicy ContentsPolicy { get; set; } = InvalidShapeContentsPolicy.Keep;

        public static bool ValleyGeologicIsNegative { get; set; }
    }

    /// <summary>
    /// Flags of the shape editing tools.
    /// </summary>
    public static class Native
    {
        public static bool PaintBrushConsidersErrorsFixed { get; set; }
    }

    /// <summary>
    /// The machine's UDP listener; DebugIO traces what it sends and receives.
    /// </summary>
    public static class ChunkyAsynchronousSocketListener
    {
        public static bool DebugIO { get; set; }
    }
}

namespace GarteLio.Systems.Machine
{
    /// <summary>
    /// The machine move window; shouldPreventOOBMove stops moves out of the machine's bounds.
    /// </summary>
    public static class MoveMachineWindow
    {
        public static bool shouldPreventOOBMove;
    }
}
