using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using GarteLio;
using GarteLio.Slabtributes;
using ServiceContracts;
using Xunit;
using FilterType = GarteLio.SlabtributeQuery.FilterType;
using Slab = GarteLio.Slab;

namespace Desktop.Tests
{
    public class SlabCoreTests
    {
        /// <summary>
        /// The slab base with its storage left out: DiskSlab, its only subclass, is not in the build.
        /// </summary>
        private sealed class StorelessSlab : Slab
        {
            public override string StorageID { get; set; }
            public override Slab Clone(Guid clonedID) => null;
            public override bool SelfDestruct(bool dispose) => false;
            public override Slab CreateRemnantBase(string remnantID) => null;
            public override void DeleteRemnants() { }
            public override bool Save(bool justSlabtributes, IProgress<uint> iProgressHandler) => false;
            protected internal override bool SaveImage() => false;
            protected internal override bool SaveMarkupImage() => false;
            protected internal override bool SaveEnhancedImage() => false;
            protected internal override bool SavePartialRes() => false;
            protected internal override bool SavePartialResEnhanced() => false;
            protected internal override bool SaveTrace() => false;
            protected internal override bool SaveSlabtributes() => false;
            protected internal override bool SaveThumbnail() => false;
            protected internal override bool SaveLocationMarks() => false;
            public override bool SaveUsableArea() => false;
            protected internal override bool SaveCalibration() => false;
            public override void RemoveInvalidDataFiles() { }
            protected override bool RestoreLocationMarks() => false;
            protected override bool RestoreImage() => false;
            protected override bool RestoreMarkupImage() => false;
            protected override bool RestoreEnhancedImage() => false;
            protected override bool RestorePartialRes() => false;
            protected override bool RestorePartialResEnhanced() => false;
            protected override bool RestoreSlabtributes() => true;
            protected override bool RestoreTrace() => false;
            protected override bool RestoreTraceUnusableArea() => false;
            protected override bool RestoreThumbnail() => false;
            protected override bool RestoreUsableArea() => false;
            protected override bool RestoreCalibration() => false;
            public override bool EnhancedAvailable => false;
            public override bool MarkupAvailable => false;
            public override bool StorageAvailable() => false;
            public override string Title => null;
            protected override void UpdateChecksum(string target, out ulong checksum) { checksum = 0; }
        }

        private static SlabtributeQuery Filter(string slabtribute, string text, FilterType type)
        {
            return new SlabtributeQuery(slabtribute, true, text) { Texts = new List<string> { text }, FilterMethod = type };
        }

        [Fact]
        public void SlabtributeQueryGoesToXmlAndBack()
        {
            var query = new SlabtributeQuery("Stone", false, (string)null) { Texts = new List<string> { "Granite", "Marble" }, Name = "Kind", FilterMethod = FilterType.Not };

            SlabtributeQuery read = (SlabtributeQuery)new XmlSerializer(typeof(SlabtributeQuery)).Deserialize(new StringReader(query.ToXML()));

            Assert.Equal("Kind", read.Name);
            Assert.Equal(SlabtributeQuery.QueryType.Exact, read.Type);
            Assert.Equal(new[] { "Granite", "Marble" }, read.Texts);
            Assert.Equal(FilterType.Not, read.FilterMethod);
            Assert.Equal(query.DateRanges, read.DateRanges);
        }

        [Fact]
        public void OnlyAQueryForTheAllMatchTextMatchesAll()
        {
            Assert.True(Filter("Color", SlabtributeQuery.AllMatchText, FilterType.Is).AllMatch());
            Assert.False(Filter("Color", "Blue", FilterType.Is).AllMatch());
        }

        [Fact]
        public void DecomposeSplitsADefaultQueryPerTextAndCombineFoldsPartsBack()
        {
            var custom = Filter("Color", "Blue", FilterType.Is);
            Assert.Same(custom, Assert.Single(custom.Decompose()));

            List<SlabtributeQuery> parts = new SlabtributeQuery("Stone", false, (string)null) { Texts = new List<string> { "Granite", "Marble" } }.Decompose();
            Assert.Equal(new[] { "Granite", "Marble" }, parts.Select(part => Assert.Single(part.Texts)));

            SlabtributeQuery whole = parts[0];
            Assert.True(whole.Combine(new SlabtributeQuery { Texts = new List<string> { "Quartz" } }));
            Assert.Equal(new[] { "Granite", "Quartz" }, whole.Texts);
            Assert.True(whole.Combine(new SlabtributeQuery { Name = "Kind" }));
            Assert.Equal("Kind", whole.Name);
            Assert.True(whole.Combine(new SlabtributeQuery { Texts = new List<string> { "QRY1" }, ExplicitQuery = "Color = @color" }));
            Assert.Equal("Color = @color", whole.Text);
            Assert.Equal(-1, whole.NumberRange.min);
        }

        [Fact]
        public void SlabMatchesOnlyWhenEveryFilterHolds()
        {
            var slab = new StorelessSlab();
            slab.SlabtributeList = new List<SlabtributeData> { new SlabtributeText("Color", "Blue Pearl", false, false), new SlabtributeText("Thickness", "30", false, false) };

            Assert.True(slab.Match(new List<SlabtributeQuery> { Filter("Color", "pearl", FilterType.Is), Filter("Thickness", "20", FilterType.GreaterThan), Filter("Color", "Red", FilterType.Not) }));
            Assert.False(slab.Match(new List<SlabtributeQuery> { Filter("Color", "pearl", FilterType.Is), Filter("Thickness", "20", FilterType.LessThan) }));
            Assert.False(slab.Match(new List<SlabtributeQuery> { Filter("Finish", "Polished", FilterType.Is) }));
            Assert.False(slab.Match(new List<SlabtributeQuery>()));
        }

        [Fact]
        public void ASavedSlabsSlabtributesAreReadBackFromTheDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "slabs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                PublicSettings.SavedConnections = new List<GallevanDBDataContext.ConnectionParameters>();
                PublicSettings.CurrentConnection = new GallevanDBDataContext.ConnectionParameters { SlabDataDir = folder };
                var slab = new GarteLio.GallevanDatabase.Slab { SlabID = Guid.NewGuid(), TrimmedBitmap = new Imaging.EditableBitmap(new System.Drawing.Bitmap(40, 30)) };
                Assert.Null(slab.GetSlabtribute("Color"));
                slab.AttributeDictionary["Color"] = "Blue";

                Assert.True(slab.Save(false, null), slab.SaveErrors);
                Assert.Equal("Blue", new GarteLio.GallevanDatabase.Slab { SlabID = slab.SlabID }.GetSlabtribute("Color"));
            }
            finally
            {
                PublicSettings.SavedConnections = null;
                PublicSettings.CurrentConnection = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheThumbnailOfAJpegSlabImageShowsTheSlab()
        {
            using (var photo = new System.Drawing.Bitmap(256, 128))
            using (var jpeg = new MemoryStream())
            {
                using (var graphics = System.Drawing.Graphics.FromImage(photo))
                    graphics.Clear(System.Drawing.Color.Red);
                photo.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
                var slab = new GarteLio.GallevanDatabase.Slab { TrimmedBitmap = new Imaging.EditableBitmap(jpeg.ToArray()) };
                using (var thumbnail = slab.BuildThumbnail())
                {
                    Assert.Equal(new System.Drawing.Size(128, 64), thumbnail.Size);
                    Assert.True(thumbnail.GetPixel(64, 32).R > 200 && thumbnail.GetPixel(64, 32).A == 255);
                }
            }
        }

        [Fact]
        public void DeletingASlabsFilesRemovesTheImageAndThumbnailItsSaveWrote()
        {
            string folder = Path.Combine(Path.GetTempPath(), "slabs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                PublicSettings.SetSingleConnection(new GallevanDBDataContext.ConnectionParameters { SlabDataDir = folder });
                var slab = new GarteLio.GallevanDatabase.Slab { SlabID = Guid.NewGuid(), TrimmedBitmap = new Imaging.EditableBitmap(new System.Drawing.Bitmap(40, 30)) };
                Assert.True(slab.Save(false, null), slab.SaveErrors);
                Assert.True(File.Exists(Path.Combine(folder, slab.SlabID + ".jpg.thumbnail.jpg")));

                typeof(GarteLio.GallevanDatabase.Slab).GetMethod("RemoveDataFiles", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(slab, null);
                Assert.Empty(Directory.GetFiles(folder, "*.jpg"));
            }
            finally
            {
                PublicSettings.SavedConnections = null;
                PublicSettings.CurrentConnection = null;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PublicSettingsSavesTheCurrentConnectionAndReadsItBack()
        {
            // TestSettings points the settings folder at a temporary one for the whole test run.
            Assert.StartsWith(Path.GetTempPath(), Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
            try
            {
                PublicSettings.SavedConnections = new List<GallevanDBDataContext.ConnectionParameters>();
                PublicSettings.CurrentConnection = new GallevanDBDataContext.ConnectionParameters { Server = "127.0.0.1", Catalog = "Old", Username = "scanner" };
                // A second connection becomes the current one; the first stays saved beside it.
                PublicSettings.CurrentConnection = new GallevanDBDataContext.ConnectionParameters { Server = "127.0.0.1", Catalog = "Slabs", Username = "scanner" };
                PublicSettings.Save();

                PublicSettings.SavedConnections = null;
                typeof(PublicSettings).TypeInitializer.Invoke(null, null);

                Assert.Equal(new[] { "127.0.0.1", "Slabs", "scanner" }, new[] { PublicSettings.CurrentConnection.Server, PublicSettings.CurrentConnection.Catalog, PublicSettings.CurrentConnection.Username });
            }
            finally
            {
                PublicSettings.SavedConnections = null;
                PublicSettings.CurrentConnection = null;
                Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteLio"), true);
            }
        }
    }
}
