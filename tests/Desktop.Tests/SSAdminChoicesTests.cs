using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.Serialization;
using GarteLio;
using GarteLio.Slabtributes;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The slab properties' definition set and its stored choices; no SQL Server is here.
    /// </summary>
    public class SSAdminChoicesTests
    {
        static void LoadStoredChoices(SlabtributeDefinitionSet set, ServiceContracts.GallevanDBDataContext db)
        {
            try
            {
                typeof(SlabtributeDefinitionSet).GetMethod("LoadStoredChoices", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(set, new object[] { db });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        [Fact]
        public void TheDefinitionsReadTheirStoredChoicesFromTheServerOnlyWhenThereAreDefinitions()
        {
            var set = (SlabtributeDefinitionSet)FormatterServices.GetUninitializedObject(typeof(SlabtributeDefinitionSet));
            set.SlabtributeDefinitions = new List<SlabtributeDef>();
            using (var db = new ServiceContracts.GallevanDBDataContext("Data Source=127.0.0.1;Initial Catalog=GallevanMDF;User ID=sa;Password=none;Connect Timeout=2"))
            {
                LoadStoredChoices(set, db);
                set.SlabtributeDefinitions.Add(new SlabtributeDef("Material", false, false, true));
                Assert.ThrowsAny<SqlException>(() => LoadStoredChoices(set, db));
            }
        }
    }
}
