/*
 * Turns counter-like elements by 15° about their world axis: clockwise in RotateHandler and
 * counter-clockwise in RotateCCWHandler, whose HandlePick bodies are identical. The sign comes
 * from comparing CommandName with the Rotate_15_ccw resource, giving −15 for the CCW handler and
 * +15 otherwise. A pick list of exactly two rotates only its first element directly. Any other
 * count walks each picked counter up to its surface's solid model, optionally copies that model,
 * and rotates the whole model in its own transaction; these are gathered into one larger
 * transaction invoked at the end.
 */
using System;
using System.Windows.Forms;
using CommunityToolkit.Mvvm.Messaging;
using FenreLor;
using NWDSolid;
using static NWDSolid.Utilities;
using ObtaNor.TelneVex.Properties;
using TelneVex;

namespace ObtaNor.TelneVex {
    class RotateHandler : AbstractPickHandler {
        static readonly string[] pickSteps = new string[] { Resources.Select_a_counter_to_rotate };
        public override string CommandName {
            get { return Resources.Rotate_15_cw; }
        }
        public override string CommandNamePublic {
            get { return Resources.Rotate_15_cw; }
        }
        #region implement abstracts
        protected override string[] HelpSteps {
            get { return pickSteps; }
        }
        /// <summary>
        /// One pick slot that accepts any of these eight element types; HandlePick then casts each
        /// pick to Counter.
        /// </summary>
        public override Type[][] Constraints { get { return new Type[][] { new[] { typeof(Counter), typeof(Coping), typeof(Obelisk), typeof(FullBullnose), typeof(ShortBullnose), typeof(Seat), typeof(MitredSeat), typeof(Ogee) } }; } }

        public override bool HandlePick(PickList pickList, bool doCopy = false) {
            History.Log(string.Format("HandlePick {0}: {1}", this.CommandName, pickList));
            Undoable.EmptyEvent emptyEvent = HUD.Instance.Overlay.EndUpdate;
            switch(pickList.Count) {
                case 2: {
                    Counter a1 = (Counter)pickList.PickedElementList[0];
                    if(a1 != null) {
                        Vector3D worldAxis = a1.AxisInWorld;
                        // ±15° in radians is about ±0.2618, and the Matrix is built from the
                        // counter's world axis. Here the first argument is null, whereas the other
                        // branch passes a transaction.
                        a1.ModelRotate(null, new Matrix(worldAxis, worldAxis, Functions.DegToRad(this.CommandName == Resources.Rotate_15_ccw ? -15 : 15)), emptyEvent);
                        // Returns at once, so the second pick is never touched.
                        return (true);
                    }
                    break;
                }
                default: {
                    RecursiveCopy copyArgs = new RecursiveCopy((x, y) => x, null, null, (x, y) => false);
                    UndoableTransaction bigtransaction = new UndoableTransaction();
                    foreach(PickPoint p in pickList.PickedElementList) {
                        // An explicit cast yields null only for a null entry and throws for other
                        // types, so the null check only skips empty entries.
                        Counter counter = (Counter)p;
                        if(counter != null) {
                            // The axis is read from the original counter before any copy is made,
                            // so a copy turns about the same axis.
                            Vector3D worldAxis = counter.AxisInWorld;
                            Surface surface = counter.ParentSurface;
                            if(surface != null) {
                                // A counter without a surface, or a surface without a solid model,
                                // is skipped without notice.
                                SolidModel model = surface.ParentSolidModel;
                                if(model != null) {
                                    if(doCopy) {
                                        // With doCopy set, the rotation applies to the copy; if
                                        // CopyElement yields something other than a SolidModel,
                                        // the original model is rotated instead.
                                        var union = model.CopyElement(Guid.Empty, new UndoArgs(), copyArgs) as SolidModel;
                                        if(union != null) {
                                            counter = (Counter)union.Parts[0];
                                            model = union;
                                        }
                                    }
                                    // Each model gets its own transaction, which is invoked right
                                    // after the rotation and then appended to bigtransaction.
                                    UndoableTransaction trans = new UndoableTransaction();
                                    // rotate
                                    model.ModelRotate(trans, new Matrix(worldAxis, worldAxis, Functions.DegToRad(this.CommandName == Resources.Rotate_15_ccw ? -15 : 15)), emptyEvent);
                                    trans.Invoke(this, null);
                                    bigtransaction += trans;
                                }  // if(model...
                            }  // if(surface...
                        }  // if(counter...
                    }  // foreach(...
                    // Invoked once after the loop, after each per-model transaction has already
                    // been invoked.
                    bigtransaction.Invoke(this, null);
                    break;
                }
            }
            return (true);
        }

        #endregion implement abstracts
        public class RotateCWMenuItem : PMToolStripMenuItem {
            static readonly string defaultText = "Rotate 15° CW";
            static readonly string defaultTip = "";
            static System.Drawing.Image beforeImage = Resources.RotateCWBefore; 
            /// <summary>
            /// Static, so every instance of this menu item shares these images.
            /// </summary>
            static System.Drawing.Image afterImage = Resources.RotateCWAfter; 

            override public System.Drawing.Image BeforeImage {
                get { return (beforeImage); }
                set { beforeImage = value; }
            }

            override public System.Drawing.Image AfterImage {
                get { return (afterImage); }
                set { afterImage = value; }
            }
        }

    }

    /// <summary>
    /// Counter-clockwise twin of RotateHandler: its CommandName equals Rotate_15_ccw, so the shared
    /// comparison selects −15° in both branches.
    /// </summary>
    class RotateCCWHandler : AbstractPickHandler {
        static readonly string[] pickSteps = new string[] { Resources.Select_a_counter_to_rotate };
        public override string CommandName {
            get { return Resources.Rotate_15_ccw; }
        }
        public override string CommandNamePublic {
            get { return Resources.Rotate_15_ccw; }
        }
        #region implement abstracts
        protected override string[] HelpSteps {
            get { return pickSteps; }
        }
        public override Type[][] Constraints { get { return new Type[][] { new[] { typeof(Counter), typeof(Coping), typeof(Obelisk), typeof(FullBullnose), typeof(ShortBullnose), typeof(Seat), typeof(MitredSeat), typeof(Ogee) } }; } }

        public override bool HandlePick(PickList pickList, bool doCopy = false) {
            History.Log(string.Format("HandlePick {0}: {1}", this.CommandName, pickList));
            Undoable.EmptyEvent emptyEvent = HUD.Instance.Overlay.EndUpdate;
            switch(pickList.Count) {
                // As in RotateHandler, a two-pick list rotates only its first element, here by
                // −15°, and then returns.
                case 2: {
                    Counter a1 = (Counter)pickList.PickedElementList[0];
                    if(a1 != null) {
                        Vector3D worldAxis = a1.AxisInWorld;
                        a1.ModelRotate(null, new Matrix(worldAxis, worldAxis, Functions.DegToRad(this.CommandName == Resources.Rotate_15_ccw ? -15 : 15)), emptyEvent);
                        return (true);
                    }
                    break;
                }
                default: {
                    RecursiveCopy copyArgs = new RecursiveCopy((x, y) => x, null, null, (x, y) => false);
                    UndoableTransaction bigtransaction = new UndoableTransaction();
                    foreach(PickPoint p in pickList.PickedElementList) {
                        Counter counter = (Counter)p;
                        if(counter != null) {
                            Vector3D worldAxis = counter.AxisInWorld;
                            Surface surface = counter.ParentSurface;
                            if(surface != null) {
                                SolidModel model = surface.ParentSolidModel;
                                if(model != null) {
                                    // The copy step, per-model transactions and their collection
                                    // follow the same order as in RotateHandler.
                                    if(doCopy) {
                                        var union = model.CopyElement(Guid.Empty, new UndoArgs(), copyArgs) as SolidModel;
                                        if(union != null) {
                                            counter = (Counter)union.Parts[0];
                                            model = union;
                                        }
                                    }
                                    UndoableTransaction trans = new UndoableTransaction();
                                    // rotate
                                    model.ModelRotate(trans, new Matrix(worldAxis, worldAxis, Functions.DegToRad(this.CommandName == Resources.Rotate_15_ccw ? -15 : 15)), emptyEvent);
                                    trans.Invoke(this, null);
                                    bigtransaction += trans;
                                }  // if(model...
                            }  // if(surface...
                        }  // if(counter...
                    }  // foreach(...
                    bigtransaction.Invoke(this, null);
                    break;
                }
            }
            return (true);
        }

        #endregion implement abstracts
        public class RotateCCWMenuItem : PMToolStripMenuItem {
            static readonly string defaultText = "Rotate 15° CCW";
            static readonly string defaultTip = "";
            static System.Drawing.Image beforeImage = Resources.RotateCCWBefore;
            static System.Drawing.Image afterImage = Resources.RotateCCWAfter;

            override public System.Drawing.Image BeforeImage {
                get { return (beforeImage); }
                set { beforeImage = value; }
            }

            override public System.Drawing.Image AfterImage {
                get { return (afterImage); }
                set { afterImage = value; }
            }
        }

    }
}
