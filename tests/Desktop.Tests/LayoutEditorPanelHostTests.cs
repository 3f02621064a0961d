using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarteLio;
using PelleVio;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The side panels the editor form hosts in the column right of its 3D view: the remnant panel (WinForms) and the
    /// joint and movement panels (WPF, only where WPF loads).
    /// </summary>
    public class LayoutEditorPanelHostTests : OpenLayoutEditor
    {
        static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandchild in Descendants(child))
                    yield return grandchild;
            }
        }

        [Fact]
        public void TheRemnantPanelOpensInTheFormAndItsDeleteDropsTheRemnantsButNotTheSlabOutline()
        {
            mainForm.Show();
            GroupBox remnants = Descendants(form).OfType<GroupBox>().Single(box => box.Text == "Remnants");
            GroupBox movement = Descendants(form).OfType<GroupBox>().Single(box => box.Text == "Movement");
            // the column stands only where WPF loads (the remnant panel's unit boxes carry a WPF part)
            Assert.Equal(WpfSupport.WpfLoads, remnants.Parent.Visible);
            Assert.Equal(WpfSupport.WpfLoads, movement.Controls.Count == 1);
            var host = new Form();
            var box = new GroupBox { Dock = DockStyle.Fill };
            host.Controls.Add(box);
            form.AddRemnantPanel(box);
            host.Show();
            Remnant panel = box.Controls.OfType<Remnant>().Single();
            // a key no tool takes goes on to the movement panel's hotkeys, which only stand where WPF loads
            Assert.False(form.KeyCommand(Keys.Right));

            var outline = new SlabNestContour(new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(0, 0), new FenreLor.ContourPoint(3000, 0) });
            var slab = new NestSlab();
            slab.ContourList.Add(outline);
            slab.ContourList.Add(new NestContour());
            LayoutOp.Remnants.shapeList.Add(slab);
            try
            {
                ((Button)panel.Controls.Find("btnDeleteRemnants", true)[0]).PerformClick();
                Assert.Equal(new List<NestContour> { outline }, slab.ContourList);
            }
            finally
            {
                LayoutOp.Remnants.shapeList.Remove(slab);
                host.Dispose();
            }
        }

        [Fact]
        public void TheMovementPanelFollowsItsNestsCollisionsUntilDisposed()
        {
            var panel = new MovementPanelViewModel(form);
            form.Nest.CollisionState = CollisionLevel.Cut;
            Assert.Equal(CollisionLevel.Cut, panel.CollisionFlag);

            panel.Dispose();
            form.Nest.CollisionState = CollisionLevel.Slab;
            Assert.Equal(CollisionLevel.Cut, panel.CollisionFlag);
        }
    }
}
