/*
 * Turns a picked edge square to a second, stationary edge. It uses the same two-pick flow as the
 * parallel tool, but the target direction handed to GetForceAngleTransform is the stationary
 * edge's angle plus 90 degrees. The lambda given to MovePickedPart turns the moving pick about its
 * own picked point. The nested menu item holds the before and after pictures PMToolStripMenuItem
 * shows as the handler goes active.
 */
namespace PerpendicularTool
{
    using System;

    using ObtaNor.TelneVex.Properties;

    using GarviZo;
    using FenreLor;

    using TelneVex;


    class PerpendicularPickHandler : TelneVex.AbstractPickHandler
    {        
        /// <summary>
        /// Two prompts in pick order, the edge to move first; the static array is shared by every
        /// instance.
        /// </summary>
        private static readonly string[] helpSteps = new string[] { Resources.Select_the_edge_to_move, Resources.Select_the_stationary_edge };

        public override string CommandName
        {
            get
            {
                return Resources.Perpendicular;
            }
        }

        public override string CommandNamePublic
        {
            get
            {
                // An empty public name, unlike TelneVexPickHandler, which returns its command
                // name here.
                return string.Empty;
            }
        }

        protected override string[] HelpSteps
        {
            get
            {
                return helpSteps;
            }
        }


        public override Type[][] Constraints
        {
            get
            {
                // The moving edge, then the stationary edge: both straight edges.
                return twoLinesConstraints;
            }
        }

        public PerpendicularPickHandler():
            base()
        {
        }

        /// <summary>
        /// Turns the contour of the first picked edge about the picked point until that edge is
        /// square to the second (stationary) edge.
        /// </summary>
        public override bool HandlePick(PickList _pickList, bool _isFinalPick = false)
        {
            // The sum may pass 180 degrees; no wrap is needed, because GetForceAngleTransform
            // folds the turn into -90..90. Example: a stationary edge at 45 gives a target of 135;
            // a moving edge at 10 gives a turn of 125, folded to -55, so it ends at -45 degrees,
            // square to 45.
            return MovePickedPart(_pickList, moving => TransformUtils.GetForceAngleTransform(moving, TransformUtils.EdgeAngle(GetRealPick(_pickList, 1)) + 90, moving.SpecificPick));
        }

        public class PerpendicularMenuItem : PMToolStripMenuItem {            

            /// <summary>
            /// Static: changing either image on one PerpendicularMenuItem changes it for all of
            /// them.
            /// </summary>
            private static System.Drawing.Image beforeImage = Resources.MakeEdgesPerpendicularBefore;
            private static System.Drawing.Image afterImage = Resources.MakeEdgesPerpendicularAfter;

            public override System.Drawing.Image BeforeImage {
                get {
                    return beforeImage;
                }
                set {
                    beforeImage = value;
                }
            }

            public override System.Drawing.Image AfterImage {
                get {
                    return afterImage;
                }
                set {
                    afterImage = value;
                }
            }

            private static readonly string toolName = Resources.Perpendicular;          
            private static readonly string toolPublicName = string.Empty;
        }
    }
}
