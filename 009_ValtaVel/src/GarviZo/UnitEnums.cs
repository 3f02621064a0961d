/*
 * Enumerates parse styles and unit selections. An AreaExponent property is added to UnitSelection
 * through a C# extension block, which maps each length selection to 1 and every other selection to
 * 0.
 */
namespace GarviZo
{
    public enum ParseStyle
    {
        Standard = 0,
        Localized = 1,
        EuropeanUnits = 2,
        Invariant = 3
    }

    /// <summary>
    /// Values are explicit, so a cast from int follows these numbers: (UnitSelection)6 is Meter and
    /// (UnitSelection)14 is Feet.
    /// </summary>
    public enum UnitSelection
    {
        System = 0,
        Unitless = 1,
        Inch = 2,
        Foot = 3,
        Millimeter = 4,
        Centimeter = 5,
        Meter = 6,
        Angle = 7,
        Currency = 8,
        Unsupported = 9,
        constant = 10,
        SuspendUnitSelection = 11,
        _null = 12,
        Decibal = 13,
        Feet = 14,
        US_dollar = 15,
        Culture = 16,
        CulturalDefault = 17
    }

    public static class UnitSelectionExtensions
    {
        extension(UnitSelection units)
        {
            /// <summary>
            /// The power of length a selection measures: 1 for the length units, 0 for the others
            /// (no selection names an area).
            /// </summary>
            public int AreaExponent
            {
                get
                {
                    switch (units)
                    {
                        case UnitSelection.Inch:
                        // Foot and Feet are separate members, but both count as length, so each
                        // gives an AreaExponent of 1.
                        case UnitSelection.Foot:
                        case UnitSelection.Feet:
                        case UnitSelection.Millimeter:
                        case UnitSelection.Centimeter:
                        case UnitSelection.Meter:
                            return 1;
                        // Unitless, Angle, Currency, Decibal and the control members such as
                        // System or _null land here, so Angle.AreaExponent is 0.
                        default:
                            return 0;
                    }
                }
            }
        }
    }
}
