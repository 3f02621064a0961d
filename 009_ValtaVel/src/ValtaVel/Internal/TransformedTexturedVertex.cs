using SlimDX;
using System.Runtime.InteropServices;
using SlimDX.Direct3D9;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
namespace ValtaVel.Internal
{
    /// <summary>
    /// Screen-space vertex with one texture coordinate pair, as Texture1 in Format declares.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TransformedTexturedVertex
    {
        public Vector4 Position;

        /// <summary>
        /// Tu and Tv must follow Position in this order to match the layout Texture1 describes.
        /// </summary>
        public float Tu;

        public float Tv;

        public static int Size;

        public static VertexFormat Format;

        static TransformedTexturedVertex()
        {
            Size = Marshal.SizeOf(typeof(TransformedTexturedVertex));
            Format = VertexFormat.PositionRhw | VertexFormat.Texture1;
        }
    }
}
