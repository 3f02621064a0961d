/*
 * Receives notes, one GartelioNote for each AddNote call.
 */
#pragma warning disable 1591

namespace GarteLio
{
    public interface IContourTarget
    {
        void AddNote(GartelioNote note);
    }
}
