using FenreLor;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Imaging
{
	public static class LensCorrect
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EditableBitmap CorrectGridDistortion(	EditableBitmap bmp, Grid grid, Calibration.UpdateStatus statusFunc, 
															bool lighting = false, List<Rectangle> scopes = null) {
			// Each corrected pixel takes the source pixel the grid says it was photographed at,
			// scaled by the grid's lighting correction when asked.
			return CorrectScopes(bmp, scopes, (x, y) => {
				float sx = x, sy = y;
				grid.GetUncorrectedLocation(ref sx, ref sy);
				int ix = (int)System.Math.Round(sx), iy = (int)System.Math.Round(sy);
				if (!bmp.ContainsPoint(ix, iy))
					return null;
				Color c = bmp.GetPixel(ix, iy);
				if (lighting) {
					grid.GetLightingCorrection(x, y, out float r, out float g, out float b, false);
					c = Color.FromArgb(c.A, bmp.CapRGB((int)(c.R * r)), bmp.CapRGB((int)(c.G * g)), bmp.CapRGB((int)(c.B * b)));
				}
				return c;
			}, (progress, result) => statusFunc?.Invoke(progress, result, "Correcting distortion"));
		}

		/// <summary>
		/// Only the scopes (all of the image when none) are corrected, pixel by pixel, the rest
		/// stays white; a pixel with no source pixel stays white too. Progress is reported after
		/// each scope.
		/// </summary>
		private static EditableBitmap CorrectScopes(EditableBitmap bmp, List<Rectangle> scopes, System.Func<int, int, Color?> corrected, System.Action<int, EditableBitmap> progress) {
			var result = new EditableBitmap(bmp.Width, bmp.Height, bmp.PixelFormat);
			result.Fill(Color.White);
			var blocks = scopes ?? new List<Rectangle> { new Rectangle(0, 0, bmp.Width, bmp.Height) };
			for (int i = 0; i < blocks.Count; i++) {
				Rectangle block = ReserveScope(blocks[i], bmp.Width, bmp.Height);
				for (int y = block.Top; y < block.Bottom; y++)
					for (int x = block.Left; x < block.Right; x++) {
						Color? c = corrected(x, y);
						if (c.HasValue)
							result.SetPixel(x, y, c.Value);
					}
				progress(100 * (i + 1) / blocks.Count, result);
			}
			return result;
		}
		/// <summary>
		/// The part of the block that lies in an image of that size.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Rectangle ReserveScope(Rectangle block, int width, int height) {
			return Rectangle.Intersect(block, new Rectangle(0, 0, width, height));
		}
		#region Perspective Correction
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EditableBitmap CorrectPerspectiveDistortion(EditableBitmap bmp, Homography h, 
														HomographyFilter.UpdateStatus statusFunc, List<Rectangle> scopes = null) {
			// Each corrected pixel takes the source pixel the homography maps onto it.
			return CorrectScopes(bmp, scopes, (x, y) => {
				h.ToSrc((uint)x, (uint)y, out uint sx, out uint sy);
				return bmp.ContainsPoint(sx, sy) ? bmp.GetPixel((int)sx, (int)sy) : (Color?)null;
			}, (progress, result) => statusFunc?.Invoke(progress));
		}
		#endregion
	}
}
