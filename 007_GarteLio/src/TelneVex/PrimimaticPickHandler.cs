/*
 * Runs ReservedAreaPickHandler's picking under the command name "Primimatic", overriding
 * InvalidateCachedData with an empty body, and supplies a toolbar button that shows the
 * reserved-area rectangle images.
 */
using System.Drawing;
using TelneVex;

namespace TelneVex
{
    internal class PrimimaticPickHandler : ReservedAreaPickHandler
    {
        public override string CommandName { get { return "Primimatic"; } }

        public override void EnterToolMode(bool edit = false)
        {
            base.EnterToolMode(edit);
        }

        /// <summary>
        /// The body is empty, so calling this on this handler drops no cached data.
        /// </summary>
        protected override void InvalidateCachedData()
        {
        }

        public PrimimaticPickHandler()
        {
        }

        /// <summary>
        /// The images are static, so setting one through any button changes it for all buttons of
        /// this type.
        /// </summary>
        public class PickHandlerButton : PMAnimatedToolstripButton
        {
            private static Image beforeImage = ObtaNor.TelneVex.Properties.Resources.ReservedAreaRectangleBefore;
            private static Image afterImage = ObtaNor.TelneVex.Properties.Resources.ReservedAreaRectangleAfter;
            private static readonly string buttonText = "";

            public PickHandlerButton()
            {
            }

            public override Image AfterImage
            {
                get { return afterImage; }
                set { afterImage = value; }
            }

            public override Image BeforeImage
            {
                get { return beforeImage; }
                set { beforeImage = value; }
            }

            public override void Activate()
            {
                base.Activate();
            }
        }
    }
}
