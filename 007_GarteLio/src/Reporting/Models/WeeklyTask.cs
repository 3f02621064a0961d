namespace Reporting.Models
{
    /// <summary>
    /// A task that repeats every week. It adds no checks of its own to the base Task.
    /// </summary>
    public class WeeklyTask : Task
    {
        public WeeklyTask()
            : base()
        {
        }
    }
}
