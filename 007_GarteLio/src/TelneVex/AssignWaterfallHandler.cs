/*
 * Provides a two-pick tool that joins a waterfall to a counter. The first pick must be the top
 * edge of the waterfall and the second an edge of the counter. Once both picks pass the entry and
 * constraint checks, the first edge's parent contour gets MakeWaterfall with both edges and their
 * positions along them. The pick list is then cleared so the next pick starts a new pair.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Forms;
using FenreLor;
using GarteLio;
using PririRen;

namespace TelneVex
{
    class AssignWaterfallHandler : AbstractPickHandler
    {
        #region Help strings

        /// <summary>
        /// Help text for each step, in pick order: the top edge first, then the counter edge.
        /// HandlePick reads the picks in this same order.
        /// </summary>
        private static readonly string[] InfoSteps = new string[]
            {
                ObtaNor.TelneVex.Properties.Resources.Select_the_top_edge_waterfall,
                ObtaNor.TelneVex.Properties.Resources.Select_the_edge_of_the_counter
            };
        #endregion Help strings

        #region Abstract Method Implementations
        public override int PickToleranceMultiplier
        {
            get { return 48; }
        }

        public override string CommandName { get { return "Assign Waterfall to Counter"; } }
        public override string CommandNamePublic { get { return "Assign Waterfall to Counter"; } }
        protected override string[] HelpSteps { get { return InfoSteps; } }
        #endregion // Abstract Method Implementations

        /// <summary>
        /// Menu entry for the tool. Both static images load the same Waterfall resource.
        /// </summary>
        public class GroupWaterfallMenuItem : PMToolStripMenuItem
        {
            private static readonly string toolText = ObtaNor.TelneVex.Properties.Resources.Assign_waterfall_to_counter1;
            private static readonly string tooltip = "";
            private static Image img = ObtaNor.TelneVex.Properties.Resources.Waterfall;
            private static Image imgGray = ObtaNor.TelneVex.Properties.Resources.Waterfall;

            public override Image AfterImage
            {
                get { return img; }
                set
                {
                    base.BeforeImage = value;
                }
            }

            public override Image BeforeImage
            {
                get
                {
                    // Every read reloads the static img from resources before returning the base
                    // image. AfterImage then returns that img.
                    img = ObtaNor.TelneVex.Properties.Resources.Waterfall;
                    return base.BeforeImage;
                }
                set
                {
                    base.BeforeImage = value;
                }
            }

            public override void Activate()
            {
                base.Activate();
            }
        }

        /// <summary>
        /// HandlePick casts both picked entities to IBasicLine, so these constraints must admit
        /// only line entities.
        /// </summary>
        public override Type[][] Constraints
        {
                        get 
            {
                return twoLinesConstraints;
            }
        }

        /// <summary>
        /// Once both edges are picked, the part of the first (top) edge is made a waterfall of the
        /// counter of the second, along that edge.
        /// </summary>
        public override bool HandlePick(PickList current, bool rightClicked = false)
        {
            // Until an accepted pick list satisfies the two-line constraints, the method returns
            // Continue without changing anything.
            if (!PickEntry(current) || !ConstraintsMet(current))
                return Continue;
            // Index 0 is the waterfall's top edge and index 1 is the counter edge. Each pick's
            // entityT gives the position along its edge.
            Pick source = GetRealPick(current, 0), counter = GetRealPick(current, 1);
            // If the first edge's parent is not a NestContour, part is null and no waterfall is
            // made. The picks are still cleared below.
            NestContour part = source.entity.ParentContour as NestContour;
            part?.MakeWaterfall((IBasicLine)source.entity, source.entityT, counter.entity.ParentContour as NestContour, (IBasicLine)counter.entity, counter.entityT);
            // Clearing restarts the sequence, so the next pick is taken as a new top edge.
            current.Clear();
            UpdateHelp(current);
            return Continue;
        }
    }
}
