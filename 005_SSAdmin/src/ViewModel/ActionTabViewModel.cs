/*
 * Edits the triggered procedures stored per table in a GallevanDBDataContext. SetDatabase must
 * come first: it loads the table names and selects the first table, which loads that table's
 * procedures into TableActions as TriggeredProcedureViewModel wrappers. Edits stay in the wrappers
 * until ApplyChanges copies them into the entities, queues inserts for new rows and deletes for
 * stored rows no longer listed, submits once and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ServiceContracts;
using GarteLio;
using SSAdmin.Properties;

namespace SSAdmin.ViewModel
{
	public class ActionTabViewModel : BaseTabViewModel
	{
		GallevanDBDataContext Database;
		TriggeredProcedureViewModel selectedAction;
		string selectedTable;

		public bool ChangesPending { get; private set; } = false;

		public List<string> Tables { get; private set; }

		public BindingList<TriggeredProcedureViewModel> TableActions { get; private set; }

		public TriggeredProcedureViewModel SelectedAction
		{
			get
			{
				return selectedAction;
			}
			set
			{
				selectedAction = value;
				// Assigning null stores it but raises no notification.
				if (value != null)
					RaisePropertyChanged("SelectedAction");
			}
		}

		#region Action Changes
		void UpdateProcedures()
		{
			Procedures = Database.GetActionsForTable(SelectedTable).Select(proc => proc.ActionName).ToList();
		}

		void UpdatePropertyChoices()
		{
			// Holds "Table.Column" for each action of the selected table, then "[t].[ID]" for
			// every table (table Orders gives "[Orders].[ID]"), then the status column syntax.
			PropertyChoices = Database.GetActionsForTable(SelectedTable).Select(proc => $"{proc.TableName}.{proc.ColumnName}").ToList();
			PropertyChoices.AddRange(Database.ListTables().Select(t => $@"[{t}].[ID]"));
			PropertyChoices.Add(Resources.StatusColumnSyntax);
		}

		public List<string> Procedures { get; private set; }

		public List<string> PropertyChoices { get; private set; }

		public List<string> Choices { get; private set; } = new List<string>((ChangesProceduresUtilities.Comparisons.Select(x => SlabtributeChoice.GetDisplayString(x))));
		#endregion Action Changes

		public string SelectedTable
		{
			get
			{
				return selectedTable;
			}
			set
			{
				// Null or empty is ignored, so the previous table and list stay. Any other value
				// reloads TableActions, even the same table, and discards unsaved edits in the
				// list.
				if (value is null || value == "")
					return;
				selectedTable = value;
				UpdateChanges();
			}
		}

		public ActionTabViewModel() : base()
		{
		}

		public void SetDatabase(GallevanDBDataContext database)
		{
			this.Database = database;
			// With a null database, Tables and TableActions stay unset.
			if (database == null)
				return;
			Tables = database.ListTables();
			// SelectFirstTable replaces this list through UpdateChanges when there is at least one
			// table. With no tables, this empty list remains.
			TableActions = new BindingList<TriggeredProcedureViewModel>();
			TableActions.ListChanged += TableProcedures_ListChanged;
			SelectFirstTable();
		}

		void SelectFirstTable()
		{
			if (Tables.Count > 0)
				SelectedTable = Tables[0];
		}

		void UpdateChanges()
		{
			var actions = Database.GetTriggeredProceduresForTable(SelectedTable);
			// A new list each time. The handler is attached only after filling, so the initial
			// Adds do not set ChangesPending.
			TableActions = new BindingList<TriggeredProcedureViewModel>();
			foreach (var proc in actions)
				TableActions.Add(new TriggeredProcedureViewModel(proc));
			TableActions.ListChanged += TableProcedures_ListChanged;
		}

		void TableProcedures_ListChanged(object sender, ListChangedEventArgs e)
		{
			// Any add, removal or item change sets the flag; only ApplyChanges clears it.
			ChangesPending = true;
		}

		public void ApplyChanges()
		{
			// Apply copies each wrapper's edits into its entity. ProcedureID 0 marks a row not yet
			// stored, so it is queued for insert.
			for (int t = 0; t < TableActions.Count; t++)
			{
				var item = TableActions[t];
				item.Apply();
				var proc = item.Procedure;
				if (proc.ProcedureID == 0)
					Database.TriggeredProcedures.InsertOnSubmit(proc);
			}
			// Stored procedures of this table whose ID matches no listed row were removed from the
			// list, so they are queued for deletion.
			var missingProcedures = Database.GetTriggeredProceduresForTable(SelectedTable).Where(IsProcedureVisible).ToList();
			foreach (var procedure in missingProcedures)
				Database.TriggeredProcedures.DeleteOnSubmit(procedure);

			// All inserts, updates and deletes go in one SubmitChanges. The reload then rebuilds
			// the wrappers from the stored rows.
			Database.SubmitChanges();
			UpdateChanges();
			ChangesPending = false;
		}

		bool IsProcedureVisible(TriggeredProcedure item)
		{
			// True when no listed row's procedure has the same ProcedureID.
			return TableActions.All(action => item.ProcedureID != action.Procedure.ProcedureID);
		}
	}

	/// <summary>
	/// Wraps one TriggeredProcedure. Edits live in its own fields and reach the entity only through
	/// Apply.
	/// </summary>
	public class TriggeredProcedureViewModel
	{
		string columnName;
		string changeFrom;
		string changeTo;
		string action;

		public List<string> ColumnChoices { get; private set; } = new List<string>() { Resources.UseDifferentColumn };

		public List<string> ToAndFromChoices { get; private set; } = new List<string>() { Resources.AnyValue, Resources.IsNull };

		public List<string> ActionChoices { get; private set; } = new List<string>(ChangesProceduresUtilities.Procedures.Select(x => x.DisplayName));
		public string ColumnName
		{
			get
			{
				return columnName;
			}
			set
			{
				columnName = value;
			}
		}

		public string ChangeFrom
		{
			get
			{
				return changeFrom;
			}
			set
			{
				changeFrom = value;
			}
		}

		public string ChangeTo
		{
			get
			{
				return changeTo;
			}
			set
			{
				changeTo = value;
			}
		}

		public string Action
		{
			get
			{
				return action;
			}
			set
			{
				action = value;
			}
		}

		public TriggeredProcedure Procedure { get; private set; }

		public TriggeredProcedureViewModel(TriggeredProcedure procedure)
		{
			// A null argument gets a new blank entity, so the wrapper can stand for a row not yet
			// stored.
			if (procedure == null)
			{
				procedure = new TriggeredProcedure();
			}
			Procedure = procedure;

			ColumnName = procedure.Column;
			ChangeFrom = procedure.ComparisonFrom;
			ChangeTo = procedure.ComparisonTo;
			// The stored procedure name is shown as a display name; Apply maps it back.
			Action = ChangesProceduresUtilities.DisplayForProcedure(procedure.ProcedureName);
		}

		public void Apply()
		{
			Procedure.Column = ColumnName;
			Procedure.ComparisonFrom = ChangeFrom;
			Procedure.ComparisonTo = ChangeTo;
			Procedure.ProcedureName = ChangesProceduresUtilities.ProcedureForDisplay(Action);
		}
	}
}
