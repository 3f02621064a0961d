using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace CalvoTia {
	/// <summary>
	/// Images kept as files beside the program, found by the parts of their name.
	/// </summary>
	public static class DynamicFile {
		/// <summary>
		/// The PNG image under the program folder whose path is the non-empty parts in order
		/// (folders, then the file name); null when there is none.
		/// </summary>
		public static Bitmap PBDUM(params string[] parts) {
			string[] names = parts.Where(part => !string.IsNullOrEmpty(part)).ToArray();
			if (names.Length == 0) {
				return null;
			}
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine(names) + ".png");
			return File.Exists(path) ? new Bitmap(path) : null;
		}
	}
}
