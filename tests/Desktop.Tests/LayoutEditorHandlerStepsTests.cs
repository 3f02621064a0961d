using System;
using System.Collections.Generic;
using System.Linq;
using FenreLor;
using GarviZo;
using GarviZo.Unit;
using PririRen;
using FENDETOSecurity;
using Gallevan;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The pick handlers the layout editor form registers, opened behind the refused dongle.
    /// </summary>
    public class LayoutEditorHandlerStepsTests : OpenLayoutEditor
    {
        [Fact]
        public void EveryHandlerTheFormRegistersNamesItsCommandAndItsPickSteps()
        {
            Assert.NotEmpty(form.PickHandlers());
            var unnamed = new List<string>();
            foreach (AbstractPickHandler handler in form.PickHandlers())
            {
                if (string.IsNullOrEmpty(handler.CommandName) || handler.Constraints == null)
                    unnamed.Add(handler.GetType().FullName);
            }
            Assert.Empty(unnamed);
        }

        /// <summary>
        /// The colinear, move-edge and orient tools take two straight edges: a picked arc is
        /// dropped, a picked line is kept as the first step.
        /// </summary>
        [Fact]
        public void EdgeToolsKeepAPickedLineAndDropAPickedArc()
        {
            var arc = new BasicArc(BasicPoint.ORIGIN, new BasicPoint(10, 0), new BasicPoint(0, 10), BasicVector.UnitZ);
            var part = new Contour(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 0), new BasicPoint(10, 0)),
                new BasicLine(new BasicPoint(10, 0), new BasicPoint(10, 10)),
                new BasicLine(new BasicPoint(10, 10), new BasicPoint(0, 0)),
            });
            foreach (AbstractPickHandler handler in form.PickHandlers().Where(h =>
                h is AlignColinearHandlers.AlignColinearPickHandler || h is MoveEdgeHandlers.MoveEdgePickHandler || h is OrientEdgeHandlers.OrientEdgePickHandler))
            {
                var picks = new PickList();
                picks.AddPick(On(arc));
                handler.HandlePick(picks);
                Assert.Equal(0, picks.Count);
                picks.AddPick(On(part.Geometries[0]));
                handler.HandlePick(picks);
                Assert.Equal(1, picks.Count);
                handler.ExitToolMode();
            }
        }

        static Pick On(IBasicGeometry edge)
        {
            BasicPoint p = edge.StartPoint;
            return new Pick(edge, new TParameter(0), null, new BasicPickVector(new BasicPoint(p.X, p.Y, 10), p), 0);
        }
    }
}
