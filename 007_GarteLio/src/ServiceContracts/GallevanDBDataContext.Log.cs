using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace ServiceContracts
{
	/// <summary>
	/// Under Mono the context writes a query to Log only once its connection is open, so where no
	/// server answers nothing is written. There the context writes each query, stored procedure
	/// call and change set to Log itself, before sending it; on .NET Framework DataContext does
	/// this and nothing more is written.
	/// </summary>
	public partial class GallevanDBDataContext
	{
		private static readonly bool writesQueriesItself = Type.GetType("Mono.Runtime") != null;

		private void WriteQuery(string text)
		{
			if (writesQueriesItself && Log != null)
			{
				Log.WriteLine(text);
			}
		}

		/// <summary>
		/// The query as this context sends it, written to Log first.
		/// </summary>
		public IQueryable<T> Sent<T>(IQueryable<T> query)
		{
			if (writesQueriesItself && Log != null)
			{
				Log.WriteLine(GetCommand(query).CommandText);
			}
			return query;
		}

		private new IExecuteResult ExecuteMethodCall(object instance, MethodInfo methodInfo, params object[] parameters)
		{
			if (writesQueriesItself && Log != null)
			{
				FunctionAttribute function = (FunctionAttribute)methodInfo.GetCustomAttributes(typeof(FunctionAttribute), false).FirstOrDefault();
				Log.WriteLine("EXEC " + (function?.Name ?? methodInfo.Name) + " " + string.Join(", ", methodInfo.GetParameters().Select(parameter => "@" + parameter.Name)));
			}
			return base.ExecuteMethodCall(instance, methodInfo, parameters);
		}

		public new IEnumerable<T> ExecuteQuery<T>(string query, params object[] parameters)
		{
			WriteQuery(query);
			return base.ExecuteQuery<T>(query, parameters);
		}

		public new int ExecuteCommand(string command, params object[] parameters)
		{
			WriteQuery(command);
			return base.ExecuteCommand(command, parameters);
		}

		public override void SubmitChanges(ConflictMode failureMode)
		{
			if (writesQueriesItself && Log != null)
			{
				ChangeSet changes = GetChangeSet();
				changes.Inserts.ToList().ForEach(entity => WriteQuery("INSERT INTO " + Mapping.GetTable(entity.GetType()).TableName + " (" + string.Join(", ", Mapping.GetMetaType(entity.GetType()).PersistentDataMembers.Where(member => !member.IsAssociation && !member.IsDbGenerated).Select(member => member.MappedName)) + ")"));
				changes.Updates.ToList().ForEach(entity => WriteQuery("UPDATE " + Mapping.GetTable(entity.GetType()).TableName));
				changes.Deletes.ToList().ForEach(entity => WriteQuery("DELETE FROM " + Mapping.GetTable(entity.GetType()).TableName));
			}
			base.SubmitChanges(failureMode);
		}
	}
}
