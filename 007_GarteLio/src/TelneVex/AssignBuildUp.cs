using FenreLor;
using GarteLio;
using PririRen;
using System;
using System.Drawing;

namespace TelneVex
{
    /// <summary>
    /// Two-pick tool: the first pick is the build-up's outside edge and the second is the counter
    /// edge it is attached to.
    /// </summary>
    class AssignBuildUp : AbstractPickHandler
    {
        public class AssignBuildupMI : PMToolStripMenuItem
        {
            private static readonly string commandName = ObtaNor.TelneVex.Properties.Resources.Assign_buildup_to_counter;
            private static readonly string commandNamePublic = "";
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.BuildupBefore;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.BuildupAfter;

            public override Image BeforeImage { get { return beforeImage; } set { beforeImage = value; } }
            public override Image AfterImage { get { return afterImage; } set { afterImage = value; } }
        }

        /// <summary>
        /// The outside edge of the build-up comes first and the counter edge second; this order
        /// follows the two line rows of Constraints.
        /// </summary>
        static readonly string[] helpStep = new string[] { ObtaNor.TelneVex.Properties.Resources.Select_the_outside_edge_of_the, ObtaNor.TelneVex.Properties.Resources.Select_the_edge_of_the_counter };

        /// <summary>
        /// Doubles the base pick tolerance, as in the backsplash and basic common-line tools.
        /// </summary>
        public override int PickToleranceMultiplier => 2;

        public override string CommandName => ObtaNor.TelneVex.Properties.Resources.Assign_buildup_to_counter;

        public override string CommandNamePublic => "";

        protected override string[] HelpSteps => helpStep;

        public override Type[][] Constraints => twoLinesConstraints;

        /// <summary>
        /// Once both edges are picked, the part of the first edge is made a build-up of the
        /// counter of the second, along that edge.
        /// </summary>
        public override bool HandlePick(PickList picker, bool keepSelection = false)
        {
            if (!PickEntry(picker) || !ConstraintsMet(picker))
                return Continue;
            Pick source = GetRealPick(picker, 0), counter = GetRealPick(picker, 1);
            NestContour part = source.entity.ParentContour as NestContour;
            part?.MakeBuildup((IBasicLine)source.entity, source.entityT, counter.entity.ParentContour as NestContour, (IBasicLine)counter.entity, counter.entityT);
            picker.Clear();
            UpdateHelp(picker);
            return Continue;
        }
    }
}
