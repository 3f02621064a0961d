using SharpDX;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ValtaVel.Vertices
{
    /// <summary>
    /// Position is stored as a single SharpDX Vector4 instead of separate X, Y, Z and H fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct VertexPositionColor
    {
        public Vector4 Position;

        public float R;

        public float G;

        public float B;

        public float A;

        /// <summary>
        /// Returns the R, G, B and A fields as a SharpDX Color4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color4 GetColor4()
        {
            return default(Color4);
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor4(Color4 value)
        {
        }

        /// <summary>
        /// Exposes the same four channels as a System.Drawing.Color.
        /// </summary>
        public System.Drawing.Color Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(System.Drawing.Color);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// A 16-byte Vector4 plus four floats gives 32 bytes, the same size as PositionColored11.
        /// </summary>
        public static int Stride;

        static VertexPositionColor()
        {
            Stride = Marshal.SizeOf(typeof(VertexPositionColor));
        }
    }
}
