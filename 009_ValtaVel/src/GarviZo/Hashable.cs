/*
 * Helpers that snap doubles onto a grid of HashEpsilon steps, so nearly equal values can hash
 * alike, plus extension shortcuts.
 */
using GarviZo.Unit;
using System;

namespace GarviZo
{
    public static class Hashable
    {
        public static readonly double HashEpsilon = 1e-6;

        static public double AsHashable(double d)
        {
            // Truncates toward zero: 2.0000019 / 1e-6 is about 2000001.9, which truncates to
            // 2000001 and scales back to about 2.000001.
            return Math.Truncate(d / HashEpsilon) * HashEpsilon;
        }

        static public int GetHashCode(double d, double epsilon = 0)
        {
            // An epsilon of 0 selects HashEpsilon; 0.5 gives 500000.
            return (int)(d / (epsilon == 0 ? HashEpsilon : epsilon));
        }

        static public double hashable(this double value) { return AsHashable(value); }
        static public float hashable(this float value) { return (float)AsHashable(value); }

        /// <summary>
        /// These use the value's built-in GetHashCode, not the epsilon grid.
        /// </summary>
        static public int hash(this double value) { return value.GetHashCode(); }
        static public int hash(this float value) { return value.GetHashCode(); }
    }
}
