using PririRen;
using FenreLor;
using ObveRex;
using ValtaVel;
using MeldaRen;
using System;



namespace MeldaRen
{
    /// <summary>
    /// Pick handler that rotates picked parts in response to pick vector changes.
    /// </summary>
    public class RotatePickHandler : global::MeldaRen.AbstractPickHandler
    {
        public override string CommandName
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        public override global::System.Type[][] Constraints
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        protected override string[] HelpSteps
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// When the picks are cleared, the pending rotation state is reset. Without this, a stale
        /// rotation could apply to the next pick.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void HandlePicksCleared()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetRotation()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool HandlePick()
        {
            return true;
        }

        /// <summary>
        /// Called whenever the pick vector moves. The old and new vectors let the rotation be
        /// derived from their difference.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(global::PririRen.BasicPickVector oldPickVector, global::PririRen.BasicPickVector newPickVector)
        {
        }

        /// <summary>
        /// Commits the rotation built up during picking to the picked geometry.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyRotation()
        {
        }
    }
}
