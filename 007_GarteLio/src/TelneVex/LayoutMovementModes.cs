/*
 * Flag values for layout movement: Normal 0, Snap 1, Bump 2.
 */
using System;

namespace TelneVex;

[Flags]
public enum LayoutMovementModes
{
    Normal,
    Snap,
    Bump,
}
