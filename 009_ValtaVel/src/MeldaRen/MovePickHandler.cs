using PririRen;
using FenreLor;
using ValtaVel;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MeldaRen
{
    /// <summary>
    /// Tool that moves drawing entities, asking for a base pick and then a target pick.
    /// </summary>
    public class MovePickHandler : AbstractPickHandler
    {
        private BoundingBox _boundingBox;

        private InputRequest _firstInputRequest;

        private InputRequest _secondInputRequest;

        public override string CommandName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public override Type[][] Constraints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        protected override string[] HelpSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void HandlePicksCleared()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExitToolMode()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawDragAction(Pick pick, D3DView d3dview, Camera camera, float renderTolerance)
        {
        }

        /// <summary>
        /// Sets up the two input requests the move tool asks of the user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeRequests()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HandlePick()
        {
            // Reads the most recent pick vector; this assumes at least one pick exists, since an
            // empty list makes the index -1 and throws.
            BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            string stepName = pickVector.StepName;
            // A null step name skips both checks and still reaches the closing return true.
            if (stepName != null)
            {
                // BASE and PICK0 are the two named steps; every branch, and any other name,
                // returns true.
                if (stepName == "BASE")
                {
                    return true;
                }

                if (stepName == "PICK0")
                {
                    return true;
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompleteMove()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelMove()
        {
        }
    }
}
