/*
 * Turns a picked edge parallel to a second, stationary edge. The handler asks for two straight
 * edges in order, with one help step for each. On a pick it gives MovePickedPart a lambda that
 * reads the stationary edge's direction through GetRealPick at index 1. The lambda then builds the
 * smallest turn of the moving pick about its own picked point onto that direction. The nested menu
 * item carries the pictures PMToolStripMenuItem shows before and after activation.
 */
namespace ParallelTool
{
    using System;

    using ObtaNor.TelneVex.Properties;

    using GarviZo;
    using FenreLor;

    using TelneVex;

    class ParallelPickHandler : TelneVex.AbstractPickHandler
    {        
        /// <summary>
        /// Prompts in pick order: first the edge that moves, then the one that stays.
        /// </summary>
        private static readonly string[] helpSteps = new string[] { 
            Resources.Select_the_edge_to_move, 
            Resources.Select_the_stationary_edge };

        public override string CommandName
        {
            get
            {
                return Resources.Parallel;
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

        public ParallelPickHandler():
            base()
        {
        }                

        /// <summary>
        /// Turns the contour of the first picked edge about the picked point until that edge is
        /// parallel to the second (stationary) edge.
        /// </summary>
        public override bool HandlePick(PickList _pickList, bool _isFinalPick = false)
        {
            // Example: stationary edge at 45 degrees, moving edge at 170: turn = 45 - 170 = -125,
            // folded by 180 to +55, so the moving edge ends at 225 degrees, parallel to the other
            // one.
            return MovePickedPart(_pickList, moving => TransformUtils.GetForceAngleTransform(moving, TransformUtils.EdgeAngle(GetRealPick(_pickList, 1)), moving.SpecificPick));
        }

        public class ParallelMenuItem : PMToolStripMenuItem {           

            /// <summary>
            /// Static, so setting either image property on one item changes it for every
            /// ParallelMenuItem.
            /// </summary>
            private static System.Drawing.Image beforeImage = Resources.MakeEdgesParallelBefore;
            private static System.Drawing.Image afterImage = Resources.MakeEdgesParallelAfter;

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

            private static readonly string toolName = Resources.Parallel;
            private static readonly string toolPublicName = string.Empty;
        }
    }
}
