using SlimDX;
using SlimDX.Direct3D9;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
namespace ValtaVel.Internal
{
    /// <summary>
    /// Pretransformed vertex: PositionRhw means the position is already in screen space, so no
    /// world, view or projection transform applies.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TransformedColoredVertex
    {
        /// <summary>
        /// The four floats of the position carry the screen coordinates and the reciprocal of w
        /// that PositionRhw requires.
        /// </summary>
        public Vector4 Position;

        public int Color;

        public static int Size;

        public static VertexFormat Format;

        static TransformedColoredVertex()
        {
            Size = Marshal.SizeOf(typeof(TransformedColoredVertex));
            Format = VertexFormat.PositionRhw | VertexFormat.Diffuse;
        }
    }
}
