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
        /// Always returns true; nothing is recorded.
        /// </summary>
        protected bool SetTaskComplete()
        {
            return true;
        }

        /// <summary>
        /// The message is discarded.
        /// </summary>
        protected void AddError(string newVariable)
        {
        }
    }
}
