/*
 * Saves an EditableBitmap as a PNG at a given location and can delete that file again. SaveImage
 * makes sure the location's folder exists, then writes through the supplied FileHelper or, when
 * none was given, through one it creates and disposes for that save. Assigning Image clears the
 * disposed flag, so a new image can be saved after Dispose.
 */
using PelleVio;
using System;
using System.Runtime.CompilerServices;

namespace Imaging {
	#region Code 5
	public sealed class SplitSaveImage : IDisposable
	{
		#region Code 5
		FileHelper fileHelper;
		string location;
		bool saved;
		#endregion

		#region Code 5
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SplitSaveImage(string location, FileHelper fileHelper = null) {
			this.fileHelper = fileHelper;
			this.location = location;
		}
		#endregion

		#region Code 5a
		bool disposed;
		EditableBitmap image;

		public EditableBitmap Image {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return image;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				image = value;
				disposed = false;
			}
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool DeleteSavedImage() {
			// Nothing saved leaves nothing to delete.
			if (!saved)
				return true;
			GetSavePath(out string full, out string file);
			// saved turns false only when the removal reports success; without a helper the static
			// FileHelper.Delete removes the file.
			saved = !(fileHelper?.RemoveFile(full) ?? FileHelper.Delete(full));
			return !saved;
        }

		#region Code 5 Save
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SaveImage() {
			// Without an image, after disposal, or when the folder can't be made, nothing is
			// written and saved keeps its value.
			if (image is null || disposed || !CheckSaveLocation())
				return false;
			GetSavePath(out string full, out string file);
			// The image is saved as a PNG under its location, through the file helper when there is one.
			using (var helper = fileHelper is null ? new FileHelper() : null)
				saved = (fileHelper ?? helper).SaveImage(image, full, System.Drawing.Imaging.ImageFormat.Png, "png");
			return saved;
        }
		/// <summary>
		/// The folder of the location exists, or is made.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckSaveLocation() {
			string folder = System.IO.Path.GetDirectoryName(location);
			// A bare file name has no folder part, so there is nothing to create.
			if (string.IsNullOrEmpty(folder))
				return true;
			return fileHelper?.CreateDirectory(folder, true) ?? System.IO.Directory.CreateDirectory(folder).Exists;
		}
		#endregion

		#region Code 5
		/// <summary>
		/// A location such as "scan" is saved as "scan.png"; one with any extension, such as
		/// "scan.jpg", is used as it is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GetSavePath(out string full, out string file) {
			// the file helper gives a location without an extension ".png"
			full = System.IO.Path.HasExtension(location) ? location : location + ".png";
			file = System.IO.Path.GetFileName(location);
		}
		#endregion

		#region Code 5a
		public bool Disposed => disposed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dispose(bool disposing) {
			// Runs once; later calls do nothing until Image is set again.
			if (disposed == false) {
				if (disposing) {
					// Free other state (managed objects).
					if (image is not null)
						image.Dispose();
					image = null;
				}
				disposed = true;
			}
		}
		#endregion
	}
	#endregion
}
