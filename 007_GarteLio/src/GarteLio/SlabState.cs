/*
 * States of a slab's availability, including one not yet scanned.
 */
namespace GarteLio;

public enum SlabState
{
    Available,
    Unavailable,
    Unknown,
    Unscanned
}
