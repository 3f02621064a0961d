using System.Collections.Generic;
using System.Linq;
using SSAdmin.Properties;

namespace SSAdmin.ViewModel
{
	/// <summary>
	/// The values a triggered-procedure rule compares a column against, and the procedures a rule
	/// can run, each under the name the database stores and the name the user sees.
	/// </summary>
	public static class ChangesProceduresUtilities
	{
		public class ProcedureChoice
		{
			public string Name { get; set; }
			public string DisplayName { get; set; }
		}

		public static readonly List<string> Comparisons = new List<string>() { Resources.AnyValue, Resources.IsNull };

		public static readonly List<ProcedureChoice> Procedures = new List<ProcedureChoice>();

		/// <summary>
		/// A procedure with no display name is shown under its stored name.
		/// </summary>
		public static string DisplayForProcedure(string procedureName)
		{
			return Procedures.FirstOrDefault(p => p.Name == procedureName)?.DisplayName ?? procedureName;
		}

		public static string ProcedureForDisplay(string displayName)
		{
			return Procedures.FirstOrDefault(p => p.DisplayName == displayName)?.Name ?? displayName;
		}
	}
}
