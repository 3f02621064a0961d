using System;
using System.Data.SqlClient;
using System.IO;
using GarteLio;
using PelleVio;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    /// <summary>
    /// The context's log on made settings: what it would send is written before the absent server
    /// is reached, and the failure names that server.
    /// </summary>
    public class DatabaseLogTests
    {
        const string Absent = "Data Source=shopsql-absent.invalid;Initial Catalog=GallevanMDF;User ID=sa;Password=none;Connect Timeout=2";

        [Fact]
        public void TheDefinitionSetAndTheRolesWriteTheirQueriesBeforeReachingTheServer()
        {
            StringWriter log = new StringWriter();
            using (Context db = new Context(Absent) { Log = log })
            {
                SqlException failure = Assert.ThrowsAny<SqlException>(() => db.GetCachedSlabtributeDefs());
                Assert.Throws<SqlException>(() => db.GetRoles());
                Assert.Contains("shopsql-absent.invalid", new ExceptionForm(failure).Details);
            }
            Assert.Contains("FROM [dbo].[SlabtributeDefinitions] AS [t0]", log.ToString());
            Assert.Contains("EXEC SSAdmin.GetRoles", log.ToString());
        }

        [Fact]
        public void SettingTheVendorsAndTheCompanyAddressesWritesTheirReadsBeforeReachingTheServer()
        {
            StringWriter log = new StringWriter();
            using (Context db = new Context(Absent) { Log = log })
            {
                Assert.ThrowsAny<SqlException>(() => new JobManagement.VendorControl().SetDatabase(db));
                Assert.ThrowsAny<SqlException>(() => new SSAdmin.ViewModel.CompanyAddressViewModel().SetDatabase(db));
            }
            Assert.Contains("FROM [dbo].[Vendors]", log.ToString());
            Assert.Contains("FROM [dbo].[CompanyAddresses] AS [t0]", log.ToString());
        }
    }
}
