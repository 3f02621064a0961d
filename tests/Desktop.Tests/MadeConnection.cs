using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    /// <summary>
    /// A made connection for the desktop context (Db): it answers the context's queries from made
    /// rows, or from Answer where a test sets it, and keeps the statements a save sends.
    /// </summary>
    class MadeConnection : DbConnection
    {
        public readonly List<object> Rows = new List<object>();
        public readonly List<DbCommand> Sent = new List<DbCommand>();
        public readonly Context Db;
        public Func<DbCommand, DataTable> Answer;
        public override string ConnectionString { get; set; } = "Data Source=made";
        public override string Database => "GallevanMDF";
        public override string DataSource => "made";
        public override string ServerVersion => "10.00";
        public override ConnectionState State => ConnectionState.Open;
        public override void ChangeDatabase(string name) { }
        public override void Open() { }
        public override void Close() { }
        protected override DbTransaction BeginDbTransaction(IsolationLevel level) => new MadeTransaction { Made = this };
        protected override DbCommand CreateDbCommand() => new MadeCommand { Made = this };

        public MadeConnection(params object[] rows)
        {
            Rows.AddRange(rows);
            Answer = FromRows;
            Db = (Context)FormatterServices.GetUninitializedObject(typeof(Context));
            typeof(DataContext).GetField("objectTrackingEnabled", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Db, true);
            typeof(DataContext).GetField("deferredLoadingEnabled", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Db, true);
            typeof(DataContext).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Db, new object[] { this, typeof(Context).GetField("mappingSource", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) });
        }

        static readonly Dictionary<string, MadeConnection> served = new Dictionary<string, MadeConnection>();

        /// <summary>
        /// Contexts built from the given connection string (as the forms build theirs) read through
        /// this connection: DataContext.Init takes it in place of that string.
        /// </summary>
        public void Serve(string connectionString)
        {
            lock (served)
            {
                if (served.Count == 0)
                    new HarmonyLib.Harmony("Desktop.Tests").Patch(typeof(DataContext).GetMethod("Init", BindingFlags.Instance | BindingFlags.NonPublic), new HarmonyLib.HarmonyMethod(typeof(MadeConnection).GetMethod(nameof(InitOver), BindingFlags.Static | BindingFlags.NonPublic)));
                served[connectionString] = this;
            }
        }

        static void InitOver(ref object connection)
        {
            lock (served)
                if (connection is string text && served.TryGetValue(text, out MadeConnection made))
                    connection = made;
        }

        /// <summary>
        /// A statement sent, with its parameters' values.
        /// </summary>
        public static string Text(DbCommand command) => command.CommandText + string.Concat(command.Parameters.Cast<DbParameter>().Select(p => " " + p.ParameterName + "=" + p.Value));

        /// <summary>
        /// The made rows of the table a query reads, the columns it selects in their order; one
        /// "WHERE [t0].[column] = @p0" is kept to.
        /// </summary>
        DataTable FromRows(DbCommand command)
        {
            MetaType type = Db.Mapping.GetTables().Single(table => command.CommandText.Contains("FROM [dbo].[" + table.TableName.Substring(4) + "]")).RowType;
            List<MetaDataMember> members = type.PersistentDataMembers.Where(member => !member.IsAssociation).ToList();
            List<MetaDataMember> columns = Regex.Matches(command.CommandText.Substring(0, command.CommandText.IndexOf("FROM")), @"\[t0\]\.\[(\w+)\]").Cast<Match>().Select(name => members.Single(member => member.MappedName == name.Groups[1].Value)).ToList();
            var answer = new DataTable();
            columns.ForEach(column => answer.Columns.Add(column.MappedName, Nullable.GetUnderlyingType(column.Type) ?? column.Type));
            Match where = Regex.Match(command.CommandText, @"WHERE \[t0\]\.\[(\w+)\] = @p0");
            foreach (object row in Rows.Where(row => row.GetType() == type.Type && (!where.Success || Equals(members.Single(column => column.MappedName == where.Groups[1].Value).MemberAccessor.GetBoxedValue(row), command.Parameters[0].Value))))
                answer.Rows.Add(columns.Select(column => column.MemberAccessor.GetBoxedValue(row) ?? DBNull.Value).ToArray());
            return answer;
        }
    }

    class MadeTransaction : DbTransaction
    {
        public MadeConnection Made;
        protected override DbConnection DbConnection => Made;
        public override IsolationLevel IsolationLevel => IsolationLevel.ReadCommitted;
        public override void Commit() { }
        public override void Rollback() { }
    }

    class MadeCommand : DbCommand
    {
        readonly SqlCommand parameters = new SqlCommand();
        public MadeConnection Made;
        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get => Made; set => Made = (MadeConnection)value; }
        protected override DbParameterCollection DbParameterCollection => parameters.Parameters;
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new SqlParameter();
        public override object ExecuteScalar() => null;
        public override int ExecuteNonQuery() { Made.Sent.Add(this); return 1; }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => (Made.Answer(this) ?? new DataTable()).CreateDataReader();
    }
}
