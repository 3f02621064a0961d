/*
 * A two-pick tool that turns every model element about the z axis. The first pick, whose step is
 * named BASE, fixes the centre. After that, PickVectorChange keeps the angle current as the pick
 * vector changes. The second pick fixes the angle, applies the rotation and resets the state
 * through HandlePicksCleared. The centre and angle fields are shared by these methods and are
 * reset together.
 */
using PririRen;
using FenreLor;
using ObveRex;
using ValtaVel;
using MeldaRen;
using System;



namespace MeldaRen
{
    public class RotatePickHandler : global::MeldaRen.AbstractPickHandler
    {
        public override string CommandName
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return "Rotate";
            }
        }

        public override global::System.Type[][] Constraints
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return unconstrained;
            }
        }

        protected override string[] HelpSteps
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return new string[] { "Pick the centre of the turn", "Pick where the turn ends" };
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void HandlePicksCleared()
        {
            // The rotation state is dropped before the base class clears its picks.
            ResetRotation();
            base.HandlePicksCleared();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetRotation()
        {
            centre = null;
            angle = 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool HandlePick()
        {
            // Only the latest pick vector is looked at; its step name tells the centre pick from
            // the end pick.
            global::PririRen.BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            if (pickVector.StepName == "BASE")
            {
                // the centre of the turn
                centre = StepPoint(pickVector);
                return true;
            }
            // the end of the turn: the parts turn by the angle from the x axis to the picked point
            angle = AngleTo(StepPoint(pickVector));
            // The rotation must run before HandlePicksCleared. Clearing first would null the
            // centre, and ApplyRotation would then return without turning anything.
            ApplyRotation();
            HandlePicksCleared();
            return true;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(global::PririRen.BasicPickVector oldPickVector, global::PririRen.BasicPickVector newPickVector)
        {
            // Until a centre is picked, AngleTo has no point to measure from, so changes are
            // ignored.
            if (centre != null)
                angle = AngleTo(StepPoint(newPickVector));
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyRotation()
        {
            // With no model, no elements or no centre, nothing is turned.
            if (model?.Elements == null || centre == null)
                return;
            foreach (global::FenreLor.AbstractInteractiveGeometryModel element in model.Elements)
                element.Rotate(centre, global::GarviZo.BasicVector.UnitZ, new global::GarviZo.Unit.Degree(angle));
        }

        /// <summary>
        /// The centre of the turn once picked, and the turn so far (degrees).
        /// </summary>
        private global::GarviZo.BasicPoint centre;
        private double angle;

        private double AngleTo(global::GarviZo.BasicPoint point)
        {
            // Atan2 gives the direction from the centre to the point, and the conversion puts it
            // in degrees from -180 to 180. For example, centre (0,0) and point (0,1) give
            // atan2(1,0) = π/2, which is 90 degrees. The angle is measured from the x axis, not
            // from the previous pick.
            return global::System.Math.Atan2(point.y - centre.y, point.x - centre.x) * 180 / global::System.Math.PI;
        }
    }
}
