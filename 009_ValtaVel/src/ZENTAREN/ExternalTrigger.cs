/*
 * Abstract base for trigger sources: a subclass implements EnableTrigger and calls FireTrigger,
 * which hands the string to every OnTrigger subscriber and does nothing when none are attached.
 */
namespace ZENTAREN
{
    public abstract class ExternalTrigger
    {
        public abstract void EnableTrigger();

        public delegate void TriggerHandler(string device);

        protected ExternalTrigger()
        {
        }

        // event and delegate for external triggers
        private TriggerHandler m_triggerHandler;
        public event TriggerHandler OnTrigger
        { 
            remove
            {
                m_triggerHandler -= value;
            }
            add
            {
                m_triggerHandler += value;
            }
        }
        protected void FireTrigger(string triggerData)
        {
            m_triggerHandler?.Invoke(triggerData);
        }
    }
}
