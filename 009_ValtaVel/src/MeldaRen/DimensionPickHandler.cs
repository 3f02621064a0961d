using PririRen;
using GarviZo;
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
            get { return "Dimension"; }
        }

        public override Type[][] Constraints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return unconstrained; }
        }

        protected override string[] HelpSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new string[] { "Pick the start of the dimension", "Pick the end of the dimension" }; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void HandlePicksCleared()
        {
            // the dimension being made goes with the picks
            if (request != null)
            {
                request.PropertyChanged -= OnInputRequestPropertyChanged;
                model?.RemoveInputRequest(request);
                request = null;
            }
            base.HandlePicksCleared();
        }

        /// <summary>
        /// The dimension being made, shown as an input request of the model.
        /// </summary>
        private InputRequest request;

        /// <summary>
        /// The dimensions made, each between its two picked points.
        /// </summary>
        public System.Collections.Generic.List<Dimension> Dimensions { get; } = new System.Collections.Generic.List<Dimension>();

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
                    // the start: the dimension follows the pointer from here
                    Pick start = new Pick(pickVector) { worldPosition = StepPoint(pickVector) };
                    request = new InputRequest(new Dimension(start, start, start), this, true);
                    request.PropertyChanged += OnInputRequestPropertyChanged;
                    model?.AddInputRequest(request);
                    return true;
                }
                if (stepName == "PICK0")
                {
                    // the end: the dimension is made and the tool starts over
                    Pick end = new Pick(pickVector) { worldPosition = StepPoint(pickVector) };
                    Dimension start = request.RequestDimension;
                    Dimensions.Add(new Dimension(end, start.Start, end));
                    HandlePicksCleared();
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
            // a length typed in becomes the value of the dimension being made
            if (e.PropertyName == nameof(InputRequest.ResponseDimension) && request?.ResponseDimension != null)
                request.RequestDimension.Value = request.ResponseDimension;
        }

        /// <summary>
        /// While the start is picked, the dimension runs from it to the pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
            if (request == null)
                return;
            Dimension shown = request.RequestDimension;
            Pick pointer = new Pick(newPickVector) { worldPosition = StepPoint(newPickVector) };
            request.RequestDimension = new Dimension(pointer, shown.Start, pointer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
            HandlePicksCleared();
        }
    }
}
