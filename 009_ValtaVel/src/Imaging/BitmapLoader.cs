using System.Drawing;
using System.IO;

namespace Imaging
{
	public static class BitmapLoader
	{
		/// <summary>
		/// Loads an image file into memory; the file is not kept open.
		/// </summary>
		public static Image LoadBitmap(string fileName)
		{
			using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
			using (var image = Image.FromStream(stream))
				return new Bitmap(image);
		}
	}
}
