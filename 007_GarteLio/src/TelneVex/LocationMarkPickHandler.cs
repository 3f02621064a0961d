/*
 * Lets the user place location marks on a slab and, in edit mode, drag existing ones. In create
 * mode HandlePick asks WhatIsOnDraw to build a TargetGeometry from a picked plane or nest contour.
 * It files that mark in gridGlyphs under the picked grid area, or under wholeSlab when the pick
 * carries no grid area. In edit mode HandlePick takes the mark under the pick as drawingOn and
 * sets isDragging, after which MouseMove moves it until MouseUp clears the flag. EnterToolMode
 * must run before picking, since inEditMode chooses the pick constraints, the help step and which
 * HandlePick branch runs.
 */
using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;
using ValtaVel;
using GarteLio;
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using TelneVex;

namespace TelneVex
{
    internal partial class LocationMarkPickHandler : AbstractPickHandler, GarteLio.IContourTarget
    {
        /// <summary>
        /// Set by the first MouseMove that receives a pick list and cleared by ClearHoverState;
        /// DrawHoverAction draws nothing while it is false.
        /// </summary>
        private bool hoverMode = false;
        private bool naterialHoles = false;
        private System.Drawing.Point mousePosition;
        /// <summary>
        /// True only between an edit-mode HandlePick that found a mark and the next MouseUp or
        /// ClearHoverState; MouseMove moves drawingOn only while it holds.
        /// </summary>
        private bool isDragging;
        private Degree startAngle;
        private Degree currentAngle;
        private string statusText;

        /// <summary>
        /// Each step list has one entry, and UpdateHelpState reads only index 0, so adding steps
        /// here changes nothing shown unless that method changes too.
        /// </summary>
        private static readonly string[] CreateHelpSteps = new string[] { ObtaNor.TelneVex.Properties.Resources.Click_to_create_a_location_mar };
        private static readonly string[] MoveHelpSteps = new string[] { ObtaNor.TelneVex.Properties.Resources.Drag_to_move_the_location_mark };

        public override string CommandName { get { return "Add location mark"; } }
        public override string CommandNamePublic { get { return CommandName; } }
        protected override string[] HelpSteps { get { return inEditMode ? MoveHelpSteps : CreateHelpSteps; } }

        public override Type[][] Constraints
        {
            get 
            {
                if (!inEditMode)
                {
                    // I want protected because the grid may need to be inspected for inter area cutting
                    return new Type[][] { new Type[] { typeof(SlabInfo), typeof(SlabGridArea), typeof(NestContour), typeof(SlabHole) } };
                }
                else
                {
                    // While flat picking is on, only planes can be picked, which matches the BasicPlane
                    // branch of WhatIsOnDraw.
                    if (Helper.IsPickingFlat)
                    {
                        return new Type[][] { new Type[] { typeof(BasicPlane) } };
                    }
                    // Edit mode accepts the same pickables as create mode except SlabInfo, so the
                    // slab itself cannot be picked when moving marks.
                    return new Type[][] { new Type[] { typeof(SlabGridArea), typeof(NestContour), typeof(SlabHole) } };
                }
            }
        }

        public LocationMarkPickHandler()
        {
        }

        /// <summary>
        /// Marks the first pick as selected only when it is a grid area; a null list, an empty list
        /// or any other kind of pick leaves the selection unchanged.
        /// </summary>
        public override void CheckForPreselect(PickList pickA)
        {
            if (pickA == null)
            {
                return;
            }

            Pick pick = pickA.FirstPick;
            if (null == pick)
            {
                return;
            }

            if (pick.IsForm<SlabGridArea>())
            {
                pick.IsSelected = true;
                return;
            }

        }

        /// <summary>
        /// Shows the step of the mode the tool is in (create or move) as the status text.
        /// </summary>
        private void UpdateHelpState()
        {
            statusText = HelpSteps[0];
            // When current is null only statusText is updated and nothing is shown.
            current?.SetStatusText(statusText);
        }

        /// <summary>
        /// Scans areas in dictionary order and returns the first visible mark whose area contains
        /// the point, or null when none does.
        /// </summary>
        private TargetGeometry SelectHoverTarget(BasicPoint mousePosition)
        {
            foreach (var area in gridGlyphs.Values)
            {
                foreach (var glyph in area) 
                {
                    if (glyph.Area.ContainsPoint(mousePosition) && glyph.Visible)
                        return glyph;
                }
            }
            return null;

        }

        /// <summary>
        /// Resets hover and drag together so that a later MouseMove cannot keep moving a mark from
        /// an earlier drag; drawingOn itself is kept.
        /// </summary>
        public void ClearHoverState()
        {
            hoverMode = false;
            isDragging = false;
            lastPlane = null;
        }

        private bool inEditMode = false;
        public override void EnterToolMode(bool edit = false)
        {
            // Set before the base call so that HelpSteps and Constraints already report the new
            // mode should the base call read them.
            inEditMode = edit;
            base.EnterToolMode(edit);
        }

        public TargetGeometry drawingOn { get; set; }

        public override void ExitToolMode()
        {
            base.ExitToolMode();
        }

        /// <summary>
        /// Ends any drag whatever was picked; the mark stays where the last MouseMove left it and
        /// remains in gridGlyphs.
        /// </summary>
        public override bool MouseUp(PickList pickA, D3DView view, bool doubleClick)
        {
            mouseDown = false;
            isDragging = false;
            return true;
        }

        /// <summary>
        /// Returns true only when a mark was moved; lastPlane is cleared on every call, even with a
        /// null list, and hoverMode is set once a list arrives.
        /// </summary>
        public override bool MouseMove(PickList pickA, D3DView d3DView, BasicVector mouseScreenCoordinates)
        {
            this.lastPlane = null;
            if (pickA == null)
            {
                return false;
            }
            hoverMode = true;
            if (!isDragging || drawingOn == null)
            {
                return false;
            }
            // a mark being dragged follows the mouse
            drawingOn.Transform(BasicMatrix.MakeTranslation(mouseScreenCoordinates));
            return true;
        }

        /// <summary>
        /// Hands back whatever mark IsLocationMarkPick reports through its out argument, ignoring
        /// its bool result; null when either argument is null.
        /// </summary>
        private TargetGeometry FindHoverTarget(PickList pickA, Pick pick)
        {
            if (pickA == null || pick == null)
            {
                return null;
            }
            TargetGeometry geometry = null;
            IsLocationMarkPick(pick, out geometry);
            return geometry;
        }

        /// <summary>
        /// Escape cancels the operation. In create mode a plane or contour pick becomes a mark
        /// filed under its grid area, and the pick list is cleared afterwards even when no mark was
        /// made.
        /// </summary>
        public override bool HandlePick(PickList pick, bool escape = false)
        {
            if (escape)
            {
                return CancelOperation();
            }

            if (!FindSlab(pick))
            {
                // With no slab found the pick counts as handled, nothing changes and the pick list
                // is not cleared.
                return true;
            }

            Pick first = pick.FirstPick;
            if (inEditMode)
            {
                // a mark under the pick is taken up for dragging
                drawingOn = FindHoverTarget(pick, first);
                // mouseDown mirrors isDragging here, so a pick on empty space in edit mode leaves
                // both false.
                isDragging = drawingOn != null;
                mouseDown = isDragging;
                return true;
            }

            TargetGeometry mark = WhatIsOnDraw(pick, first);
            if (mark != null)
            {
                // The grid area comes from the first pick's unknownObject; any other object or
                // null falls back to wholeSlab, one shared key for every mark outside a grid area.
                SlabGridArea area = first.unknownObject as SlabGridArea ?? wholeSlab;
                // The list for an area is created on first use, so each key keeps its marks in
                // placement order.
                if (!gridGlyphs.ContainsKey(area))
                    gridGlyphs[area] = new System.Collections.Generic.List<TargetGeometry>();
                gridGlyphs[area].Add(mark);
                drawingOn = mark;
            }
            pick.Clear();
            UpdateHelpState();
            return true;
        }

        /// <summary>
        /// The area the marks placed outside any grid area belong to.
        /// </summary>
        private readonly SlabGridArea wholeSlab = new SlabGridArea();

        public bool mouseDown { get; set; }

        public BasicVector lastMouseScreenCoordinates { get; set; }

        /// <summary>
        /// The marker grows with camera distance but never shrinks below the pointer size: with
        /// size 4 and distance 10 it is max(4, 4*10/5) = 8, while at distance 2 it stays 4.
        /// </summary>
        public override void DrawHoverAction(PickList pickA, Pick pick, D3DView d3dView, Camera camera, float mouseStrokeWidth)
        {
            if (!hoverMode)
            {
                return;
            }
            double size = Helper.PointerPointSize;

            // The pick parameter is overwritten by the list's first pick; with no list or an empty
            // list nothing is drawn and the base is not called.
            if (pickA != null && (null != (pick = pickA.FirstPick)))
            {
                if (pick.IsForm<SlabInfo>() || pick.IsForm<SlabGridArea>() || pick.IsForm<SlabWaterJetCuttingArea>() || pick.IsForm<NestContour>() || pick.IsForm<SlabHole>())
                {
                    double Z = d3dView.CameraZDistance;

                    d3dView.DrawLocationMarker(pick.WhereInWorld, Math.Max(size, size * Z / 5), 0.65f, Color.Blue);
                }
                else
                {
                    base.DrawHoverAction(pickA, pick, d3dView, camera, mouseStrokeWidth);
                }
                return;
            }
        }

        private BasicPoint pointOnDraw(PickList pickA, Pick pick)
        {
            return pick.SpecificPick;
        }

        /// <summary>
        /// Builds a mark only from a plane or a nest contour; any other pick gives null, and
        /// HandlePick then adds nothing.
        /// </summary>
        private TargetGeometry WhatIsOnDraw(PickList pickA, Pick pick)
        {
            TargetGeometry geometry = null;

            if (pick.IsForm<BasicPlane>())
            {
                NWDGeometricObject geometricObject = pick.Geometry ;
                BasicPlane plane = (BasicPlane)geometricObject;
                // The mark sits on the plane point nearest the picked world point, so picks
                // slightly off the plane still land on it.
                BasicPoint origin = plane.ClosestPointTo(pick.WhereInWorld);

                geometry = new TargetGeometry(origin, plane);
            }
            else if (pick.IsForm<NestContour>())
            {
                NestContour contour = (NestContour)pick.Geometry;
                BasicPoint origin = contour.ClosestPointTo(pick.WhereInWorld);
                BasicSegment2D normal = contour.NormalAtPoint(origin, 0.1);
                // The segment's AxisX and AxisY span the mark's plane at the contour point nearest
                // the pick.
                BasicPlane plane = new BasicPlane(origin, normal.AxisX, normal.AxisY);

                // Only contour marks carry a contour, so only they show up in GetAllContours.
                geometry = new TargetGeometry(origin, plane, contour);
            }

            return geometry;
        }

        #region IContourTarget methods

        public void AddContour(NestContour contour, bool isNew = true)
        {
            // Draws on current's view, so current must be set before this is called; the contour
            // is not stored in gridGlyphs.
            DrawContour(current.Context3DControl.D3DView, contour, myColor);
            UpdateContourInformation();
        }


        public void AddNote(GartelioNote note)
        {
            DrawNote(current.Context3DControl.D3DView, note, myInverted);
        }

        /// <summary>
        /// Collects the contours of contour marks across every area, wholeSlab included, in area
        /// then placement order; plane marks are skipped, and a contour held by two marks appears
        /// twice.
        /// </summary>
        public System.Collections.Generic.List<NestContour> GetAllContours()
        {
            System.Collections.Generic.List<NestContour> result = new System.Collections.Generic.List<NestContour>();
            foreach (var area in gridGlyphs.Values)
            {
                foreach (var glyph in area)
                {
                    if (glyph.contour != null)
                    {
                        NestContour contour = glyph.contour;
                        result.Add(contour);
                    }
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// The images are static, so setting one through any button changes it for every button of
        /// this type.
        /// </summary>
        public class PickHandlerButton : PMAnimatedToolstripButton
        {
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.AddLocationMarkBefore28;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.AddLocationMarkAfter28;
            private static readonly string buttonText = "";

            public PickHandlerButton()
            {
            }

            public override Image AfterImage
            {
                get { return afterImage; }
                set { afterImage = value; }
            }

            public override Image BeforeImage
            {
                get { return beforeImage; }
                set { beforeImage = value; }
            }

            public override void Activate()
            {
                base.Activate();
            }
        }

        /// <summary>
        /// Shares the same static images as the button, so changing either image here changes it
        /// for every menu item of this type.
        /// </summary>
        public class PickHandlerMenuItem : PMToolStripMenuItem
        {
            private static readonly string menuText = "Add location mark";
            private static readonly string menuToolTip = "";
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.AddLocationMarkBefore28;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.AddLocationMarkAfter28;

            public override Image BeforeImage
            {
                get { return beforeImage; }
                set { beforeImage = value; }
            }

            public override Image AfterImage
            {
                get { return afterImage; }
                set { afterImage = value; }
            }

            public override void Activate()
            {
                base.Activate();
            }
        }
    }
}
