using System;
using FENDETOSecurity;
using GarteLio;
using Gallevan;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout editor opened in the main window behind the refused dongle, as a user opens it;
    /// the test classes of the editor's tools and panels start from it.
    /// </summary>
    public abstract class OpenLayoutEditor : IDisposable
    {
        protected readonly MainForm mainForm;
        protected readonly TelneVexForm form;

        protected OpenLayoutEditor()
        {
            // the pick-tool registry is process-wide: handlers another test left there go first
            var stale = new System.Collections.Generic.List<AbstractPickHandler>();
            ToolRegistry.PickToolRegistry.CollectHandlers(null, ref stale);
            stale.ForEach(ToolRegistry.PickToolRegistry.RemoveHandler);
            MainForm.Hasp = new Security();
            mainForm = new MainForm();
            mainForm.OpenProduct(new TelneVexCreator());
            form = Assert.IsType<TelneVexForm>(mainForm.ProductControl);
        }

        /// <summary>
        /// A rectangle contour on a slab, its owner.
        /// </summary>
        protected static NestContour Rectangle(NestContour contour, NestSlab slab, double x0, double y0, double x1, double y1)
        {
            contour.Geometries.AddRange(TestShapes.Sides(x0, y0, x1, y1));
            contour.Owner = slab;
            slab.ContourList.Add(contour);
            return contour;
        }

        public void Dispose()
        {
            mainForm.Dispose();
        }
    }
}
