using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Drawing;

using GarviZo;
using PririRen;
using SharpDX;
using SharpDX.Direct3D11;
using Buffer = SharpDX.Direct3D11.Buffer;
using ShaderResourceView = SharpDX.Direct3D11.ShaderResourceView;
using Color = System.Drawing.Color;

namespace ValtaVel
{
    /// <summary>
    /// Base for colored lines, colored triangles and textured triangles, each drawn through its own
    /// GPU resource.
    /// </summary>
    public abstract class RenderedGeometry : IDisposable
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RenderedGeometry()
        {
        }

        /// <summary>
        /// Each line carries its own color, so lines of different colors can share one list.
        /// </summary>
        protected List<Tuple<Color, BasicLine>> lines;
        protected List<Tuple<Color, BasicTriangle>> triangles;
        protected List<TexturedTriangle> texturedTriangles;

        /// <summary>
        /// These three handles match the three source lists above one to one.
        /// </summary>
        protected IDisposable renderedLines;
        protected IDisposable renderedTriangles;
        protected IDisposable renderedTexturedTriangles;

        /// <summary>
        /// LinesIndex and LinesCount together mark the range of lines to draw. A count of
        /// uint.MaxValue means no upper limit was set.
        /// </summary>
        private uint LinesIndex;
        private uint LinesCount = uint.MaxValue;
        private bool disposedValue;

        #region Properties
        public abstract BasicMatrix WorldTransform { get; set; }
        public abstract BasicMatrix TextureTransform { get; set; }
        #endregion

        #region Rendering
        /// <summary>
        /// Draws the committed primitives. The primitives must be committed first.
        /// </summary>
        public abstract bool Render();
        #endregion
        #region Manipulation
        public abstract bool Commit();

        #endregion
        #region Accessors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ISubRender GetSubRender()
        {
            return null;
        }
        #endregion


        public abstract bool RenderTextured();
        public abstract bool RenderColored();

        /// <summary>
        /// Draws a sub-range of the lines. The defaults ask for all of them.
        /// </summary>
        public abstract bool RenderLines(uint index = 0, uint count = uint.MaxValue);
        public abstract bool RenderTriangles(uint index = 0, uint count = uint.MaxValue);

        #region Structors
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        public bool Disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected RenderedGeometry()
        {

        }
        #endregion



        #region Update
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Reset()
        {
            return true;
        }


        #region Primitive Updates
        /// <summary>
        /// Every line in ll gets the same color c.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLines(List<BasicLine> ll, Color c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(BasicLine l, Color c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTexturedTriangle(TexturedTriangle t)
        {
        }

        /// <summary>
        /// Every triangle in tl gets the same color c.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTriangles(List<BasicTriangle> tl, Color c)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTriangle(BasicTriangle t, Color c)
        {
        }
        #endregion
        #endregion

    }
}
