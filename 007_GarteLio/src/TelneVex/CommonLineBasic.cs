using FenreLor;
using System;
using System.Drawing;

namespace TelneVex
{
    /// <summary>
    /// Same two-edge pick as CommonLine, using a separate command name and its own before and after
    /// images.
    /// </summary>
    class CommonLineBasic : AbstractPickHandler
    {
        public class CommonLineBasicMI : PMToolStripMenuItem
        {
            private static readonly string commandName = ObtaNor.TelneVex.Properties.Resources.Common_line0;
            private static readonly string commandNamePublic = "";
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.MakeEdgesCommonLineBefore;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.MakeEdgesCommonLineAfter;

            public override Image BeforeImage { get { return beforeImage; } set { beforeImage = value; } }
            public override Image AfterImage { get { return afterImage; } set { afterImage = value; } }
        }

        /// <summary>
        /// The moving edge comes first and the stationary edge second, matching the two line rows
        /// of Constraints.
        /// </summary>
        static readonly string[] helpStep = new string[] { ObtaNor.TelneVex.Properties.Resources.Select_the_edge_to_move, ObtaNor.TelneVex.Properties.Resources.Select_the_stationary_edge };

        /// <summary>
        /// Doubles the base pick tolerance, so edges can be hit from farther away than in
        /// CommonLine, which keeps the default of 1.
        /// </summary>
        public override int PickToleranceMultiplier => 2;

        public override string CommandName => ObtaNor.TelneVex.Properties.Resources.Common_line0;
        public override string CommandNamePublic => "";
        protected override string[] HelpSteps => helpStep;

        public override Type[][] Constraints => twoLinesConstraints;

        /// <summary>
        /// The part of the moving edge turns and moves until that edge lies on the line of the
        /// stationary edge.
        /// </summary>
        public override bool HandlePick(PickList picker, bool keepSelection = false)
        {
            if (!PickEntry(picker) || !ConstraintsMet(picker))
                return Continue;
            Pick moving = GetRealPick(picker, 0);
            moving.entity.ParentContour.Transform(TransformUtils.GetColinearTransform(moving, GetRealPick(picker, 1)));
            picker.Clear();
            UpdateHelp(picker);
            return Continue;
        }
    }
}
