using System;

namespace FenreLor
{
    /// <summary>
    /// Handles the picks collected so far; isFinalPick tells that the pick sequence is complete.
    /// Returns whether the picks were used.
    /// </summary>
    public delegate bool HandlePick(PickList pickList, bool isFinalPick);

    public delegate void PickChangedHandler(object sender, EventArgs e);

    public delegate void PickAddedHandler(Pick pick);

    /// <summary>
    /// The pick handler a pick list falls back to when no tool has set its own.
    /// </summary>
    public static class SetPickHandler
    {
        /// <summary>
        /// Uses no pick.
        /// </summary>
        public static HandlePick defaultPickHandler = (pickList, isFinalPick) => false;
    }

    /// <summary>
    /// Tells whether the interactive geometry collides with something at its current place.
    /// </summary>
    public delegate bool HasCollision(IInteractiveGeometry geometry);

    /// <summary>
    /// A command run on a model: its name and arguments.
    /// </summary>
    public class CommandExecutedArgs : EventArgs
    {
        public string Command { get; set; }

        public object[] Args { get; set; }
    }

    public delegate void CommandExecutedHandler(object sender, CommandExecutedArgs args);
}
