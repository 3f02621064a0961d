/*
 * Vertex of a SharpDX Vector4 position followed by texture coordinates u and v, packed with no
 * padding.
 */
using SharpDX;
using System.Runtime.InteropServices;

namespace ValtaVel.Vertices
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct VertexPositionTexture
    {
        public Vector4 Position;

        public float Tu;

        public float Tv;

        /// <summary>
        /// 16 bytes of position plus two floats give 24 bytes.
        /// </summary>
        public static int Stride;

        static VertexPositionTexture()
        {
            Stride = Marshal.SizeOf(typeof(VertexPositionTexture));
        }
    }
}
