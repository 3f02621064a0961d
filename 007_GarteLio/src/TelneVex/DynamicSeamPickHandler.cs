using System;
using System.Drawing;
using System.Linq;
using GarviZo;
using FenreLor;
using ValtaVel;
using GarteLio;

namespace TelneVex
{
    /// <summary>
    /// Pick handler for editing a dynamic seam on a slab.
    /// </summary>
    public class DynamicSeamPickHandler : AbstractPickHandler
    {
        private static readonly string[] selectEdgeSteps;

        private static readonly string[] moveSeamSteps;

        private bool extendLine;

        private DynamicSeamParameters seamParameters;

        private bool isSeamPicked;

        private bool isSeamMoving;

        private bool isSnapped;

        /// <summary>
        /// Gets the name of the command assigned to this pick handler.
        /// </summary>
        public override string CommandName
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the "public" name in English (i.e. for UI) of the command assigned to this pick handler (i.e.
        /// in the verb-noun form).
        /// </summary>
        public override string CommandNamePublic
        {
            get { return null; }
        }

        /// <summary>
        /// Text steps to help guide the user through the lengthy selection process.
        /// </summary>
        protected override string[] HelpSteps
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Set of types this pick handler accepts (in order of priority). 
        /// </summary>
        public override Type[][] Constraints
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets or sets the active geometry that will be displayed in red.
        /// </summary>
        public DynamicSeamGeometry ActiveSeamGeometry { get; set; }

        /// <summary>
        /// Gets or sets the active values that will be displayed in a panel.
        /// </summary>
        public DynamicSeamParameters SeamParameters
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets or sets the snap tolerance in inches.
        /// </summary>
        public double SnapTolerance
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Gets the pick tolerance multiplier for this pick handler.
        /// </summary>
        public override int PickToleranceMultiplier
        {
            get { return 0; }
        }

        private void CreateSeamGeometry()
        {
        }

        /// <summary>
        /// Returns the pick unchanged when a polyline is under the cursor, without scanning for
        /// slabs or colouring the seam contours. extendLine is cleared first on every path.
        /// </summary>
        private Pick GetSeamPick(D3DView obj, Pick pick, DynamicSeamGeometry curve, bool scanForSlabs)
        {
            this.extendLine = false;
            if (pick.HandlePickable is Polyline)
            {
                return pick;
            }

            if (scanForSlabs && this.Picker != null)
            {
                // Looks only among the picker's collection for a slab within 0.1 of the pick
                // pixel, so a pick on something else still resolves to the slab beneath it.
                NestSlab slab = FENDETOUtilities.GetPick(obj, typeof(NestSlab), 0.1, pick.PixelV, this.Picker.FENDETOCollection) 
                    as NestSlab; // Find actual slab under mouse.

                if (slab != null)
                {
                    // Bring that slab to temporary foreground.
                    Slab.SetBackgroundSlab(this.Picker.FENDETOCollection, false);
                    slab.BackgroundSlab = true; // Set to show in foreground.
                    this.Picker.add(slab);
                    // From here the picker accepts only slabs, so later picks in this drag resolve
                    // to the slab just added.
                    this.Picker.ConstraintTypeList = (new[] { typeof(NestSlab) });
                    // The collection is told of the flag change so views that listen for
                    // BackgroundSlab redraw this slab.
                    this.Picker.FENDETOCollection.notifyAttributeChanged(slab, "BackgroundSlab");
                    // Set after the add above so the pick refers to the slab the picker now holds
                    // as current.
                    pick.HandlePickable = this.Picker.Current;
                    this.mQyK0kF0K8O(slab); // Draw it.
                }
            }

            // Every contour of the given seam geometry is boxed in red, whether or not a slab was
            // found. The method then returns null, so callers get a pick back only for a polyline.
            foreach (NestContour contour in curve.Contour)
            {
                contour.SetBoxColor(Color4.Red);
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicSeamPickHandler"/> class.
        /// </summary>
        public DynamicSeamPickHandler()
        {
        }

        private void ResetPick(PickList pickList)
        {
        }

        /// <summary>
        /// Returns a new geometry built from the active one, or null when none is set.
        /// </summary>
        private DynamicSeamGeometry GetActiveSeamCurves()
        {
            if (this.ActiveSeamGeometry == null)
            {
                return null; 
            }

            return new DynamicSeamGeometry(this.ActiveSeamGeometry);
        }

        private void SnapToClosestPoint(PickList pickList)
        {
        }

        private void ResetEdgeConstraint(PickList pickList)
        {
        }

        private BasicMatrix GetRotationFromPick(Pick pick, NestContour contour)
        {
            // Maps the frame of the pick's object onto the frame of the contour's pick object.
            // Both orders of the three vectors must match for the mapping to hold.
            return BasicMatrix.TransformSpace(pick.Object.V1, pick.Object.V2, pick.Object.V3, contour.HandlePickable.pickObject.V1, contour.HandlePickable.pickObject.V2, contour.HandlePickable.pickObject.V3);
        }

        private void ApplyRotationToSlab(Pick pick, D3DView obj, Camera c3Camera, NestContour nestContour)
        {
            // The view is drawn once with the rotation alone, with the saved transform put aside,
            // and the saved transform is then multiplied back on the right.
            obj.Refresh();

            MathCS.Matrix transform = obj.CurrentTransform;
            obj.CurrentTransform = MathCS.Matrix.Identity;
            // Undoing the pickable's current V and applying AdjustedV and the pick rotation gives
            // the contour's new orientation without storing it. SetSlabOrientation stores it
            // instead.
            obj.CurrentTransform = nestContour.AdjustedV * this.GetRotationFromPick(pick, nestContour) * nestContour.HandlePickable.V.Inverse;
            obj.Refresh();
            obj.CurrentTransform = obj.CurrentTransform * transform;
        }

        private void SetSlabOrientation(Pick pick, D3DView obj, Camera c3Camera, NestContour nestContour)
        {
            // This stores the orientation on the pickable, unlike ApplyRotationToSlab, which only
            // changes the view transform.
            nestContour.HandlePickable.V = nestContour.AdjustedV * this.GetRotationFromPick(pick, nestContour);
            NestSlab slab = nestContour.HandlePickable as NestSlab;
            if (slab == null)
            {
                return;
            }

            // Moves all four corner points by (-0.01, 0.01, 0.04). Only indices 0 to 3 are
            // touched, so pts needs at least four entries.
            for (int index = 0; index < 4; index++)
            {
                slab.pts[index] = slab.pts[index] + new BasicVector(-0.01, 0.01, 0.04);
            }

            // The corners are rebuilt after the points move, then the timestamp is refreshed and
            // the collection is told that areas have changed, so views redraw the moved slab.
            slab.SetEdgeCorners();
            slab.Timestamp = DateTime.Now;
            this.Picker.FENDETOCollection.notifyAreasHaveChanged();
        }

        private bool EnsureShowingNonArbor(D3DView obj)
        {
            return true;
        }

        private void SetLineFromPick(Pick pick, D3DView obj)
        {
            NestSlab slab = this.Picker.Current as NestSlab;
            // Starts 0.02 along V2 from V1. The second point lies 100 along X, which makes a
            // horizontal reference line whose angle is taken against the slab's orientation.
            BasicVector point1 = pick.Object.V1 + (2 * 0.01 * pick.Object.V2);
            BasicVector point2 = point1 + new BasicVector(100, 0, 0);
            double angle = TelneVexHelperFunctions.GetAngleFromOrientation(this.Picker.FENDETOCollection, point1, point2, slab);
            // SeamParameters is written here before ActiveSeamGeometry is refreshed from the
            // active geometry.
            this.SeamParameters.LineAngle = angle;
            this.ActiveSeamGeometry = this.GetActiveSeamCurves();
        }

        /// <summary>
        /// Setup the slab for a drag operation.
        /// </summary>
        /// <param name="pickList">Current pick list.</param>
        /// <param name="pick">Rollover pick.</param>
        /// <param name="obj">Calling view.</param>
        /// <param name="camera">The camera being used.</param>
        /// <param name="renderTolerance">Tolerance for rendering.</param>
        public override void DrawDragAction(PickList pickList, Pick pick, D3DView obj, Camera camera, float renderTolerance)
        {
            // Any pick other than a slab, contour or polyline ends the drag step. The edge
            // constraint is reset only when the current item is a slab.
            if (!(pick.HandlePickable is NestSlab || pick.HandlePickable is NestContour || pick.HandlePickable is Polyline))
            {
                if (this.Picker.Current is NestSlab)
                {
                    this.ResetEdgeConstraint(pickList);
                }

                this.EnsureShowingOriginalRealm(obj);
                return;
            }

            NestSlab nestSlab;
            if (pick.HandlePickable is Slab)
            {
                nestSlab = pick.HandlePickable as NestSlab;

                // A red pick in the list means the edge point was already chosen, so the handler
                // snaps and shows step 2. Otherwise it shows step 1.
                if (pickList.OfType<Pick>().Any(_ => _.PickType == PickType.red))
                {
                    this.SnapToClosestPoint(pickList);
                    this.pkbK7FiRmz(ObtaNor.TelneVex.Properties.Resources.DynamicSeamStep2);
                }
                else
                {
                    this.jCyK7lMXgP(obj, pick);
                    this.pkbK7FiRmz(ObtaNor.TelneVex.Properties.Resources.DynamicSeamStep1);
                }
            }

            if (!(this.Picker.Current is NestSlab))
            {
                if (this.Picker.Current is NestContour && !this.OttK4gGbHJ(((NestContour)this.Picker.Current).HandlePickable as NestSlab))
                {
                    return;
                }
            }

            // Taken from the pick list whatever the branch above did; a current item that is not a
            // NestSlab ends the drag step here.
            nestSlab = pickList.Current as NestSlab;
            if (nestSlab == null)
            {
                return;
            }

            if (!nestSlab.ContainsPickWithPickType(PickType.red))
            {
                this.VttK4GCYJg(nestSlab);
            }

            if (!(pick.HandlePickable is NestContour))
            {
                return;
            }

            NestContour contour = pick.HandlePickable as NestContour;
            
            // Should be redundant now, but left just in case.
            if ((contour.HandlePickable is NestSlab) == false && (contour.HandlePickable is NestContour) == false)
            {
                this.ResetPick(pickList);
                return;
            }

            nestSlab.Timestamp = DateTime.Now;

            Pick bottomPick = pick;
            // The pick is replaced only when the contour belongs to this same slab. A null result
            // skips the branch that follows.
            if (contour.HandlePickable == nestSlab)
            {
                 bottomPick = this.SwXK4pd49Wx(pick);
            }

            if (bottomPick != null && this.rVSK4cXC2F(obj) && !this.uJTK4FbDB8M(bottomPick, nestSlab.pts))
            {
                this.VttK4GCYJg(nestSlab);
                this.mls7KUcsDX6(pickList);
                
                // The pick is pointed back at the slab so later handling treats it as a slab pick,
                // not a contour pick.
                pick.HandlePickable = (HandlePickable)nestSlab;
                return;
            }

            if (nestSlab.ContainsPickWithPickType(PickType.red))
            {
                this.Lk77K4G3Fie(pickList);
            }

            // Only a blue pick on a contour of a slab that intersects this slab takes this branch.
            // Colour is set on V1 after the call.
            if (contour.HandlePickable is NestSlab && nestSlab.Intersect(contour.HandlePickable.pickObject.V1.C3, contour.HandlePickable.pickObject.V2.C3) && pick.PickType == PickType.blue)
            {
                this.eZCK4VZwPQ(bottomPick, obj, camera, (NestContour)contour);
                contour.HandlePickable.pickObject.V1.C4 = new Color4(1f, 0.8f, 0f, 0f); // make into arbors.
                this.Vfg7KbHl5ux(contour);
            }
            else if (!(contour.HandlePickable is NestSlab) && this.EnsureShowingNonArbor(obj))
            {
                this.ApplyRotationToSlab(pick, obj, camera, (NestContour)contour);
                this.SetLineFromPick(pick, obj);
            }
            else
            {
                this.SetSlabOrientation(pick, obj, camera, (NestContour)contour);
            }

            // The timestamp is set again after the orientation changes so it reflects the final
            // state.
            nestSlab.Timestamp = DateTime.Now;
            this.Picker.FENDETOCollection.notifyAreasHaveChanged();
        }

        /// <summary>
        /// Enters tool mode and performs custom initialization if necessary.
        /// </summary>
        /// <param name="softEnter">Sometimes tool mode needs to be entered to evaluate new settings within another
        /// dialog without actually entering tool mode.</param>
        public override void EnterToolMode(bool softEnter = false)
        {
        }

        /// <summary>
        /// Leaves the tool mode.
        /// </summary>
        public override void ExitToolMode()
        {
        }

        /// <summary>
        /// Check geometry for possible selection (aka rollover highlight).
        /// </summary>
        /// <param name="pickList">Current pick list.</param>
        public override void CheckForPreselect(PickList pickList)
        {
            
        }

        /// <summary>
        /// Performs any necessary drawing of the seam while hovering the mouse over the slab.
        /// </summary>
        /// <param name="pickList">Current pick list.</param>
        /// <param name="hoverPick">Rollover pick.</param>
        /// <param name="obj">Calling view.</param>
        /// <param name="camera">The camera being used.</param>
        /// <param name="renderTolerance">Tolerance for rendering.</param>
        public override void DrawHoverAction(PickList pickList, Pick hoverPick, D3DView obj, Camera camera, float renderTolerance)
        {
        }

        /// <summary>
        /// Handles the mouse move callback during a drag operation.
        /// MouseMove also gets called when the mouse not dragging.
        /// If mouse not dragging, then MouseMove is triggered only from within the D3DView window.
        /// </summary>
        /// <param name="picker">Current pick list.</param>
        /// <param name="obj">Calling view.</param>
        /// <param name="deltaVector">Graphic vector change in moving across pixels (in Inch or Nanometer).</param>
        /// <returns>Returns a value indicating whether the mouse move callback was handled.</returns>
        public override bool MouseMove(PickList picker, D3DView obj, BasicVector deltaVector)
        {
            return true;
        }

        /// <summary>
        /// Handles the mouse up callback.
        /// </summary>
        /// <param name="picker">Current pick list.</param>
        /// <param name="obj">Calling view.</param>
        /// <returns>Returns a value indicating whether the mouse up callback was handled.</returns>
        public override bool MouseUp(PickList picker, D3DView obj, bool rightMouseButton)
        {
            return true;
        }

        /// <summary>
        /// Checks pick to see if it satisfies constraints for selection.
        /// </summary>
        /// <param name="pick">Current pick list.</param>
        /// <param name="constraintIndex">Index in the typical four possible constraints.</param>
        /// <returns>Returns a value indicating whether the pick satisfies constraint for selection.</returns>
        public override bool CheckPickConstraints(ref Pick pick, int constraintIndex)
        {
            // When the constraint at this index is a polyline, a contour also passes. The index
            // must lie within ConstraintTypeList.
            if (this.Picker.ConstraintTypeList[constraintIndex] == typeof(Polyline))
            {
                if (!(pick.HandlePickable is FenreLor.Polyline) && !(pick.HandlePickable is NestContour))
                {
                    return false;
                }
                return true;
            }
            else
            {
                return base.CheckPickConstraints(ref pick, constraintIndex);
            }
        }

        /// <summary>
        /// Handle the selection of an object in the D3DView after CheckPickConstraints has been called.
        /// </summary>
        /// <param name="picker">Current pick list.</param>
        /// <param name="keepSelection">If true the selected object will be retained even if set to null.</param>
        /// <returns>Returns a value indicating whether the pick was handled.</returns>
        public override bool HandlePick(PickList picker, bool keepSelection = false)
        {
            return true;
        }

        /// <summary>
        /// The help steps are filled once per type from the string resources.
        /// </summary>
        static DynamicSeamPickHandler()
        {
            selectEdgeSteps = new string[] { ObtaNor.TelneVex.Properties.Resources.Select_a_point_on_the_edge_of_ };
            moveSeamSteps = new string[] { ObtaNor.TelneVex.Properties.Resources.Move_the_seam };
        }

        /// <summary>
        /// Toolstrip button for the dynamic seam pick handler.
        /// </summary>
        public class DynamicSeamButton : PMAnimatedToolstripButton
        {
            /// <summary>
            /// Read from resources once per type, when the type is first used.
            /// </summary>
            public static readonly string menuText = ObtaNor.TelneVex.Properties.Resources.Dynamic_seam;
            public static readonly string menuTooltip = "";

            public DynamicSeamButton() { }

            public override System.Drawing.Image AfterImage
            {
                get { return null; }
                set {}
            }

            public override System.Drawing.Image BeforeImage
            {
                get { return null; }
                set {}
            }

            public override void Activate()
            {
            }
        }

        /// <summary>
        /// Defines the DynamicSeam pick handler menu item.
        /// </summary>
        public class DynamicSeamMenuItem : PMToolStripMenuItem
        {
            /// <summary>
            /// Menu text to be retrieved by TelneVexHelperFunctions.createMenuItem in TelneVexPlugin.
            /// </summary>
            public static readonly string menuText = ObtaNor.TelneVex.Properties.Resources.Dynamic_seam;

            /// <summary>
            /// Menu tooltip to be retrieved by TelneVexHelperFunctions.createMenuItem in TelneVexPlugin.
            /// </summary>
            public static readonly string menuTooltip = "";

            private static Image offImage = ObtaNor.TelneVex.Properties.Resources.DynamicSeamOff;
            private static Image onImage = ObtaNor.TelneVex.Properties.Resources.DynamicSeamOn;

            /// <summary>
            /// Image to use for menu item in "on" mode.
            /// </summary>
            public override System.Drawing.Image AfterImage
            {
                get { return null; }
                set { }
            }

            /// <summary>
            /// Image to use for menu item in "off" mode.
            /// </summary>
            public override System.Drawing.Image BeforeImage
            {
                get { return null; }
                set { }
            }
        }
    }
}
