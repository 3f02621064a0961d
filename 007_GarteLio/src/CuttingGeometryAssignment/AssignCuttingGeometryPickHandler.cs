/*
 * Links a cutting geometry to a counter in two picks. The first pick accepts a saw boundary,
 * counter or nest contour, and the second accepts a counter or nest contour. Once both picks are
 * in and meet the constraints, HandlePick resolves each pick to its contour and passes the pair to
 * AssignCuttingGeometry. It then clears the pick list so the next pair starts from the first step.
 * The nested menu item supplies the off and on images for the command.
 */
using System;
using System.Drawing;
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using TelneVex;
using ObtaNor.TelneVex.Properties;

namespace CuttingGeometryAssignment
{
    /// <inheritdoc />
    class AssignCuttingGeometryPickHandler : AbstractPickHandler
    {
        #region Public Properties

        public override int PickToleranceMultiplier => 0;

        /// <inheritdoc />
        public override string CommandName
          => nameof(AssignCuttingGeometryPickHandler);

        /// <inheritdoc />
        public override string CommandNamePublic
          => Resources.Assign_cutting_geometry_to_cou;

        /// <summary>
        /// Static, so every handler shares it; its two entries line up with the two rows of
        /// Constraints, first the geometry and then the counter.
        /// </summary>
        private static readonly string[] _helpSteps = new string[]
        {
          ObtaNor.TelneVex.Properties.Resources.Select_the_cutting_geometry,
          ObtaNor.TelneVex.Properties.Resources.Select_the_counter_the_cutting
        };


        /// <inheritdoc />
        protected override string[] HelpSteps => _helpSteps;

        /// <inheritdoc />
        public override Type[][] Constraints
          => new[]
          {
                        new[] {typeof (ObtaNor.NWDAnalysis.SawBoundary),typeof(ObtaNor.NWDAnalysis.Counter), typeof(GarteLio.NestContour) },
            new[] {typeof (ObtaNor.NWDAnalysis.Counter), typeof(GarteLio.NestContour) }
          };
        #endregion

        #region PickHandler 

        /// <inheritdoc />
        public override bool HandlePick(PickList pickList, bool option = false)
        {
            // the cutting geometry picked first goes to the counter picked second
            if (!PickEntry(pickList) || !ConstraintsMet(pickList))
                return Continue;
            // Both picks must resolve through PickedContour to a NestContour; if either does not,
            // nothing is assigned, but the list is still cleared below.
            if (PickedContour(GetRealPick(pickList, 0)) is GarteLio.NestContour geometry && PickedContour(GetRealPick(pickList, 1)) is GarteLio.NestContour counter)
                CuttingGeometryHandlers.CuttingGeometryPickHandler.AssignCuttingGeometry(geometry, counter);
            // Clearing here, whether or not an assignment happened, is what lets the next pick be
            // taken as a new first step.
            pickList.Clear();
            // UpdateHelp sees the now empty list, so the help is refreshed for a fresh start.
            UpdateHelp(pickList);
            return Continue;
        }
        #endregion

        #region Nested Classes
        /// <summary>
        /// Menu entry for this command, carrying the two images declared below.
        /// </summary>
        public class AssignCuttingGeometryMenuItem : PMToolStripMenuItem
        {
            #region Fields
            private static readonly string _text = Resources.Assign_cutting_geometry_to_cou;

            private static readonly string _toolTip = "";

            private static Image _imageOff = Resources.SawBoundaryOff;

            private static Image _imageOn = Resources.SawBoundaryOn;

            #endregion

            #region Public Properties

            /// <summary>
            /// Initialised from the static on image, so each menu item starts with the same image
            /// until it is set.
            /// </summary>
            public override Image AfterImage { get; set; } = _imageOn;

            public override Image BeforeImage { get; set; } = _imageOff;

              #endregion
        }
        #endregion
    }
}
