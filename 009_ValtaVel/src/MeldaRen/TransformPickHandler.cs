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
    /// Tool that transforms entities using a bounding box and a reference line.
    /// </summary>
    public class TransformPickHandler : AbstractPickHandler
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
        /// Accepts every shortcut without checking the key.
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
            // Indexing Count - 1 requires at least one pick vector to exist.
            BasicPickVector pickVector = pickVectors[pickVectors.Count - 1];
            string stepName = pickVector.StepName;
            // The result is true for every step, including null, BASE and PICK0.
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
        /// Defaults to true and has no setter, so it keeps its initial value.
        /// </summary>
        public bool InvertLayoutTransforms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        } = true;


        /// <summary>
        /// Applies the transform built from the collected picks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyTransform()
        {
        }
    }
}
