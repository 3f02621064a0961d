// Stands in for the Sail2 seam-design library, not served here: only the members the layout editor's seam panel
// calls. No seam configuration is ever loaded (Current is null), so the panel falls back to its own unit.
namespace Sail2
{
    public enum UnitTypes
    {
        MilliMeter
    }

    /// <summary>
    /// The loaded seam-design configuration.
    /// </summary>
    public class SailConfiguration
    {
        public static SailConfiguration Current { get; }

        public UnitTypes GetGapSeamLengthUnitType() => UnitTypes.MilliMeter;
    }
}
