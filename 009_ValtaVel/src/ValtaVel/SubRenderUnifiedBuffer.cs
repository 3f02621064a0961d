using GarviZo;
using FenreLor;
using System;
using System.Collections.Generic;
using SharpDX.Direct3D11;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace ValtaVel
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public struct SubRenderUnifiedBuffer : ISubRender, IComparable
	{
		private SubRenderHelper helper;
		private readonly uint contourDataIndex;
		private bool combined;

		private string DebuggerDisplay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return null; }
		}

		public uint ContourDataIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 0; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SubRenderUnifiedBuffer(List<ISubRender> chain, bool skipDecompose = false) : this() {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SubRenderUnifiedBuffer(SubRenderRenderHandler renderer, uint offset, uint count, uint contourDataIndex) : this()
		{
		}

		public List<SubRenderUnifiedBuffer> Batches { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanCombine(ISubRender r) { return true; }

		public SubRenderRenderHandler Renderer { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ISubRender Combine(ISubRender r) { return null; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Render() { }

		public uint Offset { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
		public uint Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }
		public List<ISubRender> Chain { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo(object obj) { return 0; }
	}
}
