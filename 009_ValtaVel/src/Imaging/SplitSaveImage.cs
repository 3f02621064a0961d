using PelleVio;
using System;
using System.Runtime.CompilerServices;

namespace Imaging {
	#region Code 5
	/// <summary>
	/// Holds one image and the location it is saved under; disposing releases the image.
	/// </summary>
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
				// Assigning a new image clears the disposed flag so the wrapper is usable again
				// after Dispose.
				disposed = false;
			}
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool DeleteSavedImage() {
            return true;
        }

		#region Code 5 Save
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SaveImage() {
            return true;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool CheckSaveLocation() {
			return true;
		}
		#endregion

		#region Code 5
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GetSavePath(out string full, out string file) {
			full = null;
			file = null;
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
			// Repeated calls do nothing after the first.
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
