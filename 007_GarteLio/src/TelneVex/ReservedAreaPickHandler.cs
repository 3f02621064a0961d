using System;
using FenreLor;
using GarteLio;
using GarviZo;

namespace TelneVex
{
    /// <summary>
    /// Base of the tools that place reserved areas on a slab: it takes any pick, places there a
    /// reserved area of the pattern selected in the form's panel and stays in its mode; a derived
    /// tool names its command and drops what it cached when the tool is entered.
    /// </summary>
    internal abstract class ReservedAreaPickHandler : AbstractPickHandler
    {
        protected override string[] HelpSteps { get { return NoHelp; } }

        public override string CommandNamePublic { get { return CommandName; } }

        public override Type[][] Constraints { get { return anything; } }

        public override bool HandlePick(PickList picker, bool keepSelection = false)
        {
            TelneVexForm form = PMForm;
            if (!PickEntry(picker) || form == null)
                return Continue;
            if (form.selectedPatternIndex >= 0 && form.selectedPatternIndex < form.resAreaPatterns.Count)
            {
                BasicPoint size = form.resAreaPatterns[form.selectedPatternIndex];
                BasicPoint at = GetRealPick(picker, 0).WhereInWorld;
                form.generatedReservedAreas.Add(new ReservedArea(at, new BasicPoint(at.X + size.X, at.Y + size.Y)));
            }
            picker.Clear();
            UpdateHelp(picker);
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
