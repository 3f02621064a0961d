/*
 * Two-state enum, with ATTACH as 0 and DETTACH as 1.
 */
namespace ZENTAREN
{
    public enum PNP_State
    {
        ATTACH = 0,
        DETTACH = 1
    }
}
