/*
 * Draws the inherited coloured lines and triangles on a Direct3D 9 device through SlimDX.
 * PrepareLines packs all lines and then all triangles into one managed vertex buffer, so triangle
 * draws start past the line vertices. Commit builds that buffer, and each draw loads the local
 * transform into a SlimDX matrix stack, sets it as the device's world transform and draws a
 * primitive range. Every render method returns false while the device is null, which the
 * constructor or SetDevice supplies.
 */
using GarviZo;
using SlimDX;
using SlimDX.Direct3D9;
using System.Runtime.CompilerServices;

namespace ValtaVel.Legacy
{
    internal class SlimDX9RenderedGeometry : RenderedGeometry
    {
        /// <summary>
        /// May be null; checked by PrepareLines and by each render method before any device call.
        /// </summary>
        private Device _device;

        private BasicMatrix _localTransform = new BasicMatrix();

        private BasicMatrix _textureTransform = new BasicMatrix(); 

        /// <summary>
        /// Vertex total of the last PrepareLines run, lines and triangles together; Reset sets it
        /// to 0.
        /// </summary>
        private int _vertexCountColored;

        private int _vertexCountTextured;

        /// <summary>
        /// Holds the converted world matrix for Draw and is disposed with this object.
        /// </summary>
        private MatrixStack _stackSlimDX = new MatrixStack();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDevice(Device device)
        {
            _device = device;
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
        public override bool RenderTextured()
        {
            // No step of this class fills the textured buffer, so without one this answers false.
            if (_device == null || TexturedVertices == null || _vertexCountTextured == 0)
                return false;
            // The primitive count is vertices divided by three, so 9 vertices draw 3 triangles
            // from vertex 0.
            Draw(TexturedVertices, PrimitiveType.TriangleList, _vertexCountTextured / 3, 0);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderColored()
        {
            bool triangles = RenderTriangles();
            bool lines = RenderLines();
            return triangles || lines;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlimDX9RenderedGeometry(Device device)
        {
            _device = device;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _stackSlimDX.Dispose();
        }

        /// <summary>
        /// The one buffer for both lines and triangles, kept in the inherited line slot; the setter
        /// disposes the previous object.
        /// </summary>
        private VertexBuffer ColoredVertices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return renderedLines as VertexBuffer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                renderedLines?.Dispose();
                renderedLines = value;
            }
        }

        /// <summary>
        /// Kept in the inherited textured slot, with the same dispose-on-replace setter.
        /// </summary>
        private VertexBuffer TexturedVertices
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return renderedTexturedTriangles as VertexBuffer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                renderedTexturedTriangles?.Dispose();
                renderedTexturedTriangles = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareLines()
        {
            // The lines (two vertices each) and then the triangles (three each) in one coloured
            // vertex buffer.
            if (_device == null)
                return;
            System.Collections.Generic.List<Internal.ColoredVertex> vertices = new System.Collections.Generic.List<Internal.ColoredVertex>();
            // A null list counts as empty.
            foreach (System.Tuple<System.Drawing.Color, PririRen.BasicLine> line in lines ?? new System.Collections.Generic.List<System.Tuple<System.Drawing.Color, PririRen.BasicLine>>())
            {
                vertices.Add(new Internal.ColoredVertex((float)line.Item2.Start.x, (float)line.Item2.Start.y, (float)line.Item2.Start.z, line.Item1.ToArgb()));
                vertices.Add(new Internal.ColoredVertex((float)line.Item2.End.x, (float)line.Item2.End.y, (float)line.Item2.End.z, line.Item1.ToArgb()));
            }
            foreach (System.Tuple<System.Drawing.Color, PririRen.BasicTriangle> triangle in triangles ?? new System.Collections.Generic.List<System.Tuple<System.Drawing.Color, PririRen.BasicTriangle>>())
            {
                // Each triangle adds p0, p1 and p2 after all line vertices: 3 lines and 2
                // triangles give 6 + 6 = 12 vertices, with the triangles starting at vertex 6.
                foreach (BasicPoint p in new[] { triangle.Item2.p0, triangle.Item2.p1, triangle.Item2.p2 })
                    vertices.Add(new Internal.ColoredVertex((float)p.x, (float)p.y, (float)p.z, triangle.Item1.ToArgb()));
            }
            // Recorded before the empty check, so an empty build stores 0 yet returns without
            // replacing an existing buffer.
            _vertexCountColored = vertices.Count;
            if (vertices.Count == 0)
                return;
            // Size is in bytes, so 12 vertices take 12 times ColoredVertex.Size; the buffer is
            // write-only and lives in the managed pool.
            VertexBuffer buffer = new VertexBuffer(_device, vertices.Count * Internal.ColoredVertex.Size, Usage.WriteOnly, Internal.ColoredVertex.Format, Pool.Managed);
            // In Direct3D 9 an offset and size of 0 lock the whole buffer; the data is written and
            // unlocked before the buffer is stored through the property.
            buffer.Lock(0, 0, LockFlags.None).WriteRange(vertices.ToArray());
            buffer.Unlock();
            ColoredVertices = buffer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderLines(uint index = 0u, uint count = uint.MaxValue)
        {
            // A null list counts as 0, and index >= total, the empty case included, returns false
            // before any device call.
            int total = lines?.Count ?? 0;
            if (_device == null || ColoredVertices == null || index >= total)
                return false;
            // DrawPrimitives takes a primitive count: 5 lines with index 3 and count 10 draw
            // min(10, 2) = 2 lines from vertex 6.
            Draw(ColoredVertices, PrimitiveType.LineList, (int)System.Math.Min(count, (uint)total - index), (int)index * 2);
            return true;
        }

        /// <summary>
        /// Draws primitives of the buffer under this geometry's transform.
        /// </summary>
        private void Draw(VertexBuffer buffer, PrimitiveType type, int primitiveCount, int firstVertex)
        {
            // LoadMatrix replaces the stack's top with the converted local transform, which then
            // becomes the device's world transform; nothing is pushed or popped.
            _stackSlimDX.LoadMatrix(ToSlimDXMatrix(ref _localTransform));
            _device.SetTransform(TransformState.World, _stackSlimDX.Top);
            // Vertex format and stride are always those of ColoredVertex.
            _device.VertexFormat = Internal.ColoredVertex.Format;
            _device.SetStreamSource(0, buffer, 0, Internal.ColoredVertex.Size);
            _device.DrawPrimitives(type, firstVertex, primitiveCount);
        }

        /// <summary>
        /// Builds only when no buffer exists yet, so right after PrepareLines in Commit it acts
        /// only if that left the buffer null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareTriangles()
        {
            // The triangles share the lines' coloured buffer.
            if (ColoredVertices == null)
                PrepareLines();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool RenderTriangles(uint index = 0u, uint count = uint.MaxValue)
        {
            int total = triangles?.Count ?? 0;
            if (_device == null || ColoredVertices == null || index >= total)
                return false;
            // Triangles sit after the line vertices: with 3 lines and index 1, drawing starts at 3
            // * 2 + 1 * 3 = 9.
            int first = (lines?.Count ?? 0) * 2 + (int)index * 3;
            Draw(ColoredVertices, PrimitiveType.TriangleList, (int)System.Math.Min(count, (uint)total - index), first);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SlimDX.Matrix ToSlimDXMatrix(ref BasicMatrix matrix)
        {
            return D3DView.GetSlimDXMatrix(ref matrix);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Render()
        {
            // Both calls always run, textured first.
            bool textured = RenderTextured();
            bool colored = RenderColored();
            return textured || colored;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Commit()
        {
            // True means a coloured buffer exists, whether just built or left from an earlier
            // build.
            PrepareLines();
            PrepareTriangles();
            return ColoredVertices != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Reset()
        {
            // Both counts are cleared before the base reset.
            _vertexCountColored = 0;
            _vertexCountTextured = 0;
            return base.Reset();
        }
    }
}
