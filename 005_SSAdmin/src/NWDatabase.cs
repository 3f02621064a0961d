using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GarteLio;

namespace SSAdmin
{
	/// <summary>
	/// The database the administration screens save to: the main form gives it the database of the
	/// current connection.
	/// </summary>
	public static class NWDatabase
	{
		public static readonly NWBaseInfo BaseInfo = new NWBaseInfo();

		public static ServiceContracts.GallevanDBDataContext Database { get; set; }

		/// <summary>
		/// Writes the definitions of the set, with their choices, to the database; returns the
		/// errors met, none when they were saved.
		/// </summary>
		public static List<string> SaveSlabtributeDefinitions(SlabtributeDefinitionSet definitionSet)
		{
			List<string> errors = new List<string>();
			if (!definitionSet.Save(Database))
			{
				errors.Add(Database.SQLResults ?? "The slabtribute definitions could not be saved.");
			}
			return errors;
		}
	}

	public class NWBaseInfo
	{
		public NWSAInfo NWDatabaseInfo { get; } = new NWSAInfo();
	}

	/// <summary>
	/// Reports the results of a database action to the user.
	/// </summary>
	public class NWSAInfo
	{
		/// <summary>
		/// Shows the errors of an action under the caption given; true when there were none.
		/// </summary>
		public bool MessageResults(List<string> errors, string caption)
		{
			if (errors.Count == 0)
			{
				return true;
			}
			MessageBox.Show(string.Join(Environment.NewLine, errors), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}
	}
}
