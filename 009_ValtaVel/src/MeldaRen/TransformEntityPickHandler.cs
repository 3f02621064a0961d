using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MeldaRen
{
    /// <summary>
    /// Tool that transforms a single entity against a reference line.
    /// </summary>
    public class TransformEntityPickHandler : AbstractPickHandler
    {
        private BoundingBox _boundingBox;

        private BasicLine _referenceLine;

        protected override string[] HelpSteps
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterToolMode(bool softEnter = false)
        {
        }

        public override string CommandName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        /// <summary>
        /// Accepts every shortcut, whatever key or modifier is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AcceptShortcut(Keys key, Keys ModifierKeys)
        {
            return true;
        }

        public override Type[][] Constraints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshPreview()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool HandlePick()
        {
            // Takes the latest pick vector; an empty list makes the index -1 and throws.
            BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            string stepName = pickVector.StepName;
            // Every step name, including null, BASE and PICK0, returns true.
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void PickVectorChange(BasicPickVector oldPickVector, BasicPickVector newPickVector)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RightClick()
        {
        }

        /// <summary>
        /// Applies the transform built from the picks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTransform()
        {
        }
    }
}
