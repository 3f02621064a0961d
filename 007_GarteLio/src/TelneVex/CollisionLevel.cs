/*
 * Collision flags that combine, one bit each: two warnings and four errors, with None as zero.
 */
#pragma warning disable 1591

using System;

namespace TelneVex
{
    [Flags]
    public enum CollisionLevel
    {
        /// <summary>
        /// Because None is zero, HasFlag(None) is true for every value; compare with equality
        /// instead.
        /// </summary>
        None = 0x0000,
        WarningSlab = 0x0001,
        WarningPart = 0x0002,
        ErrorKerf = 0x0004,
        ErrorUnusable = 0x0008,
        ErrorSaw = 0x0010,
        ErrorSlab = 0x0020,

        // The movement panel's names for the same levels.
        Slab = WarningSlab,
        Part = WarningPart,
        Cut = ErrorKerf,
        Unusable = ErrorUnusable,
        Length = ErrorSaw,
    }
}
