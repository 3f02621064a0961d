using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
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
            using (var db = made.Db)
            {
                var tab = new ActionTabViewModel();
                tab.SetDatabase(db);
                tab.SelectedTable = "Slabs";
                tab.TableActions.RemoveAt(1);
                made.Sent.Clear();
                tab.ApplyChanges();
            }
            Assert.Equal(new[] { "DELETE FROM [dbo].[TriggeredProcedures] WHERE ([ProcedureID] = @p0) AND ([Column] = @p1) AND ([ComparisonFrom] IS NULL) AND ([ComparisonTo] IS NULL) AND ([ProcedureName] = @p2) @p0=3 @p1=Slabs.Location @p2=Actions.Slabs_Moved" },
                made.Sent.Select(MadeConnection.Text));
        }

        [Fact]
        public void EachNewCompanyIsSavedWithItsOwnKeyAndContactRow()
        {
            var made = new MadeConnection { Answer = command => null };
            using (var db = made.Db)
            {
                var model = new CompanyAddressViewModel();
                model.SetDatabase(db);
                model.CreateCompany();
                model.BillTo.Company = "North Stone";
                model.CreateCompany();
                model.SaveChanges();
            }
            string[] sent = made.Sent.Select(MadeConnection.Text).ToArray();
            string[] companies = sent.Where(statement => statement.StartsWith("INSERT INTO [dbo].[CompanyAddresses]")).ToArray();
            string[] contacts = sent.Where(statement => statement.StartsWith("INSERT INTO [dbo].[ContactInfo]")).ToArray();
            Assert.Equal(2, companies.Length);
            Assert.Contains("@p14=North Stone", contacts[0]);
            // A company row: @p0 its key, @p1 its contact row's key.
            string[] Keys(string statement) => statement.Split(' ').Where(part => part.StartsWith("@p0=") || part.StartsWith("@p1=")).Select(part => part.Substring(4)).ToArray();
            Assert.Equal(4, companies.SelectMany(Keys).Where(key => key != Guid.Empty.ToString()).Distinct().Count());
            Assert.Equal(contacts.Select(contact => Keys(contact)[0]), companies.Select(company => Keys(company)[1]));
        }

        [Fact]
        public void TheCompaniesAreListedWithTheirAddressesOnTheContextTheSlabPropertiesWereReadThrough()
        {
            Guid contact = Guid.NewGuid();
            var values = new Dictionary<string, object> { { "CompanyAddressID", Guid.NewGuid() }, { "ContactInfoUID", contact }, { "ContactInfoID", contact }, { "ID", "ACME" }, { "BillToCity", "Leeds" } };
            var made = new MadeConnection(new GarteLio.GallevanDatabase.SlabtributeDefinition { DefinitionID = Guid.NewGuid(), Name = "Colour", Type = "Choice" });
            Func<System.Data.Common.DbCommand, DataTable> stored = made.Answer;
            made.Answer = command =>
            {
                if (!command.CommandText.Contains("[dbo].[CompanyAddresses]"))
                    return stored(command);
                // The company's columns, then its contact's, in the order selected.
                string[] columns = Regex.Matches(command.CommandText.Substring(0, command.CommandText.IndexOf("FROM")), @"\]\.\[(\w+)\]").Cast<Match>().Select(match => match.Groups[1].Value).ToArray();
                var companies = new DataTable();
                foreach (string column in columns)
                    companies.Columns.Add(column, column.EndsWith("ID") && column != "ID" ? typeof(Guid) : typeof(string));
                companies.Rows.Add(columns.Select(column => values.TryGetValue(column, out object value) ? value : DBNull.Value).ToArray());
                return companies;
            };
            using (var db = made.Db)
            {
                // The main form reads the slab properties through the context first.
                new GarteLio.SlabtributeDefinitionSet(db);
                var model = new CompanyAddressViewModel();
                model.SetDatabase(db);
                model.SelectedCompany = model.CompaniesAddresses.Single();
                Assert.Equal("Leeds", model.BillTo.City);
            }
        }
    }
}
