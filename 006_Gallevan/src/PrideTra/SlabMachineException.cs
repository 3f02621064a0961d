using System;

namespace PrideTra.Exceptions
{
    /// <summary>
    /// A machine or product set-up that cannot be used as it stands.
    /// </summary>
    public class SlabMachineException : Exception
    {
        public SlabMachineException(string message) : base(message)
        {
        }
    }
}
