using System;
using System.IO;

namespace PelleVio
{
	/// <summary>
	/// Program-wide facts: whether the internet (a monitored resource) is reachable, and where the
	/// program is installed.
	/// </summary>
	public static class FENDETO
	{
		/// <summary>
		/// Cleared when a monitored resource becomes unavailable, set again when it is back.
		/// </summary>
		public static bool Internet = true;

		/// <summary>
		/// The program's folder, and the product folder that holds it (and the product's
		/// documents).
		/// </summary>
		public static void GetProgramDir(out string appDir, out string productDir)
		{
			appDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
			productDir = Path.GetDirectoryName(appDir);
		}
	}
}
