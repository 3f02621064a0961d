using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SSQuote;
using SSQuote.Model;
using Xunit;

namespace Desktop.Tests
{
    public class SSQuoteLibraryTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "ssquote-library-" + Guid.NewGuid().ToString("N"));

        string Folder(string name, params string[] files)
        {
            string folder = Path.Combine(root, name);
            Directory.CreateDirectory(folder);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), "");
            return folder;
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void TemplateFolderChangeListsDrawingsAndTagsEdgeProfilesWithTheThickness()
        {
            var model = new QuoteModel
            {
                LibraryInstallDirectory = Folder("library", "Ogee Radius.dxf", "Bevel chamfer.dwg", "Sink cutout.dxf", "Corbel.dxf"),
                SlabInfo = "slab",
            };
            var library = new IOViewModel(model);

            model.TemplateDirectory = Folder("templates", "L shape.dxf", "Island.dwg", "notes.txt");

            Assert.Equal(new[] { "Island", "L shape" }, library.LibraryTemplateCollection.Select(t => t.DisplayName));
            Assert.All(library.LibraryTemplateCollection, t => Assert.Equal("slab", t.Tag));
            Assert.Equal(new[] { "Bevel chamfer", "Corbel", "Ogee Radius" }, library.LibraryFeatureCollection.Select(f => f.DisplayName));
            Assert.Equal(new object[] { 3.0, "slab", 3.0 }, library.LibraryFeatureCollection.Select(f => f.Tag));
        }

        [Fact]
        public void OpenTemplateAsksTheModelForANewSlabPartFromADrawing()
        {
            var model = new QuoteModel();
            var library = new IOViewModel(model);
            var raised = new List<string>();
            model.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            library.OpenTemplate.Execute(null);

            Assert.True(model.IsHandled);
            Assert.Equal(Commands.OpenDXFCommand, model.PerformCommand);
            Assert.Equal(NewItem.SlabPart, model.PerformNewItem);
            Assert.Equal(new[] { "PerformNewItem", "PerformCommand" }, raised);
        }
    }
}
