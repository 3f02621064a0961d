using System.Collections.Generic;
using System.Drawing;
using FenreLor;
using GarteLio;
using PririRen;
using ValtaVel;

namespace TelneVex
{
    /// <summary>
    /// The location-mark tool's state: the marks drawn on each grid area of the slab, the kinds of
    /// object a mark can be placed on, and the drawing of contours and notes into the form's view.
    /// </summary>
    internal partial class LocationMarkPickHandler
    {
        /// <summary>
        /// The kinds of object a mark can be placed on: the slab, a grid area of it, a water-jet
        /// cutting area and a hole.
        /// </summary>
        internal class SlabInfo { }
        internal class SlabGridArea { }
        internal class SlabWaterJetCuttingArea { }
        internal class SlabHole { }

        /// <summary>
        /// Pointer settings: the size of the hover marker, and whether only flat planes are picked.
        /// </summary>
        private static class Helper
        {
            public static double PointerPointSize = 2;
            public static bool IsPickingFlat = false;
        }

        /// <summary>
        /// The marks (glyphs) of each grid area.
        /// </summary>
        private readonly Dictionary<SlabGridArea, List<TargetGeometry>> gridGlyphs = new Dictionary<SlabGridArea, List<TargetGeometry>>();

        private BasicPlane lastPlane;

        private Color myColor = Color.Blue;

        private bool myInverted;

        private TelneVexForm current => PMForm;

        /// <summary>
        /// Whether the pick is on a mark; the mark under it is given out.
        /// </summary>
        private bool IsLocationMarkPick(Pick pick, out TargetGeometry geometry)
        {
            geometry = SelectHoverTarget(pick.WhereInWorld);
            return geometry != null;
        }

        /// <summary>
        /// Drops the mark being drawn and leaves hovering; the escape is handled.
        /// </summary>
        private bool CancelOperation()
        {
            drawingOn = null;
            hoverMode = false;
            return true;
        }

        /// <summary>
        /// Whether the picks hold something a mark can be placed on.
        /// </summary>
        private bool FindSlab(PickList pick)
        {
            if (pick == null || pick.Count == 0) return false;
            Pick first = pick.FirstPick;
            return first.IsForm<SlabInfo>() || first.IsForm<SlabGridArea>() || first.IsForm<NestContour>() || first.IsForm<SlabHole>();
        }

        private void DrawContour(D3DView view, NestContour contour, Color color)
        {
            view.SetColor(color);
            contour.Render(view);
        }

        /// <summary>
        /// Draws the note; inverted draws it in the view's background colour reversed (white).
        /// </summary>
        private void DrawNote(D3DView view, GartelioNote note, bool inverted)
        {
            if (inverted) view.SetColor(Color.White);
            note.Render(view);
        }

        /// <summary>
        /// Redraws the view so the contour information shown is current.
        /// </summary>
        private void UpdateContourInformation()
        {
            current?.Context3DControl?.D3DView?.ForceInvalidate();
        }
    }
}
