using SlimDX;
using SlimDX.Direct3D9;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace ValtaVel.Internal
{
    /// <summary>
    /// Pack = 1 keeps the fields tightly packed so the memory layout matches the vertex format
    /// given to Direct3D 9.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ColoredVertex
    {
        public float X;

        public float Y;

        public float Z;

        /// <summary>
        /// Colour is a packed 32-bit int, matching the Diffuse flag in Format.
        /// </summary>
        public int Color;

        public static VertexFormat Format;

        public static int Size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColoredVertex(float x, float y, float z, int color) : this()
        {
            X = x;
            Y = y;
            Z = z;
            Color = color;
        }

        /// <summary>
        /// Size is taken from the marshalled layout, so it stays correct if fields change, as long
        /// as Format still describes them in the same order.
        /// </summary>
        static ColoredVertex()
        {
            Format = VertexFormat.Position | VertexFormat.Diffuse;
            Size = Marshal.SizeOf(typeof(ColoredVertex));
        }
    }
}
