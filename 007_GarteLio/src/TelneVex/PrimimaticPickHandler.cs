using System.Drawing;
using TelneVex;

namespace TelneVex
{
    /// <summary>
    /// Reserved-area pick handler behind its own toolbar button; apart from CommandName, it passes
    /// entering the tool straight to the base class.
    /// </summary>
    internal class PrimimaticPickHandler : ReservedAreaPickHandler
    {
        public override string CommandName { get { return "Primimatic"; } }

        public override void EnterToolMode(bool edit = false)
        {
            base.EnterToolMode(edit);
        }

        /// <summary>
        /// Overridden with an empty body, so invalidating the cache does nothing for this handler.
        /// </summary>
        protected override void InvalidateCachedData()
        {
        }

        public PrimimaticPickHandler()
        {
        }

        public class PickHandlerButton : PMAnimatedToolstripButton
        {
            private static readonly string buttonText = "";

            public PickHandlerButton()
            {
            }

            public override Image AfterImage
            {
                get { return null; }
                set { }
            }

            public override Image BeforeImage
            {
                get { return null; }
                set { }
            }

            public override void Activate()
            {
            }
        }
    }
}
