/*
 * Daily schedule that holds a day Interval; it is valid only when the base checks pass and a start
 * time is set, and its GetError adds nothing to the base messages.
 */
namespace Reporting.Models
{
    public class DailyTask : Task
    {
        int interval;
        public int Interval
        {
            get { return interval; }
            set
            {
                interval = value;
            }
        }

        public DailyTask()
            : base()
        {

        }

        public override bool IsValid
        {
            get
            {
                return base.IsValid && StartTime != default;
            }
        }

        public override string GetError()
        {
            string error = base.GetError();

            return error;
        }
    }
}
