/*
 * DXF units: unitized, or unitless in millimetres or in inches.
 */
#pragma warning disable 1591

namespace GarteLio.GallevanDatabase.DXF
{
    public enum DXFUnitOptions
    {
        Unitized, UnitlessMM, UnitlessInch
    }
}
