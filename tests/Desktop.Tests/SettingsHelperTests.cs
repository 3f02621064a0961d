using System;
using System.Configuration;
using System.IO;
using PelleVio;
using Xunit;

namespace Desktop.Tests
{
    public class SettingsHelperTests
    {
        private sealed class TestSettings : ApplicationSettingsBase
        {
            [UserScopedSetting]
            [DefaultSettingValue("none")]
            public string LastSlab
            {
                get { return (string)this["LastSlab"]; }
                set { this["LastSlab"] = value; }
            }
        }

        [Fact]
        public void LoadSettingsTakesTheUserValuesStoredOnDisk()
        {
            TestSettings saved = new TestSettings();
            saved.LastSlab = "slab 42";
            saved.Save();
            try
            {
                TestSettings loaded = new TestSettings();
                Assert.True(SettingsHelper.LoadSettings(loaded));
                Assert.Equal("slab 42", loaded.LastSlab);
                Assert.False(SettingsHelper.LoadSettings(null));
            }
            finally
            {
                saved.Reset();
            }
        }

        [Fact]
        public void ConfigCheckOfAProgramFolderWithoutConfigChangesNothing()
        {
            string folder = Path.Combine(Path.GetTempPath(), "SettingsHelperTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            Directory.CreateDirectory(FileHelper.GetPublisherFolderInfo().FullName);
            try
            {
                SettingsHelper.ValidateConfigExists(folder);
                SettingsHelper.ValidateConfigExists(folder + "-missing");
                Assert.Single(Directory.GetFileSystemEntries(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
