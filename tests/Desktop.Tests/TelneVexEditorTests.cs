using System.IO;
using System.Linq;
using System.Windows.Forms;
using FENDETOSecurity;
using Gallevan;
using GarteLio;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    public class TelneVexEditorTests
    {
        private static TelneVexForm OpenEditor(MainForm mainForm, TelneVexCreator creator)
        {
            mainForm.OpenProduct(creator);
            return Assert.IsType<TelneVexForm>(mainForm.ProductControl());
        }

        [Fact]
        public void EditorOpensWithItsMenusToolStripLayerTreeAndView()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                TelneVexCreator creator = new TelneVexCreator();
                TelneVexForm form = OpenEditor(mainForm, creator);
                Assert.Same(form.ProductMenu, creator.ProductMenu);
                Assert.Equal(new[] { "&File", "&Tools" }, form.ProductMenu.Items.Cast<ToolStripItem>().Select(item => item.Text));
                ToolStripMenuItem tools = (ToolStripMenuItem)form.ProductMenu.Items[1];
                Assert.All(tools.DropDownItems.Cast<ToolStripItem>(), item => Assert.IsAssignableFrom<PMToolStripMenuItem>(item));
                Assert.Equal(19, tools.DropDownItems.Count);
                Assert.Equal(4, form.ToolStrip().Items.OfType<PMAnimatedToolstripButton>().Count());
                Assert.NotNull(form.Context3DControl.D3DView);
                TreeView tree = form.Controls.OfType<SplitContainer>().Single().Panel1.Controls[0].Controls.OfType<TreeView>().Single();
                Assert.Equal(new[] { "Notes", "Locked parts", "Mark-up", "Unusable areas", "Image enhancement" }, tree.Nodes.Cast<TreeNode>().Select(node => node.Text));
                Assert.All(tree.Nodes.Cast<TreeNode>(), node => Assert.True(node.Checked));

                // hiding a layer clears its check; showing it sets the check again
                form.LayerManager().MarkupVisible = false;
                Assert.False(form.LayerManager().MarkupVisible);
                Assert.False(tree.Nodes[2].Checked);
                Assert.True(tree.Nodes[0].Checked);
                form.LayerManager().MarkupVisible = true;
                Assert.True(tree.Nodes[2].Checked);
                // a check the user turns (the space key, a click) shows or hides its layer
                tree.Nodes[1].Checked = false;
                Assert.False(form.LayerManager().LockedPartsVisible);
            }
        }

        [Fact]
        public void ALayoutSavedClosedAndReopenedKeepsItsSlabsAndNotes()
        {
            MainForm.Hasp = new Security();
            string file = Path.Combine(Path.GetTempPath(), "TelneVexEditorTests.nest");
            using (MainForm mainForm = new MainForm())
            {
                TelneVexCreator creator = new TelneVexCreator();
                TelneVexForm form = OpenEditor(mainForm, creator);
                form.Nest().slabs.Add(new NestSlab());
                form.Nest().slabs.Add(new NestSlab());
                form.Nest().notes.Add(new GartelioNote { Text = "Seam here", TextAnchor = new GarviZo.BasicPoint(0, 250), LeaderAnchor = new GarviZo.BasicPoint(40, 30) });
                form.Nest().properties["Customer"] = "Rossi";
                form.Nest().DXFPath = "job1/counters.dxf";
                form.Nest.SawType = new SawParameters("Blade", 350, 3.2, 5);
                Assert.True(form.SaveLayout(file));
                mainForm.CloseProduct();

                TelneVexForm reopened = Assert.IsType<TelneVexForm>(creator.RestoreModelState(file, mainForm, MainForm.Hasp));
                Assert.Equal(2, reopened.Nest().slabs.Count);
                GartelioNote note = Assert.Single(reopened.Nest().notes);
                Assert.Equal("Seam here", note.Text);
                Assert.Equal(250, note.TextAnchor.Y);
                Assert.Equal(40, note.LeaderAnchor.X);
                Assert.Equal("Rossi", reopened.Nest().properties["Customer"]);
                Assert.Equal("job1/counters.dxf", reopened.Nest().DXFPath);
                Assert.Equal(new SawParameters("Blade", 350, 3.2, 5), reopened.Nest().SawParameters);
                Assert.Equal(file, reopened.LayoutFilename());

                // a missing file or one that is no layout opens nothing and keeps the open layout
                Assert.Null(creator.RestoreModelState(file + ".missing", mainForm, MainForm.Hasp));
                File.WriteAllText(file + ".bad", "no zip");
                Assert.Null(creator.RestoreModelState(file + ".bad", mainForm, MainForm.Hasp));
                Assert.Equal(2, reopened.Nest().slabs.Count);
                reopened.Dispose(); // closed, it is in no window that would dispose it
            }
            File.Delete(file);
            File.Delete(file + ".bad");
        }

        [Fact]
        public void TheStatusLineNamesTheSavedLayoutAndNoneAfterNew()
        {
            MainForm.Hasp = new Security();
            string file = Path.Combine(Path.GetTempPath(), "TelneVexStatusTests.nest");
            using (MainForm mainForm = new MainForm())
            {
                TelneVexForm form = OpenEditor(mainForm, new TelneVexCreator());
                Assert.True(form.SaveLayout(file));
                Assert.Equal("TelneVexStatusTests.nest", form.ErrorTextString);
                ((ToolStripMenuItem)form.ProductMenu.Items[0]).DropDownItems[0].PerformClick();
                Assert.Null(form.LayoutFilename());
                Assert.Equal(string.Empty, form.ErrorTextString);
            }
            File.Delete(file);
        }

        [Fact]
        public void TheProgressBarEndsFullAndHiddenAfterASaveAndAnOpen()
        {
            MainForm.Hasp = new Security();
            string file = Path.Combine(Path.GetTempPath(), "TelneVexProgressTests.nest");
            using (MainForm mainForm = new MainForm())
            {
                TelneVexForm form = OpenEditor(mainForm, new TelneVexCreator());
                var progressBar = (ToolStripProgressBar)typeof(TelneVexForm).GetField("progressBar", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                Assert.True(form.SaveLayout(file));
                Assert.Equal(100, progressBar.Value);
                Assert.False(progressBar.Available);
                Assert.True(form.OpenLayout(file));
                Assert.Equal(100, progressBar.Value);
                Assert.False(progressBar.Available);
                // a file that is no layout leaves the bar hidden and the open layout named
                File.WriteAllText(file + ".bad", "no zip");
                Assert.False(form.OpenLayout(file + ".bad"));
                Assert.False(progressBar.Available);
                Assert.Equal("TelneVexProgressTests.nest", form.ErrorTextString);
            }
            File.Delete(file);
            File.Delete(file + ".bad");
        }

        [Fact]
        public void MenuCommandsAndAcceleratorsReachTheirHandlers()
        {
            MainForm.Hasp = new Security();
            using (MainForm mainForm = new MainForm())
            {
                TelneVexCreator creator = new TelneVexCreator();
                TelneVexForm form = OpenEditor(mainForm, creator);
                ToolStripMenuItem tools = (ToolStripMenuItem)form.ProductMenu.Items[1];
                foreach (PMToolStripMenuItem item in tools.DropDownItems)
                {
                    item.PerformClick();
                    Assert.Same(item.PickHandler, form.CurrentHandler);
                    Assert.True(item.PickHandler.IsActive);
                    Assert.True(item.Checked);
                }
                // the tool strip's fly-outs hold the edge and the counter tools on the same handlers
                PMFlyoutToolstripButton edges = form.ToolStrip().Items.OfType<PMFlyoutToolstripButton>().First();
                Assert.Equal(new[] { 8, 9 }, form.ToolStrip().Items.OfType<PMFlyoutToolstripButton>().Select(flyout => flyout.DropDownItems.Count));
                PMToolStripMenuItem parallel = (PMToolStripMenuItem)edges.DropDownItems[2];
                parallel.PerformClick();
                Assert.Same(parallel.PickHandler, form.CurrentHandler);
                Assert.Same(parallel, edges.GetActiveButton());
                Assert.Same(((PMToolStripMenuItem)tools.DropDownItems[2]).PickHandler, parallel.PickHandler);

                // clicking the current tool again leaves its mode
                parallel.PerformClick();
                Assert.Null(form.CurrentHandler);
                Assert.False(parallel.Checked);

                // the accelerator settings: N adds a note (menu item and button share the handler),
                // Ctrl+Shift+C turns a hole into a part, Escape leaves the tool
                creator.KeyCommand(Keys.N);
                PMToolStripMenuItem notes = tools.DropDownItems.OfType<PMToolStripMenuItem>().Single(item => item.PickHandler == form.CurrentHandler);
                Assert.Contains(form.ToolStrip().Items.OfType<PMAnimatedToolstripButton>(), button => button.PickHandler == notes.PickHandler && button.Checked);
                creator.KeyCommand(Keys.Control | Keys.Shift | Keys.C);
                Assert.False(notes.PickHandler.IsActive);
                Assert.Equal(Keys.Control | Keys.Shift | Keys.C, form.CurrentHandler.Shortcut);
                creator.KeyCommand(Keys.Escape);
                Assert.Null(form.CurrentHandler);
                creator.KeyCommand(Keys.C);
                Assert.Null(form.CurrentHandler);
            }
        }
    
        [Fact]
        public void SavedTransformsAreChosenByIndexAndReloadFromTheirJson()
        {
            var model = new TelneVex2.SavedTransformsModel();
            model.PreviewTransforms = new System.Collections.Generic.List<TelneVex2.TransformData> { new TelneVex2.TransformData { TransformName = "Flip" } };
            var chosen = new System.Collections.Generic.List<string>();
            model.OnTransform += (sender, transform, is3D) => chosen.Add(transform.TransformName + (is3D ? " 3D" : " 2D"));
            var preview = new TelneVex2.TransformIndexCommand(model, true, null);
            Assert.False(preview.CanExecute(1));
            Assert.True(preview.CanExecute(0));
            preview.Execute(0);
            Assert.Equal("Flip", model.SelectedTransform.TransformName);
            Assert.Equal(new[] { "Flip 3D" }, chosen);

            model.LayoutOffsets.Add(new TelneVex2.TransformData { TransformName = "Second" });
            model.SelectedOffsetIndex = 1;
            var reloaded = new TelneVex2.SavedTransformsModel(Newtonsoft.Json.JsonConvert.SerializeObject(model));
            Assert.Equal(2, reloaded.LayoutOffsets.Count);
            Assert.Equal("Second", reloaded.SelectedOffset.TransformName);
            Assert.Same(reloaded.LayoutOffsets[1], reloaded.SelectedOffset);
            // the preview choice is not saved
            Assert.Null(reloaded.SelectedTransform);
        }
}
}
