using System.Windows.Input;

namespace TelneVex
{
    /// <summary>
    /// Whether a panel's command was ever asked for (its button shown).
    /// </summary>
    public static class InvokeVisibleExtension
    {
        public static bool HandlerIsAssigned(ICommand command)
        {
            return command != null;
        }
    }
}
