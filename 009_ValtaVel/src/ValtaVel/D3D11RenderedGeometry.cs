using GarviZo;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
    /// <summary>
    /// Geometry drawn through a Direct3D 11 view, holding its own world and texture transforms,
    /// input layouts, texture handle and vertex buffer binding.
    /// </summary>
    public class D3D11RenderedGeometry : RenderedGeometry
    {
        /// <summary>
        /// Starts as a fresh BasicMatrix per instance, so instances never share a transform object.
        /// </summary>
        private BasicMatrix _localTransform = new BasicMatrix();

        /// <summary>
        /// Separate per-instance matrix for texture coordinates, kept apart from the world
        /// transform.
        /// </summary>
        private BasicMatrix _textureTransform = new BasicMatrix();

        private D3D11View _view;

        private SharpDX.Direct3D11.Device _device;

        /// <summary>
        /// There are two input layouts because textured and coloured vertices have different field
        /// sets and strides.
        /// </summary>
        private InputLayout _texturedLayout;

        private InputLayout _coloredLayout;

        private TextureHandle _textureHandle;

        private VertexBufferBinding _vertexBuffer;

        private VisibilityContext _visibility;

        private bool _littlePropellerHat;

        /// <summary>
        /// Flag that records whether an input layout still has to be set.
        /// </summary>
        private bool _mustSetLayout;

        private int _pvUav;

        public VisibilityContext Visibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(VisibilityContext);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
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

        /// <summary>
        /// Construction takes the view that this geometry is drawn in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public D3D11RenderedGeometry(D3D11View view)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTexture(TextureHandle source)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Private buffer properties keep buffer access inside this class.
        /// </summary>
        private SharpDX.Direct3D11.Buffer LinesBuffer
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

        private SharpDX.Direct3D11.Buffer TrianglesBuffer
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

        private SharpDX.Direct3D11.Buffer TexturedBuffer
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

        /// <summary>
        /// Public and returns bool, so callers can check the outcome of committing coloured lines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CommitColoredLines()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareLines()
        {
        }

        /// <summary>
        /// The default arguments select index 0 and a count of uint.MaxValue.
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

        /// <summary>
        /// Takes the same default index and count as RenderLines.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderTriangles(uint index = 0u, uint count = uint.MaxValue)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTextured()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareColored()
        {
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
        /// Overrides the base Render; the bool result reports the outcome to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Render()
        {
            return true;
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Commit()
        {
            return true;
        }
    
        /// <summary>
        /// Returns bool like Commit, so callers can branch on the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Reset()
        {
            return true;
        }
    }
}
