using System;
using FENDETOSecurity;
using Gallevan;
using System.Collections.Generic;
using FenreLor;
using GarviZo;
using NWDSolid;
using ObtaNor.TelneVex;
using PririRen;
using TelneVex;
using ToolRegistry;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The editor's solid-model counter handlers, activated through the pick-tool registry, on a
    /// solid model made here (the solid-model library is a stand-in).
    /// </summary>
    public class LayoutEditorCounterHandlerTests : OpenLayoutEditor
    {
        static Pick On(object element)
        {
            return new Pick(element, -1, new BasicPickVector(new BasicPoint(0, 0, 10), BasicPoint.ORIGIN), 0);
        }

        static void Run(TelneVexForm form, PMTool tool, PickList picks, params object[] picked)
        {
            PickToolRegistry.RegisterTool(tool);
            List<AbstractPickHandler> handlers = null;
            PickToolRegistry.CollectHandlers(form, ref handlers);
            PickToolRegistry.ActivateHandler(tool.PickHandler);
            picks.Clear();
            foreach (object element in picked)
                picks.AddPick(On(element));
            Assert.True(PickToolRegistry.GetCurrentHandler().HandlePick(picks));
            PickToolRegistry.RemoveHandler(tool.PickHandler);
        }

        [Fact]
        public void CounterHandlersTurnResetPolishAlignStraightenAndDeleteTheirCounters()
        {
            var layout = new NWDSolidModel();
            var model = new NWDSolidModel();
            layout.Add(model);
            var surface = new Surface { ParentSolidModel = model };
            var counter = new Ogee { ParentSurface = surface };
            model.Add(counter);
            var picks = new PickList();

            Run(form, new RotateHandler.RotateCWMenuItem { PickHandler = new RotateHandler() }, picks, counter);
            Run(form, new RotateHandler.RotateCWMenuItem { PickHandler = new RotateHandler() }, picks, counter);
            // (the turn's sign follows the command names, which come from the resources)
            Assert.Equal(30, Math.Abs(counter.Rotation) * 180 / Math.PI, 6);
            Run(form, new RotateCCWHandler.RotateCCWMenuItem { PickHandler = new RotateCCWHandler() }, picks, counter);
            Assert.NotEqual(0, counter.Rotation);
            Run(form, new ResetCounterPosnHandler.ResetCounterMenuItem { PickHandler = new ResetCounterPosnHandler() }, picks, counter);
            Assert.Equal(0, counter.Rotation);
            Run(form, new SurfaceCounterHandler.SurfaceCounterMenuItem { PickHandler = new SurfaceCounterHandler() }, picks, counter);
            Assert.True(counter.Polished);

            // an edge is stood up along the view's vertical (the z axis seen from above)
            var edge = new Edge(new Vector3D(0, 0, 0), new Vector3D(3, 0, 4));
            Run(form, new VerticalEdgeHandler.VerticalEdgeMenuItem { PickHandler = new VerticalEdgeHandler() }, picks, edge);
            Assert.Equal(0, edge.GlobalEnd.X, 6);
            Assert.Equal(4, edge.GlobalEnd.Z, 6);

            // two edges of one outline are aligned; edges of two outlines are left as they are
            var outline = new SolidModel();
            var first = new Edge(new Vector3D(0, 0, 0), new Vector3D(10, 0, 0));
            var second = new Edge(new Vector3D(0, 3, 0), new Vector3D(10, 1, 0));
            var elsewhere = new Edge(new Vector3D(0, 5, 0), new Vector3D(10, 9, 0));
            outline.Add(first);
            outline.Add(second);
            Run(form, new AlignHandler.MakeEdgesColinearMenuItem { PickHandler = new AlignHandler() }, picks, first, elsewhere);
            Assert.Equal(0, first.GlobalStart.Y);
            Run(form, new AlignHandler.MakeEdgesColinearMenuItem { PickHandler = new AlignHandler() }, picks, first, second);
            Assert.NotEqual(0, first.GlobalStart.Y);

            picks.Owner = model;
            Run(form, new DeleteCounterHandler.DeleteCounterMenuItem { PickHandler = new DeleteCounterHandler() }, picks, counter);
            Assert.Empty(layout.Parts);
        }
    }
}
