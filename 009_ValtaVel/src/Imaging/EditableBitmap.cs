using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Imaging
{
	/// <summary>
	/// A bitmap whose pixels live in a pinned managed buffer that a System.Drawing.Bitmap shares,
	/// so pixels can be read and written directly while Bitmap always shows the current image.
	/// Pixels are stored as 24bpp RGB, 32bpp RGB or 32bpp ARGB (B, G, R[, A] in memory); other
	/// formats are converted to 32bpp ARGB.
	/// </summary>
	public partial class EditableBitmap : IDisposable
	{
		private byte[] bits;
		private GCHandle handle;
		private Bitmap bitmap;
		private int stride;
		private int bytesPerPixel;

		#region Constructors

		public EditableBitmap()
			: this(1, 1)
		{
		}

		public EditableBitmap(int width, int height)
			: this(width, height, PixelFormat.Format32bppArgb)
		{
		}

		public EditableBitmap(int width, int height, PixelFormat format)
		{
			Allocate(width, height, format);
		}

		/// <summary>
		/// Copies the pixels of the source image; the new bitmap shares nothing with it.
		/// </summary>
		public EditableBitmap(Image source)
		{
			Load(source);
		}

		public EditableBitmap(EditableBitmap source)
			: this(source.Width, source.Height, source.PixelFormat)
		{
			source.CopyPixels(this);
			CopyResolution(source.bitmap);
		}

		/// <summary>
		/// Loads an image file; the file is not kept open.
		/// </summary>
		public EditableBitmap(string fileName)
		{
			Load(fileName);
		}

		/// <summary>
		/// Decodes an encoded image (PNG, JPEG, BMP ...).
		/// </summary>
		public EditableBitmap(byte[] encoded)
		{
			using (var stream = new MemoryStream(encoded))
			using (var image = Image.FromStream(stream))
				Load(image);
		}

		/// <summary>
		/// A blank bitmap with the given resolution; the WPF pixel format picks the storage
		/// (Bgr24, Bgr32, else 32bpp ARGB).
		/// </summary>
		public EditableBitmap(int width, int height, double dpiX, double dpiY, System.Windows.Media.PixelFormat pixelFormat = default)
			: this(width, height, pixelFormat == System.Windows.Media.PixelFormats.Bgr24 ? PixelFormat.Format24bppRgb
				: pixelFormat == System.Windows.Media.PixelFormats.Bgr32 ? PixelFormat.Format32bppRgb
				: PixelFormat.Format32bppArgb)
		{
			bitmap.SetResolution((float)dpiX, (float)dpiY);
		}

		/// <summary>
		/// A bitmap filled with the colour of a solid brush.
		/// </summary>
		public static EditableBitmap New(int width, int height, System.Windows.Media.Brush fill)
		{
			var result = new EditableBitmap(width, height);
			System.Windows.Media.Color c = ((System.Windows.Media.SolidColorBrush)fill).Color;
			result.Fill(Color.FromArgb(c.A, c.R, c.G, c.B));
			return result;
		}

		/// <summary>
		/// A separate copy in 32bpp ARGB (null for null), for drawing on without touching or
		/// degrading the source.
		/// </summary>
		public static EditableBitmap LosslessVersionOf(EditableBitmap source)
		{
			return source?.ToFormat(PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// Replaces the image with the one in an image file.
		/// </summary>
		public void Load(string fileName)
		{
			OperationStarted?.Invoke(this, EventArgs.Empty);
			Release();
			using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
			using (var image = Image.FromStream(stream))
				Load(image);
			ImageLoadDataAvailable?.Invoke(this, new ImageLoadDataEventArgs { DataIsAvailable = true });
		}

		private void Allocate(int width, int height, PixelFormat format)
		{
			if (format != PixelFormat.Format24bppRgb && format != PixelFormat.Format32bppRgb)
				format = PixelFormat.Format32bppArgb;
			bytesPerPixel = format == PixelFormat.Format24bppRgb ? 3 : 4;
			stride = (width * bytesPerPixel + 3) & ~3;
			bits = new byte[stride * height];
			handle = GCHandle.Alloc(bits, GCHandleType.Pinned);
			bitmap = new Bitmap(width, height, stride, format, handle.AddrOfPinnedObject());
			// 96 dots per inch until a resolution is given
			bitmap.SetResolution(96, 96);
		}

		private void Load(Image source)
		{
			Allocate(source.Width, source.Height, source.PixelFormat);
			CopyResolution(source);
			Bitmap from = source as Bitmap ?? new Bitmap(source);
			BitmapData data = from.LockBits(new Rectangle(0, 0, from.Width, from.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
			try
			{
				for (int y = 0; y < from.Height; y++)
					Marshal.Copy(data.Scan0 + y * data.Stride, bits, y * stride, from.Width * bytesPerPixel);
			}
			finally
			{
				from.UnlockBits(data);
				if (from != source)
					from.Dispose();
			}
		}

		private void CopyResolution(Image source)
		{
			if (source.HorizontalResolution > 0 && source.VerticalResolution > 0)
				bitmap.SetResolution(source.HorizontalResolution, source.VerticalResolution);
		}

		private void CopyResolutionTo(Bitmap target)
		{
			if (bitmap.HorizontalResolution > 0 && bitmap.VerticalResolution > 0)
				target.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
		}

		#endregion

		#region Size and format

		public int Width => bitmap.Width;

		public int Height => bitmap.Height;

		public int PixelWidth => bitmap.Width;

		public int PixelHeight => bitmap.Height;

		public uint width => (uint)bitmap.Width;

		public uint height => (uint)bitmap.Height;

		public System.Drawing.Bitmap Bitmap => bitmap;

		public System.Drawing.Bitmap bmp() => bitmap;

		public Image AsImage() => bitmap;

		/// <summary>
		/// The shared bitmap, so drawing on it with Graphics changes these pixels.
		/// </summary>
		public static implicit operator Image(EditableBitmap editable) => editable?.bitmap;

		/// <summary>
		/// Sets the bitmap's dots per inch to match a pixel size.
		/// </summary>
		public void SetResolution(ValtaVel.MillimetersPerPixel pixelSize)
		{
			bitmap.SetResolution((float)(GarviZo.Unit.Units.inchtomm / pixelSize.MillimetersPerPixelX), (float)(GarviZo.Unit.Units.inchtomm / pixelSize.MillimetersPerPixelY));
		}

		public int WidthPixels => bitmap.Width;

		public int HeightPixels => bitmap.Height;

		public double DpiX => bitmap.HorizontalResolution;

		public double DpiY => bitmap.VerticalResolution;

		public double WidthInch => Width / DpiX;

		public double HeightInch => Height / DpiY;

		public PixelFormat PixelFormat => bitmap.PixelFormat;

		public PixelFormat BitmapFormat => bitmap.PixelFormat;

		public int BytesPerPixel => bytesPerPixel;

		public bool ContainsPoint(int x, int y) => x >= 0 && y >= 0 && x < Width && y < Height;

		public bool ContainsPoint(uint x, uint y) => x < width && y < height;

		#endregion

		#region Pixel access

		private int Offset(int x, int y) => y * stride + x * bytesPerPixel;

		private int Offset(int index) => Offset(index % Width, index / Width);

		private Color Read(int o) => Color.FromArgb(bytesPerPixel == 4 && bitmap.PixelFormat != PixelFormat.Format32bppRgb ? bits[o + 3] : 255, bits[o + 2], bits[o + 1], bits[o]);

		private void Write(int o, Color c)
		{
			bits[o] = c.B;
			bits[o + 1] = c.G;
			bits[o + 2] = c.R;
			if (bytesPerPixel == 4)
				bits[o + 3] = c.A;
		}

		public Color GetPixel(int x, int y) => Read(Offset(x, y));

		public Color GetPixel(int index) => Read(Offset(index));

		public Color At(int x, int y) => Read(Offset(x, y));

		public Color At(Point point) => Read(Offset(point.X, point.Y));

		public void GetPixel(int x, int y, out uint argb) => argb = (uint)Read(Offset(x, y)).ToArgb();

		public void GetPixel(uint x, uint y, out uint argb) => argb = (uint)Read(Offset((int)x, (int)y)).ToArgb();

		public void SetPixel(int x, int y, Color color) => Write(Offset(x, y), color);

		public void SetPixel(int index, Color color) => Write(Offset(index), color);

		public void SetPixel(uint x, uint y, uint argb) => Write(Offset((int)x, (int)y), Color.FromArgb((int)argb));

		/// <summary>
		/// Calls action with the linear index (y * Width + x) of every pixel, in parallel.
		/// </summary>
		public void ForEachPixel(Action<int> action)
		{
			Parallel.For(0, Width * Height, action);
		}

		/// <summary>
		/// Clamps a channel value into 0..255.
		/// </summary>
		public int CapRGB(int value) => value < 0 ? 0 : value > 255 ? 255 : value;

		/// <summary>
		/// Gray intensity of a pixel, normalised to 0..1.
		/// </summary>
		public double NPixelIntensity(uint x, uint y)
		{
			Color c = Read(Offset((int)x, (int)y));
			return (c.R * 0.299 + c.G * 0.587 + c.B * 0.114) / 255.0;
		}

		/// <summary>
		/// Locks the whole bitmap for direct access; release with FreeBitmapData.
		/// </summary>
		public BitmapData GetBitmapData() => bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);

		public void FreeBitmapData(BitmapData data) => bitmap.UnlockBits(data);

		public void Fill(Color color)
		{
			ForEachPixel(i => SetPixel(i, color));
		}

		#endregion

		#region Copies

		public EditableBitmap Clone() => new EditableBitmap(this);

		/// <summary>
		/// Copy of the area (x, y, w, h), clipped to the image.
		/// </summary>
		public EditableBitmap Clone(int x, int y, int w, int h)
		{
			Rectangle area = Rectangle.Intersect(new Rectangle(x, y, w, h), new Rectangle(0, 0, Width, Height));
			var result = new EditableBitmap(area.Width, area.Height, PixelFormat);
			for (int row = 0; row < area.Height; row++)
				Buffer.BlockCopy(bits, Offset(area.X, area.Y + row), result.bits, result.Offset(0, row), area.Width * bytesPerPixel);
			result.CopyResolution(bitmap);
			return result;
		}

		/// <summary>
		/// Copies this image's pixels into the target, which must be at least as large.
		/// </summary>
		public void CopyPixels(EditableBitmap target)
		{
			if (target.bytesPerPixel == bytesPerPixel && target.stride == stride && target.bits.Length >= bits.Length)
			{
				Buffer.BlockCopy(bits, 0, target.bits, 0, bits.Length);
				return;
			}
			for (int y = 0; y < Height; y++)
				for (int x = 0; x < Width; x++)
					target.Write(target.Offset(x, y), Read(Offset(x, y)));
		}

		/// <summary>
		/// Cuts this image down to the area (x, y, w, h), clipped to the image.
		/// </summary>
		public void Crop(int x, int y, int w, int h)
		{
			Take(Clone(x, y, w, h));
		}

		/// <summary>
		/// Moves the pixels of other (same format) into this bitmap; other is left empty.
		/// </summary>
		private void Take(EditableBitmap other)
		{
			Release();
			bits = other.bits;
			handle = other.handle;
			bitmap = other.bitmap;
			stride = other.stride;
			other.bits = null;
			other.bitmap = null;
			GC.SuppressFinalize(other);
		}

		public void CopyTo(EditableBitmap target) => CopyPixels(target);

		/// <summary>
		/// Copies the area rect (clipped to the image) into buffer as 32-bit B, G, R, A rows of the
		/// given stride, the layout of WPF's Bgra32 bitmaps; no more than bufferSize bytes are written.
		/// </summary>
		public void CopyPixels(System.Windows.Int32Rect rect, IntPtr buffer, int bufferSize, int stride)
		{
			using (EditableBitmap converted = PixelFormat == PixelFormat.Format32bppArgb ? null : ToFormat(PixelFormat.Format32bppArgb))
			{
				EditableBitmap source = converted ?? this;
				Rectangle area = Rectangle.Intersect(new Rectangle(rect.X, rect.Y, rect.Width, rect.Height), new Rectangle(0, 0, Width, Height));
				int length = Math.Min(area.Width * 4, stride);
				for (int row = 0; row < area.Height && row * stride + length <= bufferSize; row++)
					Marshal.Copy(source.bits, source.Offset(area.X, area.Y + row), buffer + row * stride, length);
			}
		}

		/// <summary>
		/// A System.Drawing copy of the image that the caller owns.
		/// </summary>
		public System.Drawing.Bitmap ToBitmap()
		{
			var result = new Bitmap(Width, Height, PixelFormat);
			CopyResolutionTo(result);
			BitmapData data = result.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat);
			for (int y = 0; y < Height; y++)
				Marshal.Copy(bits, y * stride, data.Scan0 + y * data.Stride, Width * bytesPerPixel);
			result.UnlockBits(data);
			return result;
		}

		/// <summary>
		/// A copy scaled to width x height, e.g. for a thumbnail.
		/// </summary>
		public System.Drawing.Bitmap ToBitmap(int width, int height)
		{
			var result = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Bitmap full = ToBitmap())
			using (var g = Graphics.FromImage(result))
			{
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.DrawImage(full, 0, 0, width, height);
			}
			return result;
		}

		public System.Drawing.Bitmap GetBitmap() => ToBitmap();

		/// <summary>
		/// A SkiaSharp copy of the image (BGRA, unpremultiplied).
		/// </summary>
		public SkiaSharp.SKBitmap SKBitmap
		{
			get
			{
				var result = new SkiaSharp.SKBitmap(Width, Height, SkiaSharp.SKColorType.Bgra8888, SkiaSharp.SKAlphaType.Unpremul);
				using (EditableBitmap argb = ToFormat(PixelFormat.Format32bppArgb))
				{
					IntPtr pixels = result.GetPixels();
					for (int y = 0; y < Height; y++)
						Marshal.Copy(argb.bits, y * argb.stride, pixels + y * result.RowBytes, Width * 4);
				}
				return result;
			}
		}

		/// <summary>
		/// Saves the image in the format its file extension names (.jpg, .bmp, .tif, .gif, else
		/// PNG).
		/// </summary>
		public void Save(string fileName)
		{
			string extension = Path.GetExtension(fileName).ToLowerInvariant();
			ImageFormat format = extension == ".jpg" || extension == ".jpeg" ? ImageFormat.Jpeg
				: extension == ".bmp" ? ImageFormat.Bmp
				: extension == ".tif" || extension == ".tiff" ? ImageFormat.Tiff
				: extension == ".gif" ? ImageFormat.Gif
				: ImageFormat.Png;
			using (Bitmap copy = ToBitmap())
				copy.Save(fileName, format);
		}

		/// <summary>
		/// The image encoded as PNG, e.g. for a checksum of its content.
		/// </summary>
		public byte[] FENDETOSave()
		{
			using (var stream = new MemoryStream())
			using (Bitmap copy = ToBitmap())
			{
				copy.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// A grey copy: each pixel's R, G and B become its grey intensity; alpha is kept.
		/// </summary>
		public EditableBitmap ToGrayscale()
		{
			var result = new EditableBitmap(this);
			result.ForEachPixel(i =>
			{
				Color c = result.GetPixel(i);
				int grey = (int)(c.R * 0.299 + c.G * 0.587 + c.B * 0.114 + 0.5);
				result.SetPixel(i, Color.FromArgb(c.A, grey, grey, grey));
			});
			return result;
		}

		/// <summary>
		/// The mean of each channel over all pixels.
		/// </summary>
		public Color AverageColor()
		{
			long a = 0, r = 0, g = 0, b = 0;
			for (int y = 0; y < Height; y++)
				for (int x = 0; x < Width; x++)
				{
					Color c = GetPixel(x, y);
					a += c.A; r += c.R; g += c.G; b += c.B;
				}
			long n = Math.Max(1L, (long)Width * Height);
			return Color.FromArgb((int)(a / n), (int)(r / n), (int)(g / n), (int)(b / n));
		}

		/// <summary>
		/// A copy in the given pixel format (24bpp RGB, 32bpp RGB, else 32bpp ARGB).
		/// </summary>
		public EditableBitmap ToFormat(PixelFormat format)
		{
			var result = new EditableBitmap(Width, Height, format);
			CopyPixels(result);
			return result;
		}

		#endregion

		#region Adjustments

		/// <summary>
		/// Applies a lookup table to the R, G and B channels; alpha is kept.
		/// </summary>
		private void ApplyLUT(byte[] lut)
		{
			ForEachPixel(i =>
			{
				Color c = GetPixel(i);
				SetPixel(i, Color.FromArgb(c.A, lut[c.R], lut[c.G], lut[c.B]));
			});
		}

		/// <summary>
		/// Spreads the channel values away from (level above 0) or towards (below 0) mid-grey by
		/// level percent: 128 stays, and with level 100 a value of 160 becomes 192.
		/// </summary>
		public void ContrastLevel(int level)
		{
			byte[] lut = new byte[256];
			for (int v = 0; v < 256; v++)
				lut[v] = (byte)CapRGB((int)Math.Round(128 + (v - 128) * (100 + level) / 100.0));
			ApplyLUT(lut);
		}

		/// <summary>
		/// Adds amount to every channel (a negative amount darkens), capped to 0..255.
		/// </summary>
		public void LightenDarken(int amount)
		{
			byte[] lut = new byte[256];
			for (int v = 0; v < 256; v++)
				lut[v] = (byte)CapRGB(v + amount);
			ApplyLUT(lut);
		}

		/// <summary>
		/// Sharpens with the 3x3 kernel [0 -k 0; -k 1+4k -k; 0 -k 0], k = (sharpness + 1) / 10,
		/// reading the neighbours from a copy of the image; the border pixels are kept. A flat
		/// area stays as it is.
		/// </summary>
		public void Sharpen(int sharpness, bool parallel)
		{
			double k = (sharpness + 1) / 10.0;
			int w = Width, h = Height;
			using (EditableBitmap source = Clone())
			{
				Action<int> row = y =>
				{
					if (y == 0 || y == h - 1)
						return;
					for (int x = 1; x < w - 1; x++)
					{
						Color c = source.GetPixel(x, y);
						Color l = source.GetPixel(x - 1, y), r = source.GetPixel(x + 1, y);
						Color t = source.GetPixel(x, y - 1), b = source.GetPixel(x, y + 1);
						SetPixel(x, y, Color.FromArgb(c.A,
							CapRGB((int)Math.Round(c.R * (1 + 4 * k) - k * (l.R + r.R + t.R + b.R))),
							CapRGB((int)Math.Round(c.G * (1 + 4 * k) - k * (l.G + r.G + t.G + b.G))),
							CapRGB((int)Math.Round(c.B * (1 + 4 * k) - k * (l.B + r.B + t.B + b.B)))));
					}
				};
				if (parallel)
					Parallel.For(0, h, row);
				else
					for (int y = 0; y < h; y++)
						row(y);
			}
		}

		/// <summary>
		/// Raises the channel values, scaled to 0..1, to the power 2^((11 - presence) / 11):
		/// presence 11 (MidtoneBias.MidtoneNoBias) keeps the image, higher values lighten the
		/// midtones and lower ones darken them; black and white stay.
		/// </summary>
		public void BiasMidtones(int presence)
		{
			double exponent = Math.Pow(2, (MidtoneBias.MidtoneNoBias - presence) / (double)MidtoneBias.MidtoneNoBias);
			byte[] lut = new byte[256];
			for (int v = 0; v < 256; v++)
				lut[v] = (byte)CapRGB((int)Math.Round(255 * Math.Pow(v / 255.0, exponent)));
			ApplyLUT(lut);
		}

		#endregion

		#region Blending

		/// <summary>
		/// Draws this image over the target, mixing by this image's alpha.
		/// </summary>
		public virtual void BlendWith(EditableBitmap blendTarget)
		{
			BlendWith(blendTarget, new Rectangle(0, 0, Width, Height));
		}

		/// <summary>
		/// Draws the area of this image over the same area of the target, mixing by this image's
		/// alpha.
		/// </summary>
		public virtual void BlendWith(EditableBitmap blendTarget, Rectangle area)
		{
			area.Intersect(new Rectangle(0, 0, Math.Min(Width, blendTarget.Width), Math.Min(Height, blendTarget.Height)));
			for (int y = area.Top; y < area.Bottom; y++)
				for (int x = area.Left; x < area.Right; x++)
				{
					Color s = GetPixel(x, y);
					if (s.A == 0)
						continue;
					Color d = blendTarget.GetPixel(x, y);
					int a = s.A;
					int outA = a + d.A * (255 - a) / 255;
					blendTarget.SetPixel(x, y, Color.FromArgb(outA,
						(s.R * a + d.R * (255 - a)) / 255,
						(s.G * a + d.G * (255 - a)) / 255,
						(s.B * a + d.B * (255 - a)) / 255));
				}
		}

		#endregion

		#region Dispose

		private void Release()
		{
			bitmap?.Dispose();
			bitmap = null;
			if (handle.IsAllocated)
				handle.Free();
			bits = null;
		}

		public void Dispose()
		{
			Release();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the pixel memory when the image is unloaded; the bitmap holds no image
		/// afterwards.
		/// </summary>
		public void Unlock()
		{
			Dispose();
		}

		~EditableBitmap()
		{
			if (handle.IsAllocated)
				handle.Free();
		}

		#endregion
	}

	public static class EditableBitmapExtensions
	{
		/// <summary>
		/// An editable copy of the bitmap.
		/// </summary>
		public static EditableBitmap ToEditableBitmap(this Bitmap bitmap)
		{
			return new EditableBitmap(bitmap);
		}
	}
}
