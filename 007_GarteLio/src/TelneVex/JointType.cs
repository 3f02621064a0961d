/*
 * Joint kinds: butt, buildup or miter.
 */
#pragma warning disable 1591

namespace TelneVex
{
    public enum JointType
    {
        Butt,
        Buildup,
        Miter,
    }
}
