/*
 * Collects lines and triangles for Direct3D drawing, tagging each with the index of a contour-data
 * entry, and tracks which entries have changed. AddGeometry stamps new geometry with
 * CurrentContourDataIndex, stores it in the lines or triangles list and hands back the complete
 * sub-render. UpdateContourData replaces an entry and marks it dirty in a short index list and a
 * bit array, which DirtyContourDataCount reads and ResetDirtyData clears. Commit pushes the line
 * renderer and then the triangle renderer, and Render runs PreRender and then each registered
 * sub-render; the Direct3D subclass takes its renderers and a texture table from shared buffer
 * info.
 */
using PririRen;
using GarviZo;
using TelbeRo;
using PelleVio;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using System;
using System.Collections;
using System.Collections.Generic;
using ValtaVel.Textures;
using Buffer = SharpDX.Direct3D11.Buffer;
using MapFlags = SharpDX.Direct3D11.MapFlags;

namespace ValtaVel
{
    using Imaging;

    /// <summary>
    /// Pairs a line with the index of the contour-data entry current when it was added; Item1 and
    /// Item2 read the same two fields in tuple style.
    /// </summary>
    public struct UnifiedBufferLine
    {
        public readonly BasicLine line;
        public readonly uint contourDataIndex;

        public BasicLine Item1
        {
            get { return line; }
        }

        public uint Item2
        {
            get { return contourDataIndex; }
        }

        public UnifiedBufferLine(BasicLine line, uint contourDataIndex)
        {
            this.line = line;
            this.contourDataIndex = contourDataIndex;
        }
    };
    /// <summary>
    /// Triangle counterpart of UnifiedBufferLine.
    /// </summary>
    public struct UnifiedBufferTriangle
    {
        public readonly BasicTriangle triangle;
        public readonly uint contourDataIndex;

        public BasicTriangle Item1
        {
            get { return triangle; }
        }

        public uint Item2
        {
            get { return contourDataIndex; }
        }

        public UnifiedBufferTriangle(BasicTriangle triangle, uint contourDataIndex)
        {
            this.triangle = triangle;
            this.contourDataIndex = contourDataIndex;
        }
    };

    public abstract partial class UnifiedBufferRenderedGeometry : IDisposable
    {
        /// <summary>
        /// Already true when the base constructor builds the line and triangle lists, since field
        /// initializers run before the constructor body.
        /// </summary>
        protected bool indexedDrawing = true;
        protected SubRenderUnifiedBuffer completeRender;
        private UnifiedBufferContourData dirtyData;
        protected List<UnifiedBufferContourData> contourData;
        /// <summary>
        /// Stays -1 here, so CurrentContourDataIndex falls back to looking dirtyData up in the
        /// list.
        /// </summary>
        private int ownCurrentContourData = -1;
        public const int QuickDirtySize = 10;
        /// <summary>
        /// Short list of dirty indices, consulted while it holds at most QuickDirtySize of them;
        /// the bit array holds the full set.
        /// </summary>
        private CircularList<uint> dirtyDataList = new CircularList<uint>(QuickDirtySize);
        /// <summary>
        /// One bit per contour-data entry, grown to the list's length when an entry is updated.
        /// </summary>
        protected BitArray dirtyContourData = new BitArray(0);
        protected RenderedGeometryList<UnifiedBufferLine> lineRenderer;
        /// <summary>
        /// Shared empty sub-render returned by AddGeometry after disposal or for too short a line
        /// chain.
        /// </summary>
        public static readonly SubRenderUnifiedBuffer NoRender = new SubRenderUnifiedBuffer();
        protected RenderedGeometryList<UnifiedBufferTriangle> triangleRenderer;
        protected RenderedGeometryList<UnifiedBufferLine> lines;
        protected RenderedGeometryList<UnifiedBufferTriangle> triangles;
        protected Dictionary<EditableBitmap, TextureHandle> textures;
        private bool disposed = false;
        protected List<ISubRender> subRenderList;
        private List<BasicLine> indexedLinesAsSwappableQuads;

        public abstract TextureHandle AddTexture(EditableBitmap source, float texelSize);

        public bool IndexedDrawing
        {
            get { return indexedDrawing; }
        }

        public List<UnifiedBufferContourData> ContourData
        {
            get { return contourData; }
        }

        /// <summary>
        /// Setting false clears every dirty mark; setting true has no effect.
        /// </summary>
        public bool DirtyContourData
        {
            get { return !disposed && DirtyContourDataCount > 0; }
            set
            {
                if (!value)
                    ResetDirtyData();
            }
        }

        public bool DirtyUpdateIsBig
        {
            get { return DirtyContourData && DirtyContourDataCount > QuickDirtySize; }
        }

        /// <summary>
        /// The live inner list, not a copy; LockDirtyDataAndDo and UpdateContourData lock this same
        /// object.
        /// </summary>
        public List<uint> DirtyList
        {
            get { return dirtyDataList.InnerList; }
        }

        /// <summary>
        /// Uses the short list's count while it holds at most QuickDirtySize indices and otherwise
        /// counts set bits, because UpdateContourData stops adding to the list once its count is
        /// past that size. Returns 0 after disposal.
        /// </summary>
        public int DirtyContourDataCount
        {
            get
            {
                if (disposed)
                    return 0;

                int cnt = 0;
                ThreadingUtils.LockedThreadExecute(ContourData, delegate(List<UnifiedBufferContourData> contourData)
                {
                    if (dirtyDataList.Count > QuickDirtySize)
                    {
                        for (int i = 0; i < dirtyContourData.Count; ++i)
                        {
                            if (dirtyContourData[i])
                                ++cnt;
                        }
                    }
                    else
                    {
                        cnt = dirtyDataList.Count;
                    }
                });

                return cnt;
            }
        }

        /// <summary>
        /// Clears both dirty records; the bit array keeps its length.
        /// </summary>
        public void ResetDirtyData()
        {
            if (!disposed)
            {
                dirtyContourData.SetAll(false);
                dirtyDataList.RemoveAll();
            }
        }

        /// <summary>
        /// A null action does nothing; otherwise it runs under the same lock UpdateContourData
        /// takes for the dirty records.
        /// </summary>
        public void LockDirtyDataAndDo(Action action)
        {
            if (action != null)
            {
                lock (dirtyDataList.InnerList)
                {
                    action();
                }
            }
        }

        public Dictionary<EditableBitmap, TextureHandle> Textures
        {
            get { return textures; }
        }

        public UnifiedBufferContourData CurrentContourData
        {
            get { return dirtyData; }
            set { dirtyData = value; }
        }

        /// <summary>
        /// Dispose only sets the flag; afterwards the adders return NoRender, the updates and the
        /// base Commit return false, and Render draws nothing.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                Dispose(true);
            }
        }

        public bool Disposed
        {
            get { return disposed; }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Returns true whenever not disposed. If before is missing, IndexOf's -1 becomes
        /// uint.MaxValue here and -1 again in the other overload's list access, which List rejects
        /// with ArgumentOutOfRangeException.
        /// </summary>
        public virtual bool UpdateContourData(UnifiedBufferContourData before, UnifiedBufferContourData after)
        {
            if (disposed)
                return false;

            UpdateContourData(
                ThreadingUtils.LockedThreadExecute(contourData, delegate (List<UnifiedBufferContourData> contourData) { return (uint)contourData.IndexOf(before); }),
                after);

            return true;
        }

        public void OperateOnContourDataThreaded(Action action)
        {
            ThreadingUtils.LockedThreadExecute(contourData, delegate (List<UnifiedBufferContourData> contourData) { action(); });
        }

        /// <summary>
        /// The entry being replaced is locked during the swap, then the dirty-list lock guards both
        /// dirty records so code in LockDirtyDataAndDo sees them change together. While the short
        /// list is small a linear search keeps a repeated index out of it, and setting the same bit
        /// again is harmless.
        /// </summary>
        public virtual bool UpdateContourData(uint index, UnifiedBufferContourData after)
        {
            if (disposed)
                return false;

            ThreadingUtils.LockedThreadExecute(contourData, delegate(List<UnifiedBufferContourData> contourData)
            {
                lock (contourData[(int)index])
                {
                    contourData[(int)index] = after;
                }

                lock (dirtyDataList.InnerList)
                {
                    if (dirtyDataList.Count <= QuickDirtySize)
                    {
                        bool hasValue = false;
                        for (int i = 0; i < dirtyDataList.Count; ++i)
                        {
                            if (dirtyDataList[i] == index)
                            {
                                hasValue = true;
                                break;
                            }
                        }

                        if (!hasValue)
                        {
                            dirtyDataList.AddToTarget(index);
                        }
                    }

                    // Grows the bit array to cover every list entry before the bit is set; new
                    // bits start false.
                    if (dirtyContourData.Length < contourData.Count) dirtyContourData.Length = contourData.Count;
                    dirtyContourData.Set((int)index, true);
                }
            });

            return true;
        }

        public SubRenderUnifiedBuffer AddGeometry(BasicLine line)
        {
            if (disposed)
                return NoRender;

            lines.AddGeometry(new UnifiedBufferLine(line, CurrentContourDataIndex));
            return KLKSJDfjdfhh();
        }

        /// <summary>
        /// Turns a polyline into segments between consecutive points, skipping a point that
        /// compares equal to the one before: A, B, B, C give A–B and B–C. The first point meets
        /// itself and is skipped the same way.
        /// </summary>
        public SubRenderUnifiedBuffer AddGeometry(List<BasicPoint> lineChain)
        {
            if (disposed || lineChain.Count < 2)
                return NoRender;

            var lines = new List<UnifiedBufferLine>();

            uint dataIndex = CurrentContourDataIndex;
            ThreadingUtils.ThreadExecute(lineChain[0], delegate(BasicPoint lastLinePoint)
            {
                foreach (var point in lineChain)
                {
                    ThreadingUtils.ThreadExecute(point, delegate(BasicPoint thisPoint)
                    {
                        if (thisPoint != lastLinePoint)
                        {
                            lines.Add(new UnifiedBufferLine(new BasicLine(lastLinePoint, thisPoint), dataIndex));
                        }
                        // Reassigning the captured parameter carries the last point from one
                        // point's delegate to the next.
                        lastLinePoint = thisPoint;
                    });
                }
            });

            this.lines.AddGeometry(lines);
            return KLKSJDfjdfhh();
        }

        /// <summary>
        /// If dirtyData is not in the list, IndexOf's -1 is cast to uint.MaxValue.
        /// </summary>
        public uint CurrentContourDataIndex
        {
            get { return (uint)(ownCurrentContourData < 0 ? contourData.IndexOf(dirtyData) : ownCurrentContourData); }
        }

        /// <summary>
        /// The sub-render the geometry just added is drawn with: this geometry's complete render.
        /// </summary>
        private SubRenderUnifiedBuffer KLKSJDfjdfhh()
        {
            return completeRender;
        }

        /// <summary>
        /// Tags every line with one data index in an array, then appends the array straight to the
        /// inner list of lines, bypassing that list's own AddGeometry.
        /// </summary>
        public SubRenderUnifiedBuffer AddGeometry(List<BasicLine> lineList)
        {
            if (disposed)
                return NoRender;

            var data = new UnifiedBufferLine[lineList.Count];

            var dataIndex = CurrentContourDataIndex;
            ThreadingUtils.LockedThreadExecute(lineList, delegate(List<BasicLine> lines)
            {
                for (int i = 0; i < data.Length; ++i)
                {
                    data[i] = new UnifiedBufferLine(lines[i], dataIndex);
                }
            });

            List<UnifiedBufferLine> lineBuffer = lines.DirectInnerList;

            ThreadingUtils.ThreadExecute(lineBuffer, data, delegate (List<UnifiedBufferLine> innerLines, UnifiedBufferLine[] lineData)
            {
                // When room is short, capacity is set to twice the current count: 100 stored with
                // 30 incoming gives 200; if doubling is still too small, AddRange grows the list
                // itself.
                if (innerLines.Capacity < innerLines.Count + lineData.Length)
                {
                    innerLines.Capacity = innerLines.Count * 2;
                }

                innerLines.AddRange(lineData);
            });

            return KLKSJDfjdfhh();
        }

        public SubRenderUnifiedBuffer AddGeometry(BasicTriangle triangle)
        {
            if (disposed)
                return NoRender;

            triangles.AddGeometry(new UnifiedBufferTriangle(triangle, CurrentContourDataIndex));
            return KLKSJDfjdfhh();
        }

        /// <summary>
        /// Builds a triangle from each run of three indices into points: with 7 indices the
        /// triangles use 0–2 and 3–5 and the seventh is ignored, and fewer than 3 indices add
        /// nothing.
        /// </summary>
        public SubRenderUnifiedBuffer AddGeometry(List<BasicPoint> points, List<uint> indices)
        {
            if (disposed)
                return NoRender;

            var uiIndexList = new List<UnifiedBufferTriangle>();

            uint dataIndex = CurrentContourDataIndex;
            ThreadingUtils.ThreadExecute(points, indices, delegate (List<BasicPoint> pointList, List<uint> indexList)
            {
                for (int i = 0; i < indexList.Count - 2; i += 3)
                {
                    uiIndexList.Add(new UnifiedBufferTriangle(
                        new BasicTriangle(pointList[(int)indexList[i]], pointList[(int)indexList[i + 1]], pointList[(int)indexList[i + 2]]), dataIndex));
                }
            });

            triangles.AddGeometry(uiIndexList);
            return KLKSJDfjdfhh();
        }

        /// <summary>
        /// Same two steps as the line-list overload: tag into an array, then append to the
        /// triangles' inner list under the same capacity rule.
        /// </summary>
        public SubRenderUnifiedBuffer AddGeometry(List<BasicTriangle> triangles)
        {
            if (disposed)
                return NoRender;

            var data = new UnifiedBufferTriangle[triangles.Count];

            var dataIndex = CurrentContourDataIndex;
            ThreadingUtils.LockedThreadExecute(triangles, delegate (List<BasicTriangle> triangleList)
            {
                for (int i = 0; i < data.Length; ++i)
                {
                    data[i] = new UnifiedBufferTriangle(triangleList[i], dataIndex);
                }
            });

            List<UnifiedBufferTriangle> triangleBuffer = this.triangles.DirectInnerList;

            ThreadingUtils.ThreadExecute(triangleBuffer, data, delegate (List<UnifiedBufferTriangle> innerTriangles, UnifiedBufferTriangle[] triangleData)
            {
                if (innerTriangles.Capacity < innerTriangles.Count + triangleData.Length)
                {
                    innerTriangles.Capacity = innerTriangles.Count * 2;
                }

                innerTriangles.AddRange(triangleData);
            });

            return KLKSJDfjdfhh();
        }

        /// <summary>
        /// Commits the lines, then the triangles; true when either of them committed something.
        /// </summary>
        public virtual bool Commit()
        {
            bool committedSomething = false;

            if (disposed)
                return false;

            committedSomething = lineRenderer.Commit();

            // The triangle commit sits left of || so it runs even when the lines already committed
            // something.
            committedSomething = triangleRenderer.Commit() || committedSomething;

            return committedSomething;
        }

        public virtual void PreRender()
        {
        }

        /// <summary>
        /// PreRender is a hook for subclasses, called before the sub-renders are drawn in list
        /// order.
        /// </summary>
        public void Render()
        {
            if (!disposed)
            {
                PreRender();

                ThreadingUtils.LockedThreadExecute(subRenderList, delegate(List<ISubRender> subRenderList)
                {
                    foreach (var item in subRenderList)
                    {
                        item.Render();
                    }
                });
            }
        }

        /// <summary>
        /// lineRenderer and triangleRenderer are not set here; the subclass supplies them.
        /// </summary>
        protected UnifiedBufferRenderedGeometry()
        {
            completeRender = new SubRenderUnifiedBuffer();

            contourData = new List<UnifiedBufferContourData>();

            lines = new D3DRenderedLineList(indexedDrawing);
            triangles = new D3DRenderedTriangleList(indexedDrawing);
            subRenderList = new List<ISubRender>();
            textures = new Dictionary<EditableBitmap, TextureHandle>();
        }
    }

    public class D3DUnifiedBufferRenderedGeometry : UnifiedBufferRenderedGeometry
    {
        private SharedUnifiedBufferInfo bufferInfo;
        private SubRenderUnifiedBuffer renderPlanNest;
        private SubRenderUnifiedBuffer renderPlanPreview;

        public SharedUnifiedBufferInfo BufferInfo
        {
            get { return bufferInfo; }
        }

        public D3DUnifiedBufferRenderedGeometry(SharedUnifiedBufferInfo bufferData)
        {
            bufferInfo = bufferData;
            lineRenderer = bufferInfo.lineRenderer;
            triangleRenderer = bufferInfo.triangleRenderer;

            // Nest plan: the whole shared buffer from its start (a count of uint.MaxValue asks for
            // everything, as in RenderedGeometryList.Render).
            SubRenderUnifiedBuffer buffer = new SubRenderUnifiedBuffer(null, 0, uint.MaxValue, 0);

            renderPlanNest = buffer;
            // AddGeometry returns completeRender, so every add hands back the nest plan.
            completeRender = renderPlanNest;

            // Preview plan spans the same buffer; only the nest plan is added to the render list.
            buffer = new SubRenderUnifiedBuffer(null, 0, uint.MaxValue, 0);

            renderPlanPreview = buffer;

            subRenderList.Add(renderPlanNest);
        }

        /// <summary>
        /// A handle already in the shared table is returned as is. Otherwise a new handle is made
        /// (texel size 0 or 1 uses the constructor without one), committed, and added to this
        /// geometry's table, and to the shared table only when the first MonitorTryEnter returns
        /// true. The new handle is returned either way.
        /// </summary>
        public override TextureHandle AddTexture(EditableBitmap source, float texelSize)
        {
            if (bufferInfo == null || Disposed)
                return null;

            TextureHandle tex;
            // Only the lookup is held under the monitor; it is released before a handle is
            // created.
            ThreadingUtils.MonitorEnter(bufferInfo.textures);
            bufferInfo.textures.TryGetValue(source, out tex);
            ThreadingUtils.MonitorExit(bufferInfo.textures);

            if (tex == null)
            {
                if (texelSize == 0 || texelSize == 1)
                {
                    tex = new D3DTextureHandle(source);
                }
                else
                {
                    tex = new D3DTextureHandle(source, texelSize);
                }
                tex.Commit();

                if (ThreadingUtils.MonitorTryEnter(textures, delegate (Dictionary<EditableBitmap, TextureHandle> textures)
                {
                    textures.Add(source, tex);
                }))
                {
                    ThreadingUtils.MonitorTryEnter(bufferInfo.textures, delegate (Dictionary<EditableBitmap, TextureHandle> textures)
                    {
                        textures.Add(source, tex);
                    });
                }
            }

            return tex;
        }

        /// <summary>
        /// Returns false when the shared table already has the bitmap or the local MonitorTryEnter
        /// returns false, otherwise the shared MonitorTryEnter's result.
        /// </summary>
        public bool AddTexture(TextureHandle handle)
        {
            if (bufferInfo == null || Disposed)
                return false;

            TextureHandle tex;
            ThreadingUtils.MonitorEnter(bufferInfo.textures);
            bufferInfo.textures.TryGetValue(handle.Texture, out tex);
            ThreadingUtils.MonitorExit(bufferInfo.textures);

            if (tex == null)
            {
                if (ThreadingUtils.MonitorTryEnter(textures, delegate (Dictionary<EditableBitmap, TextureHandle> textures)
                {
                    textures.Add(handle.Texture, handle);
                }))
                {
                    return ThreadingUtils.MonitorTryEnter(bufferInfo.textures, delegate (Dictionary<EditableBitmap, TextureHandle> textures)
                    {
                        textures.Add(handle.Texture, handle);
                    });
                }
            }

            return false;
        }

        public SubRenderUnifiedBuffer RenderPlanNest
        {
            get { return renderPlanNest; }
        }

        public SubRenderUnifiedBuffer RenderPlanPreview
        {
            get { return renderPlanPreview; }
        }

        /// <summary>
        /// Textures in this geometry's table are committed before the base Commit, and even when
        /// the base returns false after disposal.
        /// </summary>
        public override bool Commit()
        {
            ThreadingUtils.ThreadExecute(textures, delegate (Dictionary<EditableBitmap, TextureHandle> textures)
            {
                foreach (var texture in textures)
                {
                    ThreadingUtils.ThreadExecute(texture.Value, delegate (TextureHandle handle)
                    {
                        handle.Commit();
                    });
                }
            });

            return base.Commit();
        }
    }
}
