/*
 * Moves every element of the model by the vector between two picks. The BASE pick records the
 * bounds of all elements and adds two read-only input requests, which show the x and y legs of the
 * move. Pointer moves then update those requests, and DrawDragAction draws a line from the base to
 * the pointer with the bounds shifted to where they would land. The PICK0 pick translates the
 * elements, and CancelMove then clears the picks, the requests and the bounds. A right click or
 * leaving the tool also goes through CancelMove.
 */
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MeldaRen
{
    public class MovePickHandler : AbstractPickHandler
    {
        /// <summary>
        /// Bounds of all elements taken at the BASE pick. Null when no move is under way, which
        /// stops the drag preview.
        /// </summary>
        private BoundingBox _boundingBox;

        /// <summary>
        /// The x-leg request. Both requests are set together in InitializeRequests and cleared
        /// together in RemoveRequests, so a null here means there is no base pick yet.
        /// </summary>
        private InputRequest _firstInputRequest;

        private InputRequest _secondInputRequest;

        public override string CommandName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Move"; }
        }

        public override Type[][] Constraints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return unconstrained; }
        }

        protected override string[] HelpSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new string[] { "Pick the base point", "Pick the point to move to" }; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void HandlePicksCleared()
        {
            // Because the requests are removed here, every clearing of the picks, including the
            // one in CancelMove, also takes both dimensions off the model.
            RemoveRequests();
            base.HandlePicksCleared();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExitToolMode()
        {
            // Leaving the tool part way through a move drops the picks, the requests and the
            // bounds, so nothing stays on screen.
            CancelMove();
            base.ExitToolMode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DrawDragAction(Pick pick, D3DView d3dview, Camera camera, float renderTolerance)
        {
            base.DrawDragAction(pick, d3dview, camera, renderTolerance);
            // Nothing is drawn before the base pick, since pickVectors is empty and _boundingBox
            // is null until then; an empty box, as with no elements, is skipped too.
            if (d3dview == null || !pick.Valid || pickVectors.Count == 0 || _boundingBox == null || _boundingBox.IsEmpty)
                return;
            // the move so far from the base point, and the bounds of what moves where it would land
            BasicPoint from = StepPoint(pickVectors[0]);
            BasicVector move = pick.WhereInWorld - from;
            d3dview.Render(new BasicLine(from, pick.WhereInWorld));
            // With bounds from (0,0) to (10,5), a base at (2,2) and the pointer at (7,4), move is
            // (5,2) and the box is drawn from (5,2) to (15,7).
            d3dview.Render(new BoundingBox(_boundingBox.min + move, _boundingBox.max + move));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeRequests()
        {
            // the move along x, then along y, each shown as a dimension from the base point
            Pick basePick = new Pick(pickVectors[0]) { worldPosition = StepPoint(pickVectors[0]) };
            // Both requests start as zero-length dimensions at the base point; PickVectorChange
            // replaces them once the pointer moves.
            _firstInputRequest = new InputRequest(new Dimension(basePick, basePick, basePick), this, true);
            _secondInputRequest = new InputRequest(new Dimension(basePick, basePick, basePick), this, true);
            model?.AddInputRequest(_firstInputRequest);
            model?.AddInputRequest(_secondInputRequest);
        }

        private void RemoveRequests()
        {
            if (_firstInputRequest != null)
                model?.RemoveInputRequest(_firstInputRequest);
            if (_secondInputRequest != null)
                model?.RemoveInputRequest(_secondInputRequest);
            _firstInputRequest = _secondInputRequest = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HandlePick()
        {
            BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            string stepName = pickVector.StepName;
            if (stepName != null)
            {
                if (stepName == "BASE")
                {
                    // A new box is made for each move, so bounds from an earlier move do not carry
                    // over.
                    _boundingBox = new BoundingBox();
                    if (model?.Elements != null)
                        foreach (AbstractInteractiveGeometryModel element in model.Elements)
                            element.AddToBounds(_boundingBox);
                    InitializeRequests();
                    return true;
                }
                if (stepName == "PICK0")
                {
                    // By the PICK0 step, pickVectors holds the base pick at index 0 and the target
                    // at index 1, which CompleteMove reads.
                    CompleteMove();
                    return true;
                }
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
            if (_firstInputRequest == null)
                return;
            // the x and y legs of the move from the base point to the pointer
            BasicPoint from = StepPoint(pickVectors[0]), to = StepPoint(newPickVector);
            Pick start = new Pick(pickVectors[0]) { worldPosition = from };
            // The corner shares x with the pointer and y with the base. From base (1,1,0) to
            // pointer (4,3,0) the corner is (4,1,0), so the first dimension spans 3 along x and
            // the second spans 2 along y.
            Pick corner = new Pick(newPickVector) { worldPosition = new BasicPoint(to.x, from.y, from.z) };
            Pick end = new Pick(newPickVector) { worldPosition = to };
            _firstInputRequest.RequestDimension = new Dimension(corner, start, corner);
            _secondInputRequest.RequestDimension = new Dimension(end, corner, end);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
            CancelMove();
        }

        /// <summary>
        /// Moves every element of the model from the base point to the picked point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CompleteMove()
        {
            // For example, a base at (1,1,0) and a target at (4,3,0) give (3,2,0), which is added
            // to each element.
            GarviZo.BasicVector move = StepPoint(pickVectors[1]) - StepPoint(pickVectors[0]);
            if (model?.Elements != null)
                foreach (AbstractInteractiveGeometryModel element in model.Elements)
                    element.Translate(move);
            // This clears the picks, the requests and the bounds, so the next pick starts a new
            // move.
            CancelMove();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CancelMove()
        {
            HandlePicksCleared();
            _boundingBox = null;
        }
    }
}
