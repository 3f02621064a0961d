using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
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
            form = Assert.IsType<TelneVexForm>(mainForm.ProductControl());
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

    /// <summary>
    /// The main window's open module and the editor form's parts, read from their fields.
    /// </summary>
    internal static class Fields
    {
        static T Field<T>(object target, string name) => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

        public static Control ProductControl(this MainForm main)
        {
            Panel area = Field<Panel>(main, "clientArea");
            return area.Controls.Count > 0 ? area.Controls[0] : null;
        }

        public static NestFile Nest(this TelneVexForm form) => Field<NestFile>(form, "layout");

        public static string LayoutFilename(this TelneVexForm form) => Field<string>(form, "layoutFilename");

        public static ToolStrip ToolStrip(this TelneVexForm form) => Field<ToolStrip>(form, "toolStrip");

        public static TelneVexLayerManager LayerManager(this TelneVexForm form) => Field<TelneVexLayerManager>(form, "layerManager");

        public static List<AbstractPickHandler> PickHandlers(this TelneVexForm form) => Field<List<AbstractPickHandler>>(form, "pickHandlers");
    }
}
