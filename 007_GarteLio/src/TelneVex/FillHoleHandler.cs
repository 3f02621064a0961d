/*
 * Provides a one-pick tool that turns a hole in a part into a part of its own. It takes the picked
 * contour and finds the first of its holes that contains the pick point in world coordinates. It
 * removes that hole from the contour's holes and adds the hole's ToContour result to the contour's
 * subs. A pick already present when the tool starts is handled at once, and the pick list is
 * cleared after every accepted pick.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FenreLor;
using GarviZo;
using ValtaVel;

namespace TelneVex
{
    internal class FillHoleHandler : AbstractPickHandler
    {
        /// <summary>
        /// There is only one step, because a single contour pick finishes the command.
        /// </summary>
        private static readonly string[] InfoSteps = new string[]
        {
            "Select a hole to convert to a part"
        };

        public override string CommandName { get { return "Convert a hole to a part"; } }
        public override string CommandNamePublic { get { return "Convert a hole to a part"; } }
        protected override string[] HelpSteps { get { return InfoSteps; } }

        /// <summary>
        /// Menu entry for the tool. Both static images load the same HoleToPart resource.
        /// </summary>
        public class HoleToPartMenuItem : PMToolStripMenuItem
        {
            private static readonly string toolText = "Convert hole to part";
            private static readonly string tooltip = "";
            private static Image img = ObtaNor.TelneVex.Properties.Resources.HoleToPart;
            private static Image imgGray = ObtaNor.TelneVex.Properties.Resources.HoleToPart;

            public override Image BeforeImage
            {
                get
                {
                    // Every read reloads img from resources before returning the base image.
                    // AfterImage returns that img.
                    img = ObtaNor.TelneVex.Properties.Resources.HoleToPart;
                    return base.BeforeImage;
                }
                set
                {
                    base.BeforeImage = value;
                }
            }

            public override Image AfterImage
            {
                get { return img; }
                set
                {
                    base.BeforeImage = value;
                }
            }
        }

        /// <summary>
        /// The handler needs exactly one contour pick. PickedContour reads it as index 0.
        /// </summary>
        public override Type[][] Constraints
        {
            get 
            {
                return oneContourConstraints;
            }
        }

        public override void EnterToolMode(bool forceExitIfCurrentMode = false)
        {
            base.EnterToolMode(forceExitIfCurrentMode);
        }

        /// <summary>
        /// A hole already picked when the tool starts is converted at once.
        /// </summary>
        public override void CheckForPreselect(PickList current)
        {
            // A null or empty list is skipped and the tool waits for a pick. Otherwise the
            // existing picks go straight through HandlePick's checks.
            if (current != null && current.Count > 0)
                HandlePick(current);
        }

        /// <summary>
        /// The hole of the picked part that holds the pick point becomes a part of its own inside
        /// that part: it leaves the part's holes and joins its sub-contours.
        /// </summary>
        public override bool HandlePick(PickList current, bool RightClick = false)
        {
            // Until the pick is accepted and meets the one-contour constraint, nothing changes.
            if (!PickEntry(current) || !ConstraintsMet(current))
                return Continue;
            Pick pick = GetRealPick(current, 0);
            Contour part = PickedContour(pick);
            // The world-space pick point is wrapped as a Pixel<double> for the hit test below.
            BasicPoint at = pick.WhereInWorld;
            // A null holes list, or a point outside every hole, gives null, so no conversion
            // happens. If holes overlap, Find takes the first match in list order.
            Contour hole = part.holes?.Find(h => Contour.PointInContourHit(h.points, new Pixel<double>(at.X, at.Y)));
            if (hole != null)
            {
                // The hole leaves holes before its contour form joins subs, so it is never kept in
                // both lists.
                part.holes.Remove(hole);
                part.subs.Add(hole.ToContour());
            }
            // The list is cleared whether or not a hole was found, so each pick is handled once.
            current.Clear();
            UpdateHelp(current);
            return Continue;
        }
    }
}
