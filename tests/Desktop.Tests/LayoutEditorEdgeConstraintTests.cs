using System;
using System.Collections.Generic;
using FENDETOSecurity;
using FenreLor;
using Gallevan;
using GarviZo;
using GarviZo.Unit;
using ParallelTool;
using PririRen;
using TelneVex;
using ToolRegistry;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The edge tools take straight edges only, through the registry the editor registers them with.
    /// </summary>
    public class LayoutEditorEdgeConstraintTests : OpenLayoutEditor
    {
        static Pick OnEdge(IBasicGeometry edge)
        {
            BasicPoint p = edge.StartPoint;
            return new Pick(edge, new TParameter(0), null, new BasicPickVector(new BasicPoint(p.X, p.Y, 10), p), 0);
        }

        [Fact]
        public void MakeParallelDropsACurvedEdgeAndTurnsAStraightOne()
        {
            var part = new Contour(new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 0), new BasicPoint(100, 100)),
                new BasicArc(new BasicPoint(50, 100), new BasicPoint(100, 100), new BasicPoint(0, 100), BasicVector.UnitZ),
                new BasicLine(new BasicPoint(0, 100), new BasicPoint(0, 0)),
            });
            var stationary = new BasicLine(new BasicPoint(0, -50), new BasicPoint(100, -50));
            var handler = new ParallelPickHandler();
            var tool = new ParallelPickHandler.ParallelMenuItem { PickHandler = handler };
            PickToolRegistry.RegisterTool(tool);
            List<AbstractPickHandler> handlers = null;
            PickToolRegistry.CollectHandlers(form, ref handlers);
            PickToolRegistry.ActivateHandler(handler);
            var picks = new PickList();

            // a curved edge cannot be the moving edge: dropped
            picks.AddPick(OnEdge(part.Geometries[1]));
            handler.HandlePick(picks);
            Assert.Equal(0, picks.Count);

            picks.AddPick(OnEdge(part.Geometries[0]));
            handler.HandlePick(picks);
            Assert.Equal(1, picks.Count);
            picks.AddPick(OnEdge(stationary));
            handler.HandlePick(picks);
            IBasicGeometry edge = part.Geometries[0];
            Assert.Equal(edge.StartPoint.Y, edge.EndPoint.Y, 6);
            PickToolRegistry.RemoveHandler(handler);
        }
    }
}
