/*
 * The two ways a preview can move: normal or joint.
 */
namespace TelneVex
{
    public enum PreviewMovementModes
    {
        Normal,
        Joint
    }

}
