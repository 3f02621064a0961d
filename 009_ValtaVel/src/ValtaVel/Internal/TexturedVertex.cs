using SlimDX.Direct3D9;
using System.Runtime.InteropServices;
namespace ValtaVel.Internal
{
    /// <summary>
    /// World-space vertex with one texture coordinate pair, as Position and Texture1 in Format
    /// declare.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TexturedVertex
    {
        public float X;

        public float Y;

        public float Z;

        public float Tu;

        public float Tv;

        public static int Size;

        public static VertexFormat Format;

        public TexturedVertex(float x, float y, float z, float tu, float tv)
        {
            X = x;
            Y = y;
            Z = z;
            Tu = tu;
            Tv = tv;
        }

        static TexturedVertex()
        {
            Size = Marshal.SizeOf(typeof(TexturedVertex));
            Format = VertexFormat.Position | VertexFormat.Texture1;
        }
    }
}
