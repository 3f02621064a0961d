/*
 * Turns the inherited lists of coloured lines, coloured triangles and textured triangles into
 * Direct3D 11 vertex buffers and draws them through a D3D11View. Commit builds one buffer per
 * list, and the Render methods then draw a whole buffer or a range of it under this object's world
 * transform. Every draw goes through Draw, which sets the view's shaders, pushes the view's world
 * matrix, multiplies in the local transform, issues the draw and pops the matrix again. The
 * _mustSetLayout flag is shared state: the constructor, Commit and Reset raise it, and the first
 * draw that reaches the device clears it.
 */
using GarviZo;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using System;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
    public class D3D11RenderedGeometry : RenderedGeometry
    {
        private BasicMatrix _localTransform = new BasicMatrix();

        private BasicMatrix _textureTransform = new BasicMatrix();

        /// <summary>
        /// Source of the device and both layouts, and the target of every shader, texture and
        /// world-matrix call made in Draw.
        /// </summary>
        private D3D11View _view;

        private SharpDX.Direct3D11.Device _device;

        private InputLayout _texturedLayout;

        private InputLayout _coloredLayout;

        /// <summary>
        /// Set through SetTexture, passed to the view's LoadTexture on each textured draw, and
        /// dropped on Dispose.
        /// </summary>
        private TextureHandle _textureHandle;

        /// <summary>
        /// Rebuilt on each draw for the buffer being drawn, always at offset 0 and bound to slot 0.
        /// </summary>
        private VertexBufferBinding _vertexBuffer;

        private VisibilityContext _visibility;

        private bool _littlePropellerHat;

        /// <summary>
        /// When true, the next coloured draw passes true to the view's StartRenderColor so it sets
        /// its layout.
        /// </summary>
        private bool _mustSetLayout;

        private int _pvUav;

        public VisibilityContext Visibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _visibility;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _visibility = value;
            }
        }

        public override BasicMatrix WorldTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _localTransform;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _localTransform = value;
            }
        }

        public override BasicMatrix TextureTransform
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _textureTransform;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _textureTransform = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public D3D11RenderedGeometry(D3D11View view)
        {
            _view = view;
            _device = view.Device;
            _coloredLayout = view.LayoutColored;
            _texturedLayout = view.LayoutTextured;
            _mustSetLayout = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTexture(TextureHandle source)
        {
            _textureHandle = source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _textureHandle = null;
        }

        /// <summary>
        /// Views the inherited line slot as a Direct3D 11 buffer: the getter gives null when the
        /// slot holds anything else, and the setter disposes the old object before storing the new
        /// one.
        /// </summary>
        private SharpDX.Direct3D11.Buffer LinesBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return renderedLines as SharpDX.Direct3D11.Buffer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                renderedLines?.Dispose();
                renderedLines = value;
            }
        }

        /// <summary>
        /// Same pattern as LinesBuffer, over the inherited triangle slot.
        /// </summary>
        private SharpDX.Direct3D11.Buffer TrianglesBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return renderedTriangles as SharpDX.Direct3D11.Buffer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                renderedTriangles?.Dispose();
                renderedTriangles = value;
            }
        }

        /// <summary>
        /// Same pattern as LinesBuffer, over the inherited textured-triangle slot.
        /// </summary>
        private SharpDX.Direct3D11.Buffer TexturedBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return renderedTexturedTriangles as SharpDX.Direct3D11.Buffer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                renderedTexturedTriangles?.Dispose();
                renderedTexturedTriangles = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CommitColoredLines()
        {
            PrepareLines();
            return LinesBuffer != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareLines()
        {
            // Two coloured vertices a line, in a vertex buffer on the device.
            if (_device == null || lines == null || lines.Count == 0)
                return;
            // Line i fills slots 2i and 2i+1, both ends taking the line's colour from Item1, with
            // coordinates cast to float; three lines give six vertices.
            Vertices.PositionColored11[] vertices = new Vertices.PositionColored11[lines.Count * 2];
            for (int i = 0; i < lines.Count; i++)
            {
                PririRen.BasicLine l = lines[i].Item2;
                vertices[2 * i] = new Vertices.PositionColored11((float)l.Start.x, (float)l.Start.y, (float)l.Start.z, lines[i].Item1);
                vertices[2 * i + 1] = new Vertices.PositionColored11((float)l.End.x, (float)l.End.y, (float)l.End.z, lines[i].Item1);
            }
            // Assigning through the property disposes the previous line buffer.
            LinesBuffer = SharpDX.Direct3D11.Buffer.Create(_device, BindFlags.VertexBuffer, vertices);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderLines(uint index = 0u, uint count = uint.MaxValue)
        {
            // Without a committed line buffer nothing is drawn.
            if (LinesBuffer == null)
                return false;
            uint total = (uint)lines.Count;
            // Clamped in unsigned arithmetic, where the inner Min keeps total - index from
            // wrapping. With 10 lines, index 4 and the default count, 6 lines are drawn as 12
            // vertices from vertex 8; with index 12, 0 lines are drawn and Draw returns false.
            uint drawn = System.Math.Min(count, total - System.Math.Min(index, total));
            return Draw(LinesBuffer, Vertices.PositionColored11.Stride, SharpDX.Direct3D.PrimitiveTopology.LineList, (int)(drawn * 2), (int)(index * 2), false);
        }

        /// <summary>
        /// Draws vertices of the buffer under this geometry's transform, with the coloured or the
        /// textured shaders.
        /// </summary>
        private bool Draw(SharpDX.Direct3D11.Buffer buffer, int stride, SharpDX.Direct3D.PrimitiveTopology topology, int vertexCount, int firstVertex, bool textured)
        {
            // A zero vertex count returns false before any view or device state changes.
            if (vertexCount <= 0)
                return false;
            DeviceContext context = _device.ImmediateContext;
            if (textured)
            {
                // Textured draws switch the view to its texture shaders and bind _textureHandle;
                // the layout flag is not passed on this path.
                _view.StartRenderTextures();
                _view.LoadTexture(_textureHandle);
            }
            else
            {
                _view.StartRenderColor(_mustSetLayout);
            }
            // Cleared whichever path ran, so only the first draw after the constructor, a Commit
            // or a Reset can pass true.
            _mustSetLayout = false;
            // Pushing before the multiply and popping after the draw leave the view's world matrix
            // as it was for the next geometry; the local transform is applied on top of whatever
            // the view already holds.
            _view.PushWorldMatrix();
            _view.MultWorldMatrix(ref _localTransform);
            _vertexBuffer = new VertexBufferBinding(buffer, stride, 0);
            context.InputAssembler.PrimitiveTopology = topology;
            context.InputAssembler.SetVertexBuffers(0, _vertexBuffer);
            // Takes a vertex count and a start vertex, so callers convert primitives into vertices
            // first.
            context.Draw(vertexCount, firstVertex);
            _view.PopWorldMatrix();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTriangles()
        {
            if (_device == null || triangles == null || triangles.Count == 0)
                return;
            // Triangle i fills slots 3i to 3i+2 with one colour, so two triangles give six
            // vertices; an empty or null list returns early and keeps any earlier buffer.
            Vertices.PositionColored11[] vertices = new Vertices.PositionColored11[triangles.Count * 3];
            for (int i = 0; i < triangles.Count; i++)
            {
                PririRen.BasicTriangle t = triangles[i].Item2;
                vertices[3 * i] = new Vertices.PositionColored11((float)t.p0.x, (float)t.p0.y, (float)t.p0.z, triangles[i].Item1);
                vertices[3 * i + 1] = new Vertices.PositionColored11((float)t.p1.x, (float)t.p1.y, (float)t.p1.z, triangles[i].Item1);
                vertices[3 * i + 2] = new Vertices.PositionColored11((float)t.p2.x, (float)t.p2.y, (float)t.p2.z, triangles[i].Item1);
            }
            TrianglesBuffer = SharpDX.Direct3D11.Buffer.Create(_device, BindFlags.VertexBuffer, vertices);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderTriangles(uint index = 0u, uint count = uint.MaxValue)
        {
            if (TrianglesBuffer == null)
                return false;
            uint total = (uint)triangles.Count;
            // Same clamping as RenderLines, in triangles: with 5 triangles, index 2 and count 2,
            // min(2, 3) = 2 triangles are drawn as 6 vertices from vertex 6.
            uint drawn = System.Math.Min(count, total - System.Math.Min(index, total));
            return Draw(TrianglesBuffer, Vertices.PositionColored11.Stride, SharpDX.Direct3D.PrimitiveTopology.TriangleList, (int)(drawn * 3), (int)(index * 3), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTextured()
        {
            if (_device == null || texturedTriangles == null || texturedTriangles.Count == 0)
                return;
            // Each textured triangle contributes p0, p1 and p2 in that order, with position and u,
            // v cast to float.
            PositionTextured11[] vertices = new PositionTextured11[texturedTriangles.Count * 3];
            for (int i = 0; i < texturedTriangles.Count; i++)
            {
                TexturedPoint[] points = { texturedTriangles[i].p0, texturedTriangles[i].p1, texturedTriangles[i].p2 };
                for (int k = 0; k < 3; k++)
                    vertices[3 * i + k] = new PositionTextured11((float)points[k].x, (float)points[k].y, (float)points[k].z, (float)points[k].u, (float)points[k].v);
            }
            TexturedBuffer = SharpDX.Direct3D11.Buffer.Create(_device, BindFlags.VertexBuffer, vertices);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareColored()
        {
            PrepareLines();
            PrepareTriangles();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderTextured()
        {
            if (TexturedBuffer == null)
                return false;
            // Always draws the whole textured list from vertex 0; no range is taken here.
            return Draw(TexturedBuffer, PositionTextured11.Stride, SharpDX.Direct3D.PrimitiveTopology.TriangleList, texturedTriangles.Count * 3, 0, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderColored()
        {
            // Both results go into locals first so lines still draw after triangles did; a direct
            // || would skip the second call.
            bool triangles = RenderTriangles();
            bool lines = RenderLines();
            return triangles || lines;
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Render()
        {
            // Textured triangles draw before the coloured ones, and both calls always run.
            bool textured = RenderTextured();
            bool colored = RenderColored();
            return textured || colored;
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Commit()
        {
            // Rebuilds the buffers and raises the layout flag for the next coloured draw; true
            // means at least one buffer exists, old or new.
            PrepareColored();
            PrepareTextured();
            _mustSetLayout = true;
            return LinesBuffer != null || TrianglesBuffer != null || TexturedBuffer != null;
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Reset()
        {
            // Raises the layout flag before the base reset so the next coloured draw sets the
            // layout.
            _mustSetLayout = true;
            return base.Reset();
        }
    }
}
