using System;
using FenreLor;

namespace TelneVex
{
    /// <summary>
    /// Base of the tools that place reserved areas on a slab: it takes any pick and stays in its
    /// mode; a derived tool names its command and drops what it cached when the tool is entered.
    /// </summary>
    internal abstract class ReservedAreaPickHandler : AbstractPickHandler
    {
        protected override string[] HelpSteps { get { return NoHelp; } }

        public override string CommandNamePublic { get { return CommandName; } }

        public override Type[][] Constraints { get { return anything; } }

        public override bool HandlePick(PickList picker, bool keepSelection = false)
        {
            return Continue;
        }

        public override void EnterToolMode(bool edit = false)
        {
            base.EnterToolMode(edit);
            InvalidateCachedData();
        }

        /// <summary>
        /// Drops the data a tool keeps between picks; the base keeps none.
        /// </summary>
        protected virtual void InvalidateCachedData()
        {
        }
    }

    /// <summary>
    /// The view model the reserved-area panel binds to.
    /// </summary>
    public class ReservedAreaPickHandlerViewModel
    {
    }
}
