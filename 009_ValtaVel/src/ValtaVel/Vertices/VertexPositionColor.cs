/*
 * Vertex of a SharpDX Vector4 position and four float colour channels, with conversions to and
 * from SharpDX Color4 and System.Drawing.Color.
 */
using SharpDX;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValtaVel.Vertices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct VertexPositionColor
    {
        public Vector4 Position;

        public float R;

        public float G;

        public float B;

        public float A;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color4 GetColor4()
        {
            return new Color4(R, G, B, A);
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor4(Color4 value)
        {
            R = value.Red;
            G = value.Green;
            B = value.Blue;
            A = value.Alpha;
        }

        public System.Drawing.Color Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Channels are scaled by 255 and truncated, so 0.5 gives 127; a channel outside 0
                // to 1 gives a value outside 0-255, which Color.FromArgb rejects with an
                // exception.
                return System.Drawing.Color.FromArgb((int)(A * 255), (int)(R * 255), (int)(G * 255), (int)(B * 255));
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Dividing by 255 maps each 0-255 byte into 0 to 1.
                R = value.R / 255f;
                G = value.G / 255f;
                B = value.B / 255f;
                A = value.A / 255f;
            }
        }

        /// <summary>
        /// A 16-byte Vector4 plus four floats give 32 bytes.
        /// </summary>
        public static int Stride;

        static VertexPositionColor()
        {
            Stride = Marshal.SizeOf(typeof(VertexPositionColor));
        }
    }
}
