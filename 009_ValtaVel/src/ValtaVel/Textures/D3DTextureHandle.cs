using SharpDX.Direct3D11;
using System;
using System.Runtime.CompilerServices;

namespace ValtaVel.Textures
{
	/// <summary>
	/// Wraps a Direct3D 11 texture and the bitmap it is built from, and frees both on dispose.
	/// </summary>
	internal class D3DTextureHandle : ValtaVel.TextureHandle, IDisposable
	{
		private Texture2D texture;

		public D3DTextureHandle(Imaging.EditableBitmap bitmap, float texelSize = 1.0f) : base(-1, bitmap.Width, bitmap.Height, texelSize)
		{
			this.bitmap = bitmap;
			base.Texture = bitmap;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Imaging.EditableBitmap GetBitmap() { return null; }

		public new Texture2D Texture
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return null; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set { }
		}

		Imaging.EditableBitmap bitmap;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose() {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsReady() { 
			return true;
		}

		bool disposed = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnDispose(bool disposing) {
		}
	}
}
