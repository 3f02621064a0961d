/*
 * Declares a static class with no members, importing the TelbeRo namespace.
 */
using TelbeRo;

namespace GarteLio.GallevanDatabase
{
    public static class DBOldToNew
    {
    }
}
