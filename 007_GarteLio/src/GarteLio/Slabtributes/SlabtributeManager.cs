using System.Collections.Generic;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// A restriction a definition can switch off (its name is what the creation form lists).
    /// </summary>
    public class SlabtributePropagationChoice
    {
        public static readonly SlabtributePropagationChoice CanRename = new SlabtributePropagationChoice(nameof(CanRename));

        public static readonly SlabtributePropagationChoice CanHide = new SlabtributePropagationChoice(nameof(CanHide));

        private SlabtributePropagationChoice(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class SlabtributeManager
    {
        /// <summary>
        /// Gives the definition the restriction state of the levels: each restriction named in the
        /// list is switched off (false), every other one on (true).
        /// </summary>
        public static void PropagateStateLevels(SlabtributeDef def, List<string> levels)
        {
            def.CanRename = !levels.Contains(SlabtributePropagationChoice.CanRename.Name);
            def.CanHide = !levels.Contains(SlabtributePropagationChoice.CanHide.Name);
        }
    }
}
