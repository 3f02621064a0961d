/*
 * Vertex layout of position, H and four colour floats, with a uint Id after them and no padding.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValtaVel.Vertices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PositionColoredId11
    {
        public float X;

        public float Y;

        public float Z;

        public float H;

        public float R;

        public float G;

        public float B;

        public float A;

        /// <summary>
        /// Follows the colour directly, at byte offset 32.
        /// </summary>
        public uint Id;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PositionColoredId11(float x, float y, float z, System.Drawing.Color color, uint id) : this()
        {
        }

        /// <summary>
        /// Eight floats plus a uint give 36 bytes.
        /// </summary>
        public static int Stride;

        static PositionColoredId11()
        {
            Stride = Marshal.SizeOf(typeof(PositionColoredId11));
        }
    }
}
