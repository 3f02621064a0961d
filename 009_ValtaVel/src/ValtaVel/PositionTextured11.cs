/*
 * Vertex for the textured Direct3D 11 path: position, an H component fixed at 1, and texture
 * coordinates u and v, packed with no padding.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValtaVel
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PositionTextured11
    {
        public float X;

        public float Y;

        public float Z;

        public float H;

        public float Tu;

        public float Tv;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PositionTextured11(float x, float y, float z, float tu, float tv) : this()
        {
            X = x;
            Y = y;
            Z = z;
            H = 1;
            Tu = tu;
            Tv = tv;
        }
    
        /// <summary>
        /// Measured from the packed layout when the type loads: six floats make 24 bytes, the
        /// stride the textured draw uses.
        /// </summary>
        public static int Stride;

        static PositionTextured11()
        {
            Stride = Marshal.SizeOf(typeof(PositionTextured11));
        }
    }
}
