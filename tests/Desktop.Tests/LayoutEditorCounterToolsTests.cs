using FenreLor;
using NWDSolid;
using ObtaNor.TelneVex;
using TelneVex;
using TelneVexTools;
using ToolRegistry;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The solid-model counter handlers, which the editor form does not offer (its layout holds no
    /// solid model), and the pointer-tool lists over the editor's registry.
    /// </summary>
    public class LayoutEditorCounterToolsTests : OpenLayoutEditor
    {
        [Fact]
        public void TheEditorOffersNoSolidModelCounterToolOnAMenuButtonOrKey()
        {
            Assert.DoesNotContain(form.PickHandlers(), handler => handler.GetType().Namespace == "ObtaNor.TelneVex");
            Assert.False(form.KeyCommand(TelneVex.Resources.accelerators.Default.ResetCounters));
            Assert.Null(form.CurrentHandler);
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

        [Fact]
        public void PolishWithCopyTogglesTheCopyOfThePickedCounter()
        {
            NWDSolidModel layout = new NWDSolidModel();
            SolidModel model = new SolidModel();
            layout.Add(model);
            Surface surface = new Surface { ParentSolidModel = model };
            Counter first = new Counter { ParentSurface = surface }, second = new Counter { ParentSurface = surface };
            model.Add(first);
            model.Add(second);
            PickList picks = new PickList();
            picks.AddPick(new Pick(second, -1, default, 0));

            new SurfaceCounterHandler().HandlePick(picks, true);
            SolidModel copy = (SolidModel)layout.Parts[1];
            Assert.False(((Counter)copy.Parts[0]).Polished);
            Assert.True(((Counter)copy.Parts[1]).Polished);
        }

        [Fact]
        public void AligningMovesTheFirstEdgesEndsAndLeavesTheStationaryEdge()
        {
            Edge moving = new Edge(new Vector3D(0, 0, 0), new Vector3D(10, 2, 0));
            Edge stationary = new Edge(new Vector3D(0, 5, 0), new Vector3D(10, 5, 0));
            PickList picks = new PickList();
            picks.AddPick(new Pick(moving, -1, default, 0));
            picks.AddPick(new Pick(stationary, -1, default, 0));

            new AlignHandler().HandlePick(picks);
            Assert.Equal((new Vector3D(0, 5, 0), new Vector3D(10, 5, 0)), (stationary.GlobalStart, stationary.GlobalEnd));
            Assert.NotEqual(new Vector3D(10, 2, 0), moving.GlobalEnd);
        }
    }
}
