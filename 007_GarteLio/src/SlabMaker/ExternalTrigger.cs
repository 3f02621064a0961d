
namespace SlabMaker
{
    public abstract class ExternalTrigger
    {
        /// <summary>
        /// Set once by the constructor; subclasses cannot see it.
        /// </summary>
        private string GallevanConnection;

        /// <summary>
        /// The TriggerHandler delegate, when assigned an event handler function,
        /// is triggered when this trigger fires.  Multiple or zero trigger handlers
        /// may be assigned to an instance.
        /// </summary>
        /// <param name="triggerData">
        /// An application-specific string passed to the event handler
        /// when the trigger fires.
        /// </param>
        public delegate void TriggerHandler(string triggerData);

        protected ExternalTrigger(string gallevanConnection)
        {
            this.GallevanConnection = gallevanConnection;
        }

        /// <summary>
        /// Each subclass wires its own source to call FireTrigger.
        /// </summary>
        public abstract void EnableTrigger();
        
        /// <summary>
        /// Define a handler function to catch triggers.
        /// </summary>
        public event TriggerHandler OnTrigger;

        /// <summary>
        /// This method calls all defined trigger handlers.
        /// </summary>
        /// <param name="triggerData">
        /// Application-specific trigger data.
        /// </param>
        protected void FireTrigger(string triggerData)
        {
            //Event is null if not handler is added..
            if (OnTrigger != null)
            {
                // Handlers run one after another on the thread that fires. If one throws, the ones
                // after it do not run.
                OnTrigger(triggerData);
            }
        }
    }
}
