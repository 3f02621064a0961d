/*
 * Textured vertex layout with a uint Id after u and v, packed with no padding.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValtaVel.Vertices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PositionTexturedId11
    {
        public float X;

        public float Y;

        public float Z;

        public float H;

        public float Tu;

        public float Tv;

        /// <summary>
        /// Starts at byte offset 24, straight after the six floats.
        /// </summary>
        public uint Id;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PositionTexturedId11(float x, float y, float z, float tu, float tv, uint id) : this()
        {
        }
    
        /// <summary>
        /// Six floats and a uint give 28 bytes.
        /// </summary>
        public static int Stride;

        static PositionTexturedId11()
        {
            Stride = Marshal.SizeOf(typeof(PositionTexturedId11));
        }
    }
}
