/*
 * Deletes on pick. When a pick of one counter-like element (any type listed in Constraints)
 * arrives, HandlePick removes through the solid model that owns the pick list, under the label
 * "Delete Counter", and then refreshes the overlay; the nested menu item only supplies its images.
 */
using System;
using FenreLor;
using NWDSolid;
using static NWDSolid.Utilities;
using ObtaNor.TelneVex.Properties;
using TelneVex;

namespace ObtaNor.TelneVex {
    class DeleteCounterHandler : AbstractPickHandler {
        static readonly string[] pickSteps = new string[] { Resources.Select_a_counter_to_delete };

        public override string CommandName {
            get { return Resources.Delete_counter; }
        }
        public override string CommandNamePublic {
            get { return Resources.Delete_counter; }
        }
        #region implement abstracts
        protected override string[] HelpSteps {
            get { return pickSteps; }
        }
        /// <summary>
        /// One pick slot that accepts any of these eight element types.
        /// </summary>
        public override Type[][] Constraints { get { return new Type[][] { new[] { typeof(Counter), typeof(Coping), typeof(Obelisk), typeof(FullBullnose), typeof(ShortBullnose), typeof(Seat), typeof(MitredSeat), typeof(Ogee) } }; } }

        /// <summary>
        /// Entering the tool does nothing beyond the base: the tool is active and shows its first step.
        /// </summary>
        public override void EnterToolMode(bool force = false) {
            base.EnterToolMode(force);
        }

        /// <summary>
        /// Empty override, so no preselection handling runs for this tool.
        /// </summary>
        public override void CheckForPreselect(PickList pickList) {
        }

        public override bool HandlePick(PickList pickList, bool dummy = false) {
            History.Log(string.Format("HandlePick {0}: {1}", this.CommandName, pickList));
            // The removal is called on the pick list's owner, not on the picked element; the cast
            // throws if the owner is not an NWDSolidModel.
            NWDSolidModel model = (NWDSolidModel)pickList.Owner;
            model.ModelRemove(null, new UndoArgs(), "Delete Counter");
            HUD.Instance.Overlay.EndUpdate();
            return (true);
        }
        #endregion implement abstracts
        public class DeleteCounterMenuItem : PMToolStripMenuItem {
            static readonly string defaultText = Resources.Delete_current_selection;
            static readonly string defaultTip = "";
            /// <summary>
            /// Static images shared by all instances, so a setter call on one instance changes them
            /// for all.
            /// </summary>
            static System.Drawing.Image beforeImage = Resources.DeleteBefore; 
            static System.Drawing.Image afterImage = Resources.DeleteAfter; 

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
