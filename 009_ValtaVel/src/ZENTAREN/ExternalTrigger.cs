namespace ZENTAREN
{
    /// <summary>
    /// Base for hardware triggers; each subclass must supply EnableTrigger.
    /// </summary>
    public abstract class ExternalTrigger
    {
        public abstract void EnableTrigger();

        public delegate void TriggerHandler(string device);

        /// <summary>
        /// Protected, so only subclasses can construct it.
        /// </summary>
        protected ExternalTrigger()
        {
        }

        // event and delegate for external triggers
        private TriggerHandler m_triggerHandler;
        public event TriggerHandler OnTrigger
        { 
            remove
            {
            }
            add
            {
            }
        }
        /// <summary>
        /// Protected, so only subclasses can call it.
        /// </summary>
        protected void FireTrigger(string triggerData)
        {
            return;
        }
    }
}
