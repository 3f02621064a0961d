using System;
using System.Runtime.InteropServices;

namespace Imaging.Interop
{
	internal static class SafeNativeMethods
	{
		/// <summary>
		/// Frees a GDI object such as the HBITMAP from Bitmap.GetHbitmap.
		/// </summary>
		[DllImport("gdi32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		internal static extern bool DeleteObject(IntPtr hObject);
	}
}
