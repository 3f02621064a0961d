using System;
using System.IO;

namespace ZENTAREN {
	public enum ExportImportTypes {
		None, FENDETODrw, Dxf, Sh1Tool, Sh4Tool, GCode
	}

	public class ImportDescription
	{
		public string ID { get; set; }
		public string Extension { get; set; }
		public string Description { get; set; }
		public string MultipleFiles { get; set; }
		public int Rating { get; set; }
		public string DefaultExtension { get; set; }
		/// <summary>
		/// 1. Left out parent window handle
		/// 2. Absolute Path to directory containing unified IO json files with image descriptions, ratings, etc.
		/// </summary>
		public Func<System.Windows.Window, string, bool> Import { get; set; }
	}

	public class ExportDescription
	{
		public string ID { get; set; }
		public string Extension { get; set; }
		public string Description { get; set; }
		public string MultipleFiles { get; set; }
		public int Rating { get; set; }
		public string DefaultExtension { get; set; }
		/// <summary>
		/// Takes the parent window and returns a string, and this type says nothing more about the
		/// result.
		/// </summary>
		public Func<System.Windows.Window, string> Export { get; set; }
	}
}
