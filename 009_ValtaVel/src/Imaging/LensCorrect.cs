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
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static Rectangle ReserveScope(Rectangle block, int width, int height) {
			return Rectangle.Empty;
		}
		#region Perspective Correction
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EditableBitmap CorrectPerspectiveDistortion(EditableBitmap bmp, Homography h, 
														HomographyFilter.UpdateStatus statusFunc, List<Rectangle> scopes = null) {
			return null;
		}
		#endregion
	}
}
