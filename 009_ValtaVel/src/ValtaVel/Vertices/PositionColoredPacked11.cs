/*
 * Packed vertex layout: position and H as floats, then the whole colour in a single uint.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValtaVel.Vertices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PositionColoredPacked11
    {
        public float X;

        public float Y;

        public float Z;

        public float H;

        /// <summary>
        /// Starts at byte offset 16, straight after the four floats.
        /// </summary>
        public uint Argb;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PositionColoredPacked11(float x, float y, float z, uint argb) : this()
        {
        }
    
        /// <summary>
        /// Four floats and a uint give 20 bytes.
        /// </summary>
        public static int Stride;

        static PositionColoredPacked11()
        {
            Stride = Marshal.SizeOf(typeof(PositionColoredPacked11));
        }
    }
}
