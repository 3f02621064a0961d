using System.Linq;
using System.Windows.Forms;
using FenreLor;
using GarviZo;
using NWDSolid;
using ObtaNor.TelneVex;
using PririRen;
using TelneVex;
using TelneVexTools;
using ToolRegistry;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The solid-model counter handlers as the editor form joins them (its accelerators and Tools
    /// menu), and the pointer-tool lists over the editor's registry.
    /// </summary>
    public class LayoutEditorCounterToolsTests : OpenLayoutEditor
    {
        static PickList PicksOn(object element)
        {
            var picks = new PickList();
            picks.AddPick(new Pick(element, -1, new BasicPickVector(new BasicPoint(0, 0, 10), BasicPoint.ORIGIN), 0));
            return picks;
        }

        [Fact]
        public void TheResetCountersKeyActivatesTheResetHandlerWhichResetsAPickedCounter()
        {
            var model = new NWDSolidModel();
            var counter = new Ogee { ParentSurface = new Surface { ParentSolidModel = model } };
            model.Add(counter);
            Assert.True(form.PickHandlers.OfType<RotateHandler>().Single().HandlePick(PicksOn(counter)));
            Assert.NotEqual(0, counter.Rotation);

            Assert.True(form.KeyCommand(TelneVex.Resources.accelerators.Default.ResetCounters));
            Assert.IsType<ResetCounterPosnHandler>(form.CurrentHandler);
            Assert.True(form.CurrentHandler.HandlePick(PicksOn(counter)));
            Assert.Equal(0, counter.Rotation);
            Assert.Contains(form.ProductMenu.Items.OfType<ToolStripMenuItem>().SelectMany(menu => menu.DropDownItems.OfType<ToolStripItem>()), item => item is SurfaceCounterHandler.SurfaceCounterMenuItem);
        }

        [Fact]
        public void APointerToolWokenByBroadcastIsTheRegistrysCurrentHandlerUntilCleanedUp()
        {
            AbstractPickHandler handler = TelneVexTool.AddPickHandler(typeof(ResetCounterPosnHandler), form);
            Assert.NotNull(TelneVexTool.FetchToolForHandler(handler));
            TelneVexTool.Broadcast(handler);
            Assert.Same(handler, PickToolRegistry.GetCurrentHandler());
            Assert.Same(handler, TelneVexTool.ActiveHandler);

            handler.PluginRunning = true;
            TelneVexTool.CleanUpOldTools(null);
            Assert.Null(TelneVexTool.FetchToolForHandler(handler));
            PickToolRegistry.RemoveHandler(handler);
        }
    }
}
