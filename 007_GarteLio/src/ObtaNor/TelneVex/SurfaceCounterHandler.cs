/*
 * Toggles polish on the picked counter-like elements. HandlePick handles every pick count the same
 * way. For each counter it finds the parent surface and that surface's solid model, logs the
 * counter's parent to a file, and optionally switches to a copy of the model. It then toggles
 * polish on the counter, regenerates the counter and then all parts of the model, and invokes the
 * transaction that recorded the toggle. A toolbar button and a menu item both show the polisher
 * image.
 */
using System;
using FenreLor;
using NWDSolid;
using static NWDSolid.Utilities;
using ObtaNor.TelneVex.Properties;
using TelneVex;

namespace ObtaNor.TelneVex {
    class SurfaceCounterHandler : AbstractPickHandler {
        static readonly string[] pickSteps = new string[] { Resources.Select_a_counter_surface_to_to };

        public override string CommandName {
            get { return Resources.Polish_face; }
        }
        public override string CommandNamePublic {
            get { return Resources.Polish_face; }
        }
        #region implement abstracts
        protected override string[] HelpSteps {
            get { return pickSteps; }
        }
        public override Type[][] Constraints { get { return new Type[][] { new[] { typeof(Counter), typeof(Coping), typeof(Obelisk), typeof(FullBullnose), typeof(ShortBullnose), typeof(Seat), typeof(MitredSeat), typeof(Ogee) } }; } }

        public override bool HandlePick(PickList pickList, bool doCopy = false) {
            Undoable.EmptyEvent emptyEvent = HUD.Instance.Overlay.EndUpdate;
            // The switch has only a default branch, so every pick count, including zero, goes
            // through the loop.
            switch(pickList.Count) {
                default: {
                    RecursiveCopy copyArgs = new RecursiveCopy((x, y) => x, null, null, (x, y) => false);
                    // Holds the parent surface of the most recently copied counter; a new copy is
                    // made only when the current counter's surface differs from it.
                    Surface prevSurface = null;
                    foreach(PickPoint p in pickList.PickedElementList) {
                        Counter counter = (Counter)p;
                        if(counter != null) {
                            Surface surface = counter.ParentSurface;
                            // The null-conditional operators let a counter without a surface still
                            // be logged, with empty Guid and axis fields.
                            Utility.LogToFile(string.Format("Counter {0} parent is {1} at {2}", counter.Guid, surface?.Guid, surface?.GlobalZAxis));
                            if(surface != null) {
                                SolidModel model = surface.ParentSolidModel;
                                if(model != null) {
                                    if(doCopy && surface != prevSurface) {
                                        var union = model.CopyElement(Guid.Empty, new UndoArgs(), copyArgs) as SolidModel;
                                        if(union != null) {
                                            // The index is read from the original model's Parts
                                            // before model is reassigned, so the copy must keep
                                            // its parts in the same order; a counter that is not a
                                            // direct part makes IndexOf return −1, which is not a
                                            // valid index.
                                            counter = (Counter)union.Parts[model.Parts.IndexOf(counter)];
                                            model = union;
                                            prevSurface = counter.ParentSurface;
                                            Utility.LogToFile(string.Format("Counter2 {0} parent is {1} at {2}", counter.Guid, prevSurface.Guid, prevSurface.GlobalZAxis));
                                        }
                                    }
                                    // The transaction records the toggle. The counter is
                                    // regenerated first, then all parts of the model, and only
                                    // then is the transaction invoked.
                                    UndoableTransaction trans = new UndoableTransaction();
                                    // After a copy, counter and model are the copy's, so the toggle
                                    // and the regeneration below both act on the copy.
                                    counter.TogglePolish(trans, new UndoArgs());
                                    counter.ModelRegenerate(false);
                                    model.ModelRegenerateParts();
                                    trans.Invoke(this, null);
                                }  // if(model...
                            }  // if(surface...
                        }  // if(counter...
                    }  // foreach(...
                    break;
                }
            }
            // True is returned whatever was picked.
            return (true);
        }
        #endregion implement abstracts
        /// <summary>
        /// Toolbar button showing the polisher, as the menu item does.
        /// </summary>
        public class TogglePolishButton : PMAnimatedToolstripButton {
            public static readonly string defaultText = "Toggle polish";
            public static readonly string defaultTip = "";
            /// <summary>
            /// The button shows the same image before and after.
            /// </summary>
            static System.Drawing.Image beforeImage = Resources.Polisher;
            static System.Drawing.Image afterImage = Resources.Polisher;

            override public System.Drawing.Image AfterImage {
                get { return (afterImage); }
                set { afterImage = value; }
            }

            override public System.Drawing.Image BeforeImage {
                get { return (beforeImage); }
                set { beforeImage = value; }
            }
        }

        public class SurfaceCounterMenuItem : PMToolStripMenuItem {
            static readonly string defaultText = "Toggle: Polish face";
            static readonly string defaultTip = "";
            /// <summary>
            /// The same polisher image is used for both states, so the item's look does not change.
            /// </summary>
            static System.Drawing.Image beforeImage = Resources.Polisher; 
            static System.Drawing.Image afterImage = Resources.Polisher; 

            override public System.Drawing.Image BeforeImage {
                get { return (beforeImage); }
                set { beforeImage= value; }
            }

            override public System.Drawing.Image AfterImage {
                get { return (afterImage); }
                set { afterImage = value; }
            }
        }
    }
}
