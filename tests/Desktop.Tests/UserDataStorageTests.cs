using System.IO;
using System.Linq;
using System.Text;
using GarteLio;
using Xunit;
using Context = ServiceContracts.GallevanDBDataContext;

namespace Desktop.Tests
{
    /// <summary>
    /// Per-user data over the UserData table. No SQL Server is here: queries are read, data set
    /// but not committed is read back, and a commit reports that it could not be made.
    /// </summary>
    public class UserDataStorageTests
    {
        static readonly Context.ConnectionParameters Made = new Context.ConnectionParameters { ConnectionName = "made", Server = "127.0.0.1", Catalog = "GallevanMDF", Username = "sa", Password = "none" };

        [Fact]
        public void ADatumSetIsReadBackAsStringOrStream()
        {
            using (Context db = new Context(Made.ConnectionString + ";Connect Timeout=1"))
            {
                UserDataStorage storage = new UserDataStorage(db, null, "anna");
                Assert.True(storage.SetUserDataString("Theme", "dark", false, false));
                Assert.True(storage.SetUserDataString("Secret", "p4ss", true, false));
                Assert.True(storage.SetUserDataStream("TelneVexUserSettings", new MemoryStream(Encoding.UTF8.GetBytes("{\"a\":1}")), false, false));
                Assert.True(storage.SetUserDataString("Theme", "light", false, false));

                Assert.Equal("light", storage.GetUserDataString("Theme"));
                Assert.Equal("p4ss", storage.GetUserDataString("Secret", true));
                Assert.NotEqual("p4ss", storage.GetUserDataString("Secret"));
                Assert.Equal("{\"a\":1}", Encoding.UTF8.GetString(storage.GetUserDataStream("TelneVexUserSettings").ToArray()));
                Assert.Equal(3, db.GetChangeSet().Inserts.Count);
                Assert.Equal("anna", db.GetChangeSet().Inserts.OfType<ServiceContracts.UserData>().First().Username);
            }
        }

        [Fact]
        public void TheUserAndPropertyPickTheRowAndAnUnreachableDatabaseStoresNothing()
        {
            using (Context db = new Context(Made.ConnectionString + ";Connect Timeout=1"))
            {
                UserDataStorage storage = new UserDataStorage(db, null, "anna");
                string query = db.GetCommand(storage.UserDataQuery("Theme")).CommandText;
                Assert.Contains("FROM [dbo].[UserData]", query);
                Assert.Contains("([t0].[Username] = @p0) AND ([t0].[Property] = @p1)", query);

                Assert.Null(storage.GetUserDataString("Never stored"));
                Assert.False(storage.UserDataAvailable);
                Assert.Equal("fallback", storage.GetCustomData("Never stored", "fallback"));
                Assert.False(storage.SetUserDataString("Theme", "dark"));
            }
        }
    }
}
