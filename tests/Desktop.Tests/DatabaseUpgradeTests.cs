using ServiceContracts;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    /// <summary>
    /// Database setup and upgrade on made settings: no server answers and no upgrade script ships.
    /// </summary>
    public class DatabaseUpgradeTests
    {
        const string Absent = "Data Source=shopsql-absent.invalid;Initial Catalog=GallevanMDF;User ID=sa;Password=none;Connect Timeout=2";

        [Fact]
        public void SetupReportsTheDatabaseCouldNotBeCreatedAndAnUpgradeStopsAtItsFirstMissingScript()
        {
            using (var parameters = new Context.DBSetupAndUpgradeParameters(Absent, null, null, null))
            {
                Assert.False(Context.SetupDatabase(parameters, false, false, false));
                Assert.Contains("The database could not be created", GallevanDBUpgrade.GetSqlStatusLog());
                Assert.False(GallevanDBUpgrade.UpdateMinorVersion(parameters));
                Assert.Contains("AddSynchTable: its script is not in this build.", GallevanDBUpgrade.GetSqlStatusLog());
                Assert.DoesNotContain("AddTSQLBasedUtilites", GallevanDBUpgrade.GetSqlStatusLog());
            }
        }
    }
}
