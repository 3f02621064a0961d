using FenreLor;
using GarviZo;
using System;
using System.Drawing;

namespace TelneVex
{
    /// <summary>
    /// Two-pick tool: the first picked line is the edge that moves and the second is the edge that
    /// stays put.
    /// </summary>
    class CommonLine : AbstractPickHandler
    {
        public class CLMI : PMToolStripMenuItem
        {
            /// <summary>
            /// Uses the same resource string as CommonLine.CommandName so the menu text and the
            /// command name stay in step.
            /// </summary>
            private static readonly string commandName = ObtaNor.TelneVex.Properties.Resources.Common_line;
            private static readonly string commandNamePublic = "";
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.MakeEdgesCommonLinePlusBefore;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.MakeEdgesCommonLinePlusAfter;

            public override Image BeforeImage { get { return beforeImage; } set { beforeImage = value; } }
            public override Image AfterImage { get { return afterImage; } set { afterImage = value; } }
        }

        /// <summary>
        /// The order must match twoLinesConstraints: the moving edge is picked first, the
        /// stationary edge second.
        /// </summary>
        static readonly string[] helpStep = new string[] { ObtaNor.TelneVex.Properties.Resources.Select_the_edge_to_move, ObtaNor.TelneVex.Properties.Resources.Select_the_stationary_edge };

        public override string CommandName => ObtaNor.TelneVex.Properties.Resources.Common_line;
        public override string CommandNamePublic => "";
        protected override string[] HelpSteps => helpStep;

        /// <summary>
        /// Both picks must be edges (lines).
        /// </summary>
        public override Type[][] Constraints => twoLinesConstraints;

        /// <summary>
        /// The part of the moving edge turns about the picked point of that edge until the edge is
        /// parallel to the stationary one, then moves so the two picked points meet: the edges
        /// share a line from there.
        /// </summary>
        public override bool HandlePick(PickList picker, bool keepSelection = false)
        {
            if (!PickEntry(picker) || !ConstraintsMet(picker))
                return Continue;
            Pick moving = GetRealPick(picker, 0), stationary = GetRealPick(picker, 1);
            BasicMatrix turn = TransformUtils.GetForceParallelTransform(moving, stationary, moving.SpecificPick);
            BasicMatrix meet = TransformUtils.GetPointTranslationTransform(moving, stationary);
            moving.entity.ParentContour.Transform(meet * turn);
            picker.Clear();
            UpdateHelp(picker);
            return Continue;
        }
    }
}
