using FenreLor;
using GarteLio;
using PririRen;
using System;
using System.Drawing;

namespace TelneVex
{
    /// <summary>
    /// Two-pick tool: the first pick is the backsplash edge and the second is the counter edge it
    /// attaches to.
    /// </summary>
    class AssignBackSplash : AbstractPickHandler
    {
        public class AssignBackSplashMI : PMToolStripMenuItem
        {
            private static readonly string commandName = ObtaNor.TelneVex.Properties.Resources.Assign_backsplash_to_counter;
            private static readonly string commandNamePublic = "";
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.SplashAssignBefore;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.SplashAssignAfter;

            public override Image BeforeImage { get { return beforeImage; } set { beforeImage = value; } }
            public override Image AfterImage { get { return afterImage; } set { afterImage = value; } }
            /// <summary>
            /// Only forwards to the base Activate, so activation behaves the same as in the other
            /// menu items.
            /// </summary>
            public override void Activate()
            {
                base.Activate();
            }
        }

        /// <summary>
        /// The first prompt asks for the backsplash's bottom edge and the second for the counter
        /// edge, matching the two line picks.
        /// </summary>
        static readonly string[] helpStep = new string[] { ObtaNor.TelneVex.Properties.Resources.Select_the_bottom_edge_of_the_, ObtaNor.TelneVex.Properties.Resources.Select_the_edge_of_the_counter };

        /// <summary>
        /// Doubles the base pick tolerance, so the thin edges of a backsplash are easier to hit.
        /// </summary>
        public override int PickToleranceMultiplier => 2;

        public override string CommandName => ObtaNor.TelneVex.Properties.Resources.Assign_backsplash_to_counter;
        public override string CommandNamePublic => "";
        protected override string[] HelpSteps => helpStep;

        public override Type[][] Constraints => twoLinesConstraints;

        /// <summary>
        /// Once both edges are picked, the part of the first edge is made a backsplash of the
        /// counter of the second, along that edge.
        /// </summary>
        public override bool HandlePick(PickList picker, bool keepSelection = false)
        {
            if (!PickEntry(picker) || !ConstraintsMet(picker))
                return Continue;
            Pick source = GetRealPick(picker, 0), counter = GetRealPick(picker, 1);
            NestContour part = source.entity.ParentContour as NestContour;
            part?.MakeBacksplash((IBasicLine)source.entity, source.entityT, counter.entity.ParentContour as NestContour, (IBasicLine)counter.entity, counter.entityT);
            picker.Clear();
            UpdateHelp(picker);
            return Continue;
        }
    }
}
