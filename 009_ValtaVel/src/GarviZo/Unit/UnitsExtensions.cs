using System.Globalization;

namespace GarviZo.Unit
{
    public static class UnitsExtensions
    {
        public static Millimeter mm(this double d) { return new Millimeter(d); }

        public static Millimeter mm(this int d) { return new Millimeter(d); }

        /// <summary>
        /// A length measurement of the given unit.
        /// </summary>
        public static Measurement dimension(this UnitOfMeasurement m)
        {
            return new Measurement(m, Measurement.MeasurementType.Dimension);
        }

        /// <summary>
        /// A length in millimetres kept as the unit itself (it reads as a length measurement where one is wanted).
        /// </summary>
        public static Millimeter dimension(this Millimeter m)
        {
            return m;
        }

        /// <summary>
        /// A length measurement of the value in the unit given (millimetres).
        /// </summary>
        public static Measurement dimension(this decimal value, Millimeter unit)
        {
            return new Measurement(new Millimeter((double)value), Measurement.MeasurementType.Dimension);
        }

        /// <summary>
        /// The pixels a length covers at the given micrometres per pixel.
        /// </summary>
        public static double MicrometersPerPixel(this Millimeter length, double micrometersPerPixel)
        {
            return length.Value * 1000 / micrometersPerPixel;
        }

        /// <summary>
        /// The unit's text as the user sees it, in the current culture.
        /// </summary>
        public static string ToString(UnitOfMeasurement m)
        {
            return m.ToString(Measurement.DefaultFormat, ParseStyle.Localized);
        }

        /// <summary>
        /// The length unit a selection stands for: System and the culture choices give millimetres
        /// in metric regions and inches elsewhere, Feet gives Foot, US_dollar gives Currency; the
        /// rest stand for themselves.
        /// </summary>
        public static UnitSelection UnitDimension(this UnitSelection units)
        {
            switch (units)
            {
                case UnitSelection.System:
                case UnitSelection.Culture:
                case UnitSelection.CulturalDefault:
                    return RegionInfo.CurrentRegion.IsMetric ? UnitSelection.Millimeter : UnitSelection.Inch;
                case UnitSelection.Feet: return UnitSelection.Foot;
                case UnitSelection.US_dollar: return UnitSelection.Currency;
                default: return units;
            }
        }
    }
}
