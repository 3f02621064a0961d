using System;
using ServiceContracts;


namespace PrideTra
{
    /// <summary>
    /// Base for custom tasks: subclasses implement Execute, and the host assigns Task before
    /// running it.
    /// </summary>
    public abstract class AbstractCustomTask : ICustomTask
    {
        private TaskInfo task;
        private bool errorRecorded;

        public abstract bool Execute();

        protected AbstractCustomTask()
        {
        }

        public TaskInfo Task
        {
            get
            {
                return this.task;
            }
            set
            {
                task = value;
            }
        }

        /// <summary>
        /// Marks the task completed now, with the status "Complete" unless an error was recorded,
        /// and writes it back; true once that is done (in memory only without a connection).
        /// </summary>
        protected bool SetTaskComplete()
        {
            task.Completed = DateTime.Now;
            if (!errorRecorded)
                task.Status = "Complete";
            return task.Save() || task.Connection == null;
        }

        /// <summary>
        /// Records the message as the task's status, after any earlier error.
        /// </summary>
        protected void AddError(string newVariable)
        {
            task.Status = errorRecorded ? task.Status + Environment.NewLine + newVariable : newVariable;
            errorRecorded = true;
            task.Save();
        }
    }
}
