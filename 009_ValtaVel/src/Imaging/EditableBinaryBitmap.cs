/*
 * Keeps a one-bit mask in an ordinary bitmap by alpha alone: pixels are written as opaque black or
 * transparent and read back as on when alpha is nonzero. BlendFrom marks pixels where another
 * bitmap differs from its background. BlendWith paints the marked pixels onto another bitmap in
 * one colour. Overloads without an area cover the whole mask, and those without a colour use
 * DefaultBlendColor.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace Imaging
{
	public class EditableBinaryBitmap : EditableBitmap
	{
		#region Pixel Setter and Getter

		private Color _defaultBlendColor;

		[MethodImpl(MethodImplOptions.NoInlining)]
		/// <summary>
		/// An on pixel is opaque black, an off pixel transparent.
		/// </summary>
		public void SetBinaryPixel(int x, int y, bool on)
		{
			SetPixel(x, y, on ? Color.Black : Color.Transparent);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool GetBinaryPixel(int x, int y)
		{
			// Only alpha is tested, so any pixel with nonzero alpha reads as on, even one not
			// written through SetBinaryPixel.
			return GetPixel(x, y).A != 0;
		}
		public Color DefaultBlendColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _defaultBlendColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_defaultBlendColor = value;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendFrom(EditableBitmap source)
		{
			BlendFrom(source, new Rectangle(0, 0, Width, Height));
		}
		/// <summary>
		/// Turns on the pixels of the area where the source differs from its background colour.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendFrom(EditableBitmap source, Rectangle area)
		{
			// Clips the area to the overlap of both bitmaps so neither is read or written out of
			// range: a 10x10 mask, an 8x12 source and area (-5,-5,20,20) leave (0,0,8,10).
			area.Intersect(new Rectangle(0, 0, System.Math.Min(Width, source.Width), System.Math.Min(Height, source.Height)));
			for (int y = area.Top; y < area.Bottom; y++)
				for (int x = area.Left; x < area.Right; x++)
					if (source.GetPixel(x, y).ToArgb() != source.DefaultBackgroundColor.ToArgb())
						SetBinaryPixel(x, y, true);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BlendWith(EditableBitmap blendTarget)
		{
			BlendWith(blendTarget, DefaultBlendColor);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BlendWith(EditableBitmap blendTarget, Rectangle area)
		{
			BlendWith(blendTarget, DefaultBlendColor, area);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendWith(EditableBitmap blendTarget, Color blendColor)
		{
			BlendWith(blendTarget, blendColor, new Rectangle(0, 0, Width, Height));
		}
		/// <summary>
		/// Paints the on pixels of the area onto the target in the colour.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BlendWith(EditableBitmap blendTarget, Color blendColor, Rectangle area)
		{
			area.Intersect(new Rectangle(0, 0, System.Math.Min(Width, blendTarget.Width), System.Math.Min(Height, blendTarget.Height)));
			for (int y = area.Top; y < area.Bottom; y++)
				for (int x = area.Left; x < area.Right; x++)
					if (GetBinaryPixel(x, y))
						blendTarget.SetPixel(x, y, blendColor);
		}
		#endregion
	}
}
