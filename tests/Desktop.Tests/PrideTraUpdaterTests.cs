using System;
using System.Data;
using System.IO;
using GarteLio;
using PrideTra;
using ServiceContracts;
using Xunit;

namespace Desktop.Tests
{
    public class PrideTraUpdaterTests
    {
        [Fact]
        public void RemovingSlabFilesKeepsTheFilesNamedByASlabsIdWithoutHyphens()
        {
            Guid id = Guid.NewGuid();
            string data = Path.Combine(Path.GetTempPath(), "slab-files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            foreach (string name in new[] { id + ".jpg", id.ToString("N") + ".mark.jpg", Guid.NewGuid() + ".jpg" })
                File.WriteAllText(Path.Combine(data, name), "");
            try
            {
                PublicSettings.SetSingleConnection(new GallevanDBDataContext.ConnectionParameters { SlabDataDir = data });
                var made = new MadeConnection();
                made.Answer = command => { var ids = new DataTable(); ids.Columns.Add("SlabID", typeof(Guid)); ids.Rows.Add(id); return ids; };
                new Updater(made.Db, null).RemoveInvalidSlabFiles();

                Assert.True(File.Exists(Path.Combine(data, id.ToString("N") + ".mark.jpg")));
                Assert.Equal(2, Directory.GetFiles(data).Length);
            }
            finally
            {
                PublicSettings.SavedConnections = null;
                PublicSettings.CurrentConnection = null;
                Directory.Delete(data, true);
            }
        }
    }
}
