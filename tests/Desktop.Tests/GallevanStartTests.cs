using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FENDETOSecurity;
using Gallevan;
using SlabMaker;
using Startup;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    public class GallevanStartTests
    {
        [Fact]
        public void MainWindowHoldsTheProductButtonsAndKeepsThemShutWithoutALicence()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                Assert.IsType<TelneVexCreator>(mainForm.Products[0]);
                Assert.IsType<SlabMakerCreator>(mainForm.Products[1]);
                ProductButton[] buttons = mainForm.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<ProductButton>().ToArray();
                Assert.Equal(new[] { "TelneVex", "Slab Maker" }, buttons.Select(button => button.Text).Take(2));
                Assert.All(buttons, button => Assert.False(button.Enabled));
                Assert.Contains(mainForm.Controls.OfType<Label>(), label => label.Text == "No licensed Gallevan modules.");
            }
        }

        [Fact]
        public void TheWpfHostingProductsEndWithTheMachineConfiguration()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                // the buttons added where WPF loads
                typeof(MainForm).GetMethod("AddWpfProducts", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mainForm, null);
                Assert.IsType<MachineConfigFactory>(mainForm.Products.Last());
            }
        }

        [Fact]
        public void AModuleOpensInTheMainWindowBehindTheRefusedDongle()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                mainForm.OpenProduct(new SlabMakerCreator(MainForm.SaveSlabsToLayout));
                Assert.IsType<SlabMakerForm>(mainForm.ProductControl());
                Assert.Equal("Gallevan - Slab Maker", mainForm.Text);

                mainForm.CloseProduct();
                Assert.Null(mainForm.ProductControl());
                Assert.Equal("Gallevan", mainForm.Text);
            }
        }

        // A module whose control leaves its menu to the main window, as the inventory receiver's and
        // the calibration page's WPF controls do.
        class MenuModule : GarteLio.IProductCreator
        {
            public Control ProductMenu { get; } = new MenuStrip();
            public Control GetUserInterface(GarteLio.IProductCreatorManager manager, Security hasp) => new Panel();
            public Control RestoreModelState(string filename, GarteLio.IProductCreatorManager manager, Security hasp) => new Panel();
            public string Title => "Menu module";
            public string FileExtension => null;
            public string ButtonName { get; set; }
            public void KeyCommand(Keys code) { }
            public void KeyCommand(string barcode) { }
            public bool Shutdown() => true;
        }

        [Fact]
        public void AModulesMenuStandsInTheMainWindowWhileItIsOpen()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                var module = new MenuModule();
                mainForm.OpenProduct(module);
                Assert.Same(mainForm, module.ProductMenu.FindForm());
                Assert.Equal(DockStyle.Top, module.ProductMenu.Dock);

                mainForm.OpenProduct(new SlabMakerCreator(MainForm.SaveSlabsToLayout));
                Assert.Null(module.ProductMenu.Parent);
            }
        }

        [Fact]
        public void AFileNamedFromTheFolderTheProgramStartedInKeepsItsPlace()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GallevanStartFolder")).FullName;
            File.WriteAllText(Path.Combine(folder, "start.nest"), string.Empty);
            string before = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                Assert.Equal(new[] { Path.Combine(folder, "start.nest"), "/nosplash" }, Program.InitializeEnvironment(new[] { "start.nest", "/nosplash" }));
            }
            finally
            {
                Environment.CurrentDirectory = before;
            }
        }

        [Fact]
        public void BrowserLaunchesAreAskedForAsOptions()
        {
            Assert.True(Program.IsBrowserOnlyMode(new[] { "/browser" }));
            Assert.True(Program.IsSlabBrowserRequested(new[] { "file.nest", "-SlabBrowser" }));
            Assert.True(Program.IsJobBrowserRequested(new[] { "/jobbrowser" }));
            Assert.True(Program.IsSplashSuppressed(new[] { "/nosplash" }));
            Assert.False(Program.IsBrowserOnlyMode(new[] { "browser", "/browserx" }));
            Assert.False(Program.IsJobBrowserRequested(new string[0]));
        }
    }
}
