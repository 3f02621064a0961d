/*
 * A sub-render is either one range of a unified buffer (offset, count, contour data index) drawn
 * by a renderer callback, or a combined node built from a chain of sub-renders. The chain
 * constructor flattens nested chains, sorts the ranges by offset and merges contiguous ranges of
 * one renderer into batches. Render then draws each batch in turn, or calls the renderer for a
 * single range.
 */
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
		/// <summary>
		/// A reference, so copies of this struct share it; a default value with no helper reports
		/// offset 0, count 0 and no renderer, and its Render does nothing.
		/// </summary>
		private SubRenderHelper helper;
		private readonly uint contourDataIndex;
		private bool combined;

		private string DebuggerDisplay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return "Offset " + Offset + " Count " + Count + " Data " + contourDataIndex + (combined ? " combined" : ""); }
		}

		public uint ContourDataIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return contourDataIndex; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SubRenderUnifiedBuffer(List<ISubRender> chain, bool skipDecompose = false) : this() {
			helper = new SubRenderHelper { Chain = chain, Batches = new List<SubRenderUnifiedBuffer>() };
			combined = true;
			// With skipDecompose the batch list stays empty, so Render draws nothing for this
			// node.
			if (skipDecompose)
				return;
			// The chain's pieces in buffer order, each run of contiguous pieces drawn as one batch.
			List<SubRenderUnifiedBuffer> pieces = new List<SubRenderUnifiedBuffer>();
			Decompose(chain, pieces);
			pieces.Sort();
			// Ranges (A, 0, 10), (A, 10, 5) and (A, 20, 4) give batches (A, 0, 15) and (A, 20, 4),
			// since 10 + 5 ends at 15, not 20.
			foreach (SubRenderUnifiedBuffer piece in pieces)
			{
				int last = helper.Batches.Count - 1;
				// A struct element of a list can't be changed in place, so the merged value
				// replaces the last batch.
				if (last >= 0 && helper.Batches[last].CanCombine(piece))
					helper.Batches[last] = (SubRenderUnifiedBuffer)helper.Batches[last].Combine(piece);
				else
					helper.Batches.Add(piece);
			}
        }

		/// <summary>
		/// Leaf items that aren't this struct, or have a count of 0, are left out.
		/// </summary>
		private static void Decompose(List<ISubRender> chain, List<SubRenderUnifiedBuffer> pieces)
		{
			foreach (ISubRender item in chain)
			{
				if (item.Chain != null)
					Decompose(item.Chain, pieces);
				else if (item is SubRenderUnifiedBuffer piece && piece.Count > 0)
					pieces.Add(piece);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SubRenderUnifiedBuffer(SubRenderRenderHandler renderer, uint offset, uint count, uint contourDataIndex) : this()
		{
			helper = new SubRenderHelper { Renderer = renderer, Offset = offset, Count = count };
			this.contourDataIndex = contourDataIndex;
		}

		public List<SubRenderUnifiedBuffer> Batches { [MethodImpl(MethodImplOptions.NoInlining)] get { return helper?.Batches; } }

		/// <summary>
		/// Only a piece of the same renderer that starts where this one ends.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool CanCombine(ISubRender r) { return Chain == null && r != null && r.Chain == null && r.Renderer == Renderer && r.Offset == Offset + Count; }

		public SubRenderRenderHandler Renderer { [MethodImpl(MethodImplOptions.NoInlining)] get { return helper?.Renderer; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ISubRender Combine(ISubRender r) { return new SubRenderUnifiedBuffer(Renderer, Offset, Count + r.Count, contourDataIndex) { combined = true }; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Render()
		{
			if (Batches != null)
			{
				foreach (SubRenderUnifiedBuffer batch in Batches)
					batch.Render();
			}
			else
			{
				Renderer?.Invoke(this);
			}
		}

		public uint Offset { [MethodImpl(MethodImplOptions.NoInlining)] get { return helper?.Offset ?? 0; } }
		public uint Count { [MethodImpl(MethodImplOptions.NoInlining)] get { return helper?.Count ?? 0; } }
		public List<ISubRender> Chain { [MethodImpl(MethodImplOptions.NoInlining)] get { return helper?.Chain; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo(object obj) { return Offset.CompareTo(((ISubRender)obj).Offset); }
	}
}
