/*
 * Keeps an ordered list of geometry items and, when built for indexed drawing, a combined vertex
 * list and index list. Subclasses upload these in Commit and draw them in Render or RenderIndexed.
 * The add methods return the position where the new items start, which lets callers draw a
 * sub-range later. Reset empties the lists and releases the buffers; Dispose releases the buffers
 * once, guarded by the disposed flag.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using GarviZo;
using PririRen;
using SharpDX;
using SharpDX.Direct3D11;
using Buffer = SharpDX.Direct3D11.Buffer;
using ShaderResourceView = SharpDX.Direct3D11.ShaderResourceView;

namespace ValtaVel
{
    public abstract class RenderedGeometryList<T> : IDisposable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RenderedGeometryList()
        {
        }

        protected List<T> geometrySource;
        protected IDisposable renderedGeometry;
        protected IDisposable indexBuffer;
        protected uint lastSubRenderIndex;

        protected bool disposed;

        /// <summary>
        /// Null unless the constructor was asked for indexed drawing; UsingIndexedGeometry reports
        /// which mode applies.
        /// </summary>
        protected List<uint> indices;

        protected List<UnifiedBufferPoint> vertexGeometry;



        #region Rendering
        public abstract bool Render(uint index = 0, uint count = uint.MaxValue);
        public abstract bool RenderIndexed(uint index = 0, uint count = uint.MaxValue);
        #endregion
        #region Manipulation
        public abstract bool Commit();

        #endregion
        #region Accessors

        /// <summary>
        /// The base list has no sub-render of its own; a list drawn out of a shared buffer gives one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ISubRender GetSubRender()
        {
            return null;
        }
        #endregion





        #region Structors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool Disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return disposed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void DisposeBuffers()
        {
            renderedGeometry?.Dispose();
            renderedGeometry = null;
            indexBuffer?.Dispose();
            indexBuffer = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            // Only the buffers are released here; the lists stay filled, and any Dispose after the
            // first returns early.
            DisposeBuffers();
            disposed = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected RenderedGeometryList(bool indexedDrawing)
        {
            geometrySource = new List<T>();
            if (indexedDrawing)
            {
                indices = new List<uint>();
                vertexGeometry = new List<UnifiedBufferPoint>();
            }
        }
        #endregion

        #region Update
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Reset()
        {
            geometrySource.Clear();
            indices?.Clear();
            vertexGeometry?.Clear();
            lastSubRenderIndex = 0;
            // The lists are now empty, so buffers built from the old contents are released and
            // must be rebuilt by Commit.
            DisposeBuffers();
            return true;
        }
        #endregion

        #region Adding/Removing
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint AddGeometry(T geometry)
        {
            geometrySource.Add(geometry);
            // Returns the index of the item just added, so the first add returns 0.
            return (uint)geometrySource.Count - 1;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint AddGeometry(List<T> geometry)
        {
            geometrySource.AddRange(geometry);
            // Returns the index of the batch's first item: with 5 items held, adding 3 returns 5.
            // An empty batch returns the current count, one past the last item.
            return (uint)(geometrySource.Count - geometry.Count);
        }

        /// <summary>
        /// The list the added items are kept in, for callers that append a batch to it directly.
        /// </summary>
        public List<T> DirectInnerList
        {
            // Items appended directly to this list bypass AddGeometry and receive no returned
            // index.
            get { return geometrySource; }
        }

        public bool UsingIndexedGeometry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return indices != null;
            }
        }

        /// <summary>
        /// Requires indexed mode, since indices and vertexGeometry are null otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint AddIndexedGeometry(List<UnifiedBufferPoint> vertexList, List<uint> indexList)
        {
            uint first = (uint)indices.Count;
            // Each batch numbers its vertices from 0, and its indices are shifted by the vertex
            // count held before the append. With 4 vertices held, batch indices 0, 1, 2 are stored
            // as 4, 5, 6. The return value is the position of the batch's first index within
            // indices.
            uint offset = (uint)vertexGeometry.Count;
            vertexGeometry.AddRange(vertexList);
            foreach (uint index in indexList)
                indices.Add(index + offset);
            return first;
        }
        #endregion


    }
}
