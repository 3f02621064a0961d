/*
 * Preferences tabs; OpenPreferences takes one and defaults to General.
 */
#pragma warning disable 1591

namespace GarteLio
{
    public enum SelectedTab
    {
        General,
        Slab,
        QuickCalibration,
        Locator,
        DXF,
        Layout
    }
}
