/*
 * Turns a task into a scheduler entry name made of a fixed prefix plus the task Name. It then
 * sends a request through the web API service to delete any existing scheduler task with that name
 * and description. The three CreateTask overloads run this same removal for daily, weekly and
 * monthly tasks.
 */
namespace Reporting.Models
{
    public class TaskScheduler
    {
        public TaskScheduler()
        {
        }

        private string TaskName(Task task)
        {
            return "Gallevan – " + task.Name;
        }

        private string TaskDescription(Task task)
        {
            return task.Description;
        }

        public void CreateTask(DailyTask task)
        {
            RemoveTask(TaskName(task), TaskDescription(task));
        }

        public void CreateTask(WeeklyTask task)
        {
            RemoveTask(TaskName(task), TaskDescription(task));
        }

        public void CreateTask(MonthlyTask task)
        {
            RemoveTask(TaskName(task), TaskDescription(task));
        }

        private void RemoveTask(string taskName, string taskDescription)
        {
            Dataq.Simple.IMsg response;
            string responseStatus;
            string responseMsg;

            // The request pairs an "IfTaskExists" check with a "Delete" action on the same name
            // and description, and its response is converted into a status and a message.
            response = Dataq.Simple.GallevanWebAPIService.IfTaskExistsDo(null, Dataq.Simple.ProgramsCollection.Scheduler, "IfTaskExists", 0, 0, taskName, Dataq.Simple.ProgramsCollection.Scheduler, "Delete", taskName, taskDescription);
            Dataq.Simple.GallevanWebAPIService.EvaluateConvertMessage(response, out responseStatus, out responseMsg);
        }

        private void RemoveTask(string name)
        {
            // An empty description is passed for callers that have only a name.
            RemoveTask(name, "");
        }
    }
}
