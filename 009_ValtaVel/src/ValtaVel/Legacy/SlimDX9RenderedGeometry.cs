using GarviZo;
using SlimDX;
using SlimDX.Direct3D9;
using System.Runtime.CompilerServices;

namespace ValtaVel.Legacy
{
    /// <summary>
    /// Direct3D 9 counterpart of the Direct3D 11 geometry, built on SlimDX. It is internal, so it
    /// is only usable inside this assembly.
    /// </summary>
    internal class SlimDX9RenderedGeometry : RenderedGeometry
    {
        private Device _device;

        private BasicMatrix _localTransform = new BasicMatrix();

        private BasicMatrix _textureTransform = new BasicMatrix(); 

        /// <summary>
        /// Separate vertex counts are kept for the coloured and the textured buffers, because each
        /// has its own buffer.
        /// </summary>
        private int _vertexCountColored;

        private int _vertexCountTextured;

        /// <summary>
        /// Matrix stack used together with the world and texture transforms during drawing.
        /// </summary>
        private MatrixStack _stackSlimDX = new MatrixStack();

        /// <summary>
        /// Allows the device to be replaced after construction, as well as passing it to the
        /// constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDevice(Device device)
        {
        }

        public override BasicMatrix WorldTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public override BasicMatrix TextureTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderTextured()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderColored()
        {
            return true;
        }

        /// <summary>
        /// Construction takes the Direct3D 9 device directly rather than a view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlimDX9RenderedGeometry(Device device)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        private VertexBuffer ColoredVertices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        private VertexBuffer TexturedVertices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareLines()
        {
        }

        /// <summary>
        /// Uses the same defaults as the Direct3D 11 version, index 0 and count uint.MaxValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderLines(uint index = 0u, uint count = uint.MaxValue)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTriangles()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderTriangles(uint index = 0u, uint count = uint.MaxValue)
        {
            return true;
        }

        /// <summary>
        /// Converts this library's matrix type to a SlimDX matrix. It takes the matrix by ref, so
        /// the caller's value is not copied on the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SlimDX.Matrix ToSlimDXMatrix(ref BasicMatrix matrix)
        {
            return default(SlimDX.Matrix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Render()
        {
            return true;
        }

        /// <summary>
        /// Commit and Reset both return bool, so callers can check whether each step worked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Commit()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Reset()
        {
            return true;
        }
    }
}
