/*
 * Vertex for the coloured Direct3D 11 path: position, H fixed at 1, and the colour as four floats
 * from 0 to 1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Drawing;

namespace ValtaVel.Vertices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct PositionColored11
    {
        public float X;

        public float Y;

        public float Z;

        public float H;

        public float R;

        public float G;

        public float B;

        public float A;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PositionColored11(float x, float y, float z, System.Drawing.Color color) : this()
        {
            X = x;
            Y = y;
            Z = z;
            H = 1;
            // Each 0-255 byte is divided by 255, so 255 becomes 1.0 and 51 becomes 0.2.
            R = color.R / 255f;
            G = color.G / 255f;
            B = color.B / 255f;
            A = color.A / 255f;
        }

        /// <summary>
        /// Eight packed floats give 32 bytes, the stride of the coloured draws.
        /// </summary>
        public static int Stride;

        static PositionColored11()
        {
            Stride = Marshal.SizeOf(typeof(PositionColored11));
        }
    }
}
