using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using SSAdmin.ViewModel;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's view models over made rows: a made connection answers the context's queries and records each
    /// statement with its parameter values.
    /// </summary>
    public class SSAdminMadeRowsTests
    {
        class MadeConnection : DbConnection
        {
            public Func<DbCommand, DataTable> Answer;
            public List<string> Sent = new List<string>();
            ConnectionState state;
            public override string ConnectionString { get; set; }
            public override string Database => "GallevanMDF";
            public override string DataSource => "made";
            public override string ServerVersion => "10.50.0000";
            public override ConnectionState State => state;
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() => state = ConnectionState.Closed;
            public override void Open() => state = ConnectionState.Open;
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new MadeTransaction { Made = this };
            protected override DbCommand CreateDbCommand() => new MadeCommand { Made = this };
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
            public MadeConnection Made;
            readonly SqlParameterCollection parameters = new SqlCommand().Parameters;
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get => Made; set => Made = (MadeConnection)value; }
            protected override DbParameterCollection DbParameterCollection => parameters;
            protected override DbTransaction DbTransaction { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() => new SqlParameter();
            DataTable Run()
            {
                Made.Sent.Add(CommandText + string.Concat(parameters.Cast<SqlParameter>().Select(p => " " + p.ParameterName + "=" + p.Value)));
                return Made.Answer(this) ?? new DataTable();
            }
            public override int ExecuteNonQuery() { Run(); return 1; }
            public override object ExecuteScalar() => Run().Rows.Cast<DataRow>().Select(row => row[0]).FirstOrDefault();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Run().CreateDataReader();
        }

        /// <summary>
        /// A context whose provider sends its commands to the made connection and reads its answers.
        /// </summary>
        static ServiceContracts.GallevanDBDataContext Context(MadeConnection made)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.NonPublic;
            var db = new ServiceContracts.GallevanDBDataContext("Data Source=made;Initial Catalog=GallevanMDF;User ID=sa;Password=none");
            object provider = typeof(DataContext).GetField("provider", all).GetValue(db);
            object manager = typeof(SqlProvider).GetField("conManager", all).GetValue(provider);
            manager.GetType().GetField("connection", all).SetValue(manager, made);
            Type compiler = typeof(DataContext).Assembly.GetType("System.Data.Linq.SqlClient.ObjectReaderCompiler");
            typeof(SqlProvider).GetField("readerCompiler", all).SetValue(provider, Activator.CreateInstance(compiler, all, null, new[] { typeof(DbDataReader), typeof(SqlProvider).GetField("services", all).GetValue(provider) }, null));
            return db;
        }

        static DataTable Rows(string columns, params object[][] rows)
        {
            var table = new DataTable();
            foreach (string column in columns.Split(','))
                table.Columns.Add(column, column.EndsWith("ID") ? typeof(int) : typeof(string));
            foreach (object[] row in rows)
                table.Rows.Add(row);
            return table;
        }

        [Fact]
        public void ApplyOnTheSlabsTableDeletesOnlyARemovedSlabsProcedure()
        {
            DataTable procedures = Rows("ProcedureID,Column,ComparisonFrom,ComparisonTo,ProcedureName",
                new object[] { 1, "JobItems.Status", null, "Done", "Actions.JobItems_Done" }, new object[] { 2, "Slabs.Status", null, "Sold", "Actions.Slabs_Sold" }, new object[] { 3, "Slabs.Location", null, null, "Actions.Slabs_Moved" });
            var made = new MadeConnection();
            made.Answer = command => command.CommandText.Contains("INFORMATION_SCHEMA") ? Rows("TABLE_NAME", new object[] { "JobItems" }, new object[] { "Slabs" })
                : command.CommandText.StartsWith("SELECT") ? procedures.Select().Where(row => command.Parameters.Count == 0 || ((string)row["Column"]).StartsWith(((string)command.Parameters[0].Value).TrimEnd('%'))).Aggregate(procedures.Clone(), (table, row) => { table.ImportRow(row); return table; }) : null;
            using (var db = Context(made))
            {
                var tab = new ActionTabViewModel();
                tab.SetDatabase(db);
                tab.SelectedTable = "Slabs";
                tab.TableActions.RemoveAt(1);
                made.Sent.Clear();
                tab.ApplyChanges();
            }
            Assert.Equal(new[] { "DELETE FROM [dbo].[TriggeredProcedures] WHERE ([ProcedureID] = @p0) AND ([Column] = @p1) AND ([ComparisonFrom] IS NULL) AND ([ComparisonTo] IS NULL) AND ([ProcedureName] = @p2) @p0=3 @p1=Slabs.Location @p2=Actions.Slabs_Moved" },
                made.Sent.Where(statement => !statement.StartsWith("SELECT")));
        }

        [Fact]
        public void EachNewCompanyIsSavedWithItsOwnKeyAndContactRow()
        {
            var made = new MadeConnection { Answer = command => null };
            using (var db = Context(made))
            {
                var model = new CompanyAddressViewModel();
                model.SetDatabase(db);
                model.CreateCompany();
                model.BillTo.Company = "North Stone";
                model.CreateCompany();
                model.SaveChanges();
            }
            string[] companies = made.Sent.Where(statement => statement.StartsWith("INSERT INTO [dbo].[CompanyAddresses]")).ToArray();
            string[] contacts = made.Sent.Where(statement => statement.StartsWith("INSERT INTO [dbo].[ContactInfo]")).ToArray();
            Assert.Equal(2, companies.Length);
            Assert.Contains("@p14=North Stone", contacts[0]);
            // A company row: @p0 its key, @p1 its contact row's key.
            string[] Keys(string statement) => statement.Split(' ').Where(part => part.StartsWith("@p0=") || part.StartsWith("@p1=")).Select(part => part.Substring(4)).ToArray();
            Assert.Equal(4, companies.SelectMany(Keys).Where(key => key != Guid.Empty.ToString()).Distinct().Count());
            Assert.Equal(contacts.Select(contact => Keys(contact)[0]), companies.Select(company => Keys(company)[1]));
        }
    }
}
