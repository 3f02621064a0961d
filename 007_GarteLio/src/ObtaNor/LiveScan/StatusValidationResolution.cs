/*
 * Ways to resolve status validation: none, skip problematic, force all, save and cancel, cancel.
 */
#pragma warning disable 1591

namespace ObtaNor.LiveScan
{
    public enum StatusValidationResolution
    {
        None, SkipProblematic, ForceAll, SaveAndCancel, Cancel
    }
}
