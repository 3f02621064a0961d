/*
 * Line-list variant of RenderedGeometryList over UnifiedBufferLine items, with the indexed-drawing
 * choice handed to the base at construction. Its Render, RenderIndexed and Commit overrides return
 * true with no other work, and Reset returns what the base list's Reset returns.
 */
using FenreLor;
using SharpDX.Mathematics.Interop;
using SharpDX.Direct3D11;
using SharpDX.Multimedia;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
	public class D3DRenderedLineList : RenderedGeometryList<UnifiedBufferLine>
	{
		private SharedUnifiedBufferInfo sharedInfo;

		public D3DRenderedLineList(bool indexedDrawing) : base(indexedDrawing)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Render(uint index = 0, uint count = uint.MaxValue) { return true; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool RenderIndexed(uint index = 0, uint count = uint.MaxValue)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareBuffers() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Commit() {
			return true;

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Reset()
		{
			return base.Reset();
		}
	}
}
