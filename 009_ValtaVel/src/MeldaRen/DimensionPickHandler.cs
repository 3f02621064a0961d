using PririRen;
using FenreLor;
using ValtaVel;
using Prism.Commands;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MeldaRen
{
    /// <summary>
    /// Tool that creates a dimension from the user's picks.
    /// </summary>
    public class DimensionPickHandler : AbstractPickHandler
    {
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
        public override bool HandlePick()
        {
            // The last pick vector decides the step; an empty list makes the index -1 and throws.
            BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            string stepName = pickVector.StepName;
            // A null or unrecognised step name falls through to the final return true.
            if (stepName != null)
            {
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

        /// <summary>
        /// Handler for property-change events raised by an input request.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnInputRequestPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
        }
    }
}
