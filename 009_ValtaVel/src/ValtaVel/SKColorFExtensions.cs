namespace ValtaVel
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::SkiaSharp;

    /// <summary>
    /// Extension helpers that read an SKColorF by channel index.
    /// </summary>
    public static class SKColorFExtensions
    {
        /// <summary>
        /// The channel index is a plain int, so callers must keep it within the channels the colour
        /// exposes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetChannel(this SKColorF color, int channel)
        {
            // In the colour's own order: red, green, blue, alpha.
            switch (channel)
            {
                case 0: return color.Red;
                case 1: return color.Green;
                case 2: return color.Blue;
                case 3: return color.Alpha;
                default: throw new ArgumentOutOfRangeException(nameof(channel));
            }
        }
    }
}
