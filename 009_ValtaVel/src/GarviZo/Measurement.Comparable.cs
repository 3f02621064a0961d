namespace GarviZo
{
    public partial class Measurement
    {
        /// <summary>
        /// True when the two measure the same kind of thing (dimension, area, volume, ... over the
        /// same kind of denominator), so one can stand in a list of the other's.
        /// </summary>
        public static bool AreUnitsComparable(Measurement a, Measurement b)
        {
            return a != null && b != null && a.Type == b.Type && a.DenominatorType == b.DenominatorType;
        }
    }
}
