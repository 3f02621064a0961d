/*
 * Resets the placement of every picked counter-like element. HandlePick first casts all picks into
 * a Counter array. It then calls ModelResetPlacement on each one in pick order, refreshing the
 * overlay after each. Finally it invokes the single UndoableTransaction created at the start. The
 * nested menu item uses the same icon for before and after.
 */
using System;
using FenreLor;
using NWDSolid;
using static NWDSolid.Utilities;
using ObtaNor.TelneVex.Properties;
using TelneVex;

namespace ObtaNor.TelneVex {
    class ResetCounterPosnHandler : AbstractPickHandler {
        static readonly string[] pickSteps = new string[] { Resources.Select_a_counter_to_reset_it_s };
        private bool isResetting;

        public override string CommandName {
            get { return Resources.Reset_counter_position; }
        }
        public override string CommandNamePublic {
            get { return Resources.Reset_counter_position; }
        }
        #region implement abstracts
        protected override string[] HelpSteps {
            get { return pickSteps; }
        }
        public override Type[][] Constraints { get { return new Type[][] { new[] { typeof(Counter), typeof(Coping), typeof(Obelisk), typeof(FullBullnose), typeof(ShortBullnose), typeof(Seat), typeof(MitredSeat), typeof(Ogee) } }; } }
        public override bool HandlePick(PickList pickList, bool doCopy = false) {
            History.Log(string.Format("HandlePick {0}: {1}", this.CommandName, pickList));
            var trans = new UndoArgs() { Transaction = new UndoableTransaction() };
            Undoable.EmptyEvent emptyEvent = HUD.Instance.Overlay.EndUpdate;
            // The array is sized from Count and filled from PickedElementList, so the list must
            // not hold more entries than Count; each cast throws for an element that is not a
            // Counter.
            Counter[] counters = new Counter[pickList.Count];
            int count = 0;
            foreach(PickPoint p in pickList.PickedElementList) {
                counters[count++] = (Counter)p;
            }

            // The refresh follows every reset, not only the last, so the display updates once per
            // counter.
            foreach(var selectedObject in counters) {
                selectedObject.ModelResetPlacement();
                emptyEvent.Invoke(this, null);
            }
            // The transaction is invoked once, after all counters have been reset.
            trans.Transaction.Invoke(this, null);
            return (true);
        }
        #endregion implement abstracts

        public class ResetCounterMenuItem : PMToolStripMenuItem {
            static readonly string defaultText = "Reset counter position";
            static readonly string defaultTip = "";
            static System.Drawing.Image beforeImage = Resources.Reset16; 
            /// <summary>
            /// Both states use the same image, so the item's look does not change.
            /// </summary>
            static System.Drawing.Image afterImage = Resources.Reset16; 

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
