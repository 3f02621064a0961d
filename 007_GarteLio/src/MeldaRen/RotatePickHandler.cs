/*
 * A pick handler that accepts every pick by returning true. Clearing picks and changes to the pick
 * vector do nothing. Its name, constraints and help steps are get-only and keep their defaults.
 */
using System;
using System.Windows.Controls;
using PelleVio;
using ObveRex;
using Imaging;
using PririRen;
using ValtaVel;

namespace MeldaRen
{
    /// <summary>
    /// Class to allow rotation of an x-ray image.
    /// </summary>
    public class RotatePickHandler : AbstractPickHandler
    {
        public override string CommandName { get; }

        public override Type[][] Constraints { get; }

        protected override string[] HelpSteps { get; }

        public override void HandlePicksCleared()
        {
        }

        void MapScale()
        {

        }

        /// <summary>
        /// Returns true for every pick, whatever the pick vector holds.
        /// </summary>
        public override bool HandlePick()
        {
            return true;
        }

        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {

        }

        void MapRotate()
        {

        }
    }
}
