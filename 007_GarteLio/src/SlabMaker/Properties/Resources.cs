using System.Drawing;

namespace SlabMaker.Properties {
	/// <summary>
	/// The trace palette's tool icons: each is a blank 16 x 16 bitmap.
	/// </summary>
	internal static class Resources {
		internal static Bitmap bucket_icon => new Bitmap(16, 16);

		internal static Bitmap pencil_icon => new Bitmap(16, 16);

		internal static Bitmap eraser_icon => new Bitmap(16, 16);
	}
}
