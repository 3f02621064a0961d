/*
 * Holds a TaskInfo and runs it with Execute, which returns a bool.
 */
namespace PrideTra
{
    public interface ICustomTask
    {
        TaskInfo Task { get; set; }
        bool Execute();
    }
}
