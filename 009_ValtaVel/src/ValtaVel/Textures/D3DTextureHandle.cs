/*
 * Wraps an EditableBitmap as a texture handle and, through Create, uploads its pixels to a
 * Direct3D 11 texture with a shader resource view. Create must run with a device before IsReady
 * reports true. Dispose releases the view, the texture and the bitmap, which the handle owns from
 * construction.
 */
using SharpDX.Direct3D11;
using System;
using System.Runtime.CompilerServices;

namespace ValtaVel.Textures
{
	internal class D3DTextureHandle : ValtaVel.TextureHandle, IDisposable
	{
		private Texture2D texture;

		public D3DTextureHandle(Imaging.EditableBitmap bitmap, float texelSize = 1.0f) : base(-1, bitmap.Width, bitmap.Height, texelSize)
		{
			this.bitmap = bitmap;
			// The base handle's Texture gets the bitmap itself; the Direct3D texture is reached
			// through the Texture property below, which hides the base one.
			base.Texture = bitmap;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Imaging.EditableBitmap GetBitmap() { return bitmap; }

		public new Texture2D Texture
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return texture; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set { texture = value; }
		}

		/// <summary>
		/// The view the pixel shader samples the texture through.
		/// </summary>
		public ShaderResourceView View { get; private set; }

		/// <summary>
		/// Makes the texture on the device from the bitmap's pixels (32-bit BGRA, as the bitmap
		/// keeps them).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Create(Device device)
		{
			System.Drawing.Rectangle all = new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height);
			// GDI+ keeps 32bppArgb pixels as B, G, R, A bytes in memory, which matches
			// B8G8R8A8_UNorm, so the locked rows go to the device unchanged.
			System.Drawing.Imaging.BitmapData data = bitmap.Bitmap.LockBits(all, System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			try
			{
				// An immutable texture takes all its data at creation and can't be written later,
				// so the pixels are passed here while the rows are still locked.
				Texture = new Texture2D(device, new Texture2DDescription
				{
					Width = bitmap.Width,
					Height = bitmap.Height,
					MipLevels = 1,
					ArraySize = 1,
					Format = SharpDX.DXGI.Format.B8G8R8A8_UNorm,
					SampleDescription = new SharpDX.DXGI.SampleDescription(1, 0),
					Usage = ResourceUsage.Immutable,
					BindFlags = BindFlags.ShaderResource,
					CpuAccessFlags = CpuAccessFlags.None,
					OptionFlags = ResourceOptionFlags.None
				}, new SharpDX.DataRectangle(data.Scan0, data.Stride));
			}
			finally
			{
				bitmap.Bitmap.UnlockBits(data);
			}
			View = new ShaderResourceView(device, Texture);
		}

		Imaging.EditableBitmap bitmap;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose() {
			OnDispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Ready once its texture is on the device, until disposed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsReady() { 
			return texture != null && !disposed;
		}

		bool disposed = false;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnDispose(bool disposing) {
			if (disposed)
				return;
			if (disposing)
			{
				View?.Dispose();
				View = null;
				texture?.Dispose();
				texture = null;
				bitmap?.Dispose();
				bitmap = null;
			}
			disposed = true;
		}
	}
}
