/*
 * A pick handler over a quote model. It accepts every pick and, when selecting bodies, passes on
 * only those that are not interactive geometry. Clearing picks, changes to the pick vector and
 * right clicks do nothing.
 */
using System;
using System.Windows.Controls;
using PelleVio;
using PelleVio.Reports;
using ObveRex;
using MeldaRen;
using Imaging;
using ValtaVel;
using PririRen;
using SSQuote;

namespace SSQuote.Model
{
    /// <summary>
    /// Class to allow selection of a body and pass it to the parent.
    /// </summary>
    public class AttachFeaturePickHandler : AbstractPickHandler
    {
        #region Properties
        /// <summary>
        /// Each read casts the base model; if that model is not a QuoteModel, the cast throws
        /// InvalidCastException.
        /// </summary>
        QuoteModel Quote => (QuoteModel)_model;
        #endregion Properties

        public override string CommandName { get; }

        public override Type[][] Constraints { get; }

        protected override string[] HelpSteps { get; }

        public override void HandlePicksCleared()
        {
        }

        public override bool HandlePick()
        {
            return true;
        }

        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {

        }
        /// <summary>
        /// A body that is not interactive geometry comes back unchanged; interactive geometry gives
        /// null. A null body fails the type test, so it also comes back as null.
        /// </summary>
        Body SelectBody(Body body)
        {
            if (!(body is FenreLor.IInteractiveGeometry))
            {
                return body;
            }

            return null;
        }

        protected override void RightClick()
        {

        }
    }
}
