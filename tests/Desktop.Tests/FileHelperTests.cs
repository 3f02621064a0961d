using System;
using System.IO;
using System.Text;
using PelleVio;
using Xunit;

namespace Desktop.Tests
{
    public class FileHelperTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "FileHelperTests" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WritesReadsCopiesAndFindsLocalFiles()
        {
            using (FileHelper helper = new FileHelper(null, null))
            {
                string slab = FileHelper.Combine(dir, "data", "slabs", "a.slab");
                Assert.False(helper.FileExists(slab));
                Assert.True(helper.SaveFile(Encoding.UTF8.GetBytes("first"), slab));
                Assert.True(helper.FileExists(slab));
                Assert.Equal("first", Encoding.UTF8.GetString(helper.RestoreFile(slab).ToArray()));
                Assert.Equal(5, helper.GetFileSize(slab));
                Assert.Equal(new[] { slab }, helper.GetFiles(Path.GetDirectoryName(slab), ".slab"));

                string copy = Path.Combine(dir, "copy");
                Assert.True(FileHelper.LocalXCopy(Path.Combine(dir, "data"), copy));
                Assert.True(FileHelper.LocalFileExists(Path.Combine(copy, "slabs", "a.slab")));
                Assert.False(FileHelper.LocalCopy(slab, Path.Combine(copy, "slabs", "a.slab")));

                Assert.Null(helper.RestoreFile(Path.Combine(dir, "missing.slab")));
            }
        }

        [Fact]
        public void AnOverwrittenFileKeepsItsPreviousVersionToRestoreFrom()
        {
            using (FileHelper helper = new FileHelper(null, null))
            {
                string slab = Path.Combine(dir, "b.slab");
                helper.SaveFile(Encoding.UTF8.GetBytes("first"), slab);
                helper.SaveFile(Encoding.UTF8.GetBytes("second"), slab);
                Assert.Equal("second", Encoding.UTF8.GetString(FileHelper.RestoreDiskFile(slab)));

                Assert.True(helper.RemoveFile(slab));
                Assert.True(FileHelper.CanRestoreDiskFile(slab));
                Assert.Equal("first", Encoding.UTF8.GetString(FileHelper.RestoreDiskFile(slab)));
            }
        }

        [Fact]
        public void SlabFilesLieInTheDataFolderAndAreDeletedOnlyWhereTheyExist()
        {
            using (FileHelper helper = new FileHelper(null, null, dir))
            {
                string thumbnail = helper.GetPathCombinePreQualified(helper.DataDir, "", "InventoryImage_thumb.jpg");
                Assert.Equal(Path.Combine(dir, "InventoryImage_thumb.jpg"), thumbnail);
                Assert.Equal(Path.Combine(dir, "Calibrations"), helper.GetCalibrationDir());

                helper.SaveFile(Encoding.UTF8.GetBytes("jpg"), thumbnail);
                Assert.True(helper.DeleteFile(helper.DataDir, "", "InventoryImage_thumb.jpg"));
                Assert.False(File.Exists(thumbnail));
                Assert.True(helper.DeleteFile(helper.DataDir, "", "InventoryImage_thumb.jpg"));
            }
        }
    }
}
