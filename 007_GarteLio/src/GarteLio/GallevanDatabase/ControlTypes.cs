/*
 * Control types: three named kinds, or one the user defines.
 */
#pragma warning disable 1591

namespace GarteLio.GallevanDatabase
{
    public enum ControlTypes
    {
        Fanuc,
        Siemens,
        Heidenhain,
        UserDefined
    }
}
