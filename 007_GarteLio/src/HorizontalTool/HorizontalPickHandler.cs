/*
 * Makes a picked straight edge horizontal. The handler asks for one edge, and on a pick it gives
 * MovePickedPart a lambda that builds, from the moving pick, the smallest turn about that pick's
 * own point that brings the edge to 0 or 180 degrees. The nested menu item supplies the before and
 * after pictures that PMToolStripMenuItem switches between as the handler goes active.
 */
namespace HorizontalTool
{
    using System;

    using ObtaNor.TelneVex.Properties;

    using GarviZo;
    using FenreLor;

    using TelneVex;

    class HorizontalPickHandler : TelneVex.AbstractPickHandler
    {
        /// <summary>
        /// One prompt, matching the single pick the constraint asks for; the array is static, so
        /// every instance hands out the same one.
        /// </summary>
        private static readonly string[] helpSteps = new string[] { Resources.Select_the_line_to_make_horizo };

        public override string CommandName
        {
            get
            {
                return Resources.Horizontal;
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
                // One straight edge.
                return oneLineConstraint;
            }
        }

        public HorizontalPickHandler():
            base()
        {
        }

        /// <summary>
        /// Turns the contour of the picked edge about the picked point until the edge is horizontal.
        /// </summary>
        public override bool HandlePick(PickList _pickList, bool _isFinalPick = false)
        {
            // Example: an edge at 100 degrees gives a turn of -100, which GetForceAngleTransform
            // folds by 180 to +80, so the edge ends at 180 degrees, still horizontal, by the
            // smaller turn.
            return MovePickedPart(_pickList, moving => TransformUtils.GetForceAngleTransform(moving, 0, moving.SpecificPick));
        }


        public class HorizontalMenuItem : PMToolStripMenuItem {         

            /// <summary>
            /// Static: setting BeforeImage or AfterImage on one item changes the picture for every
            /// HorizontalMenuItem.
            /// </summary>
            private static System.Drawing.Image beforeImage = Resources.MakeEdgeHorizontalBefore;     
            private static System.Drawing.Image afterImage = Resources.MakeEdgeHorizontalAfter;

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

            private static readonly string toolName = Resources.Horizontal;
            private static readonly string toolPublicName = string.Empty;
        }
    }
}
