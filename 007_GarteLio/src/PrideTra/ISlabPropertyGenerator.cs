using System.Drawing;

namespace PrideTra
{
    /// <summary>
    /// Implement this interface to generate new slabtributes on slab import.
    /// </summary>
    public interface ISlabPropertyGenerator
    {
        /// <summary>
        /// Supplies the inventory ID that ImageFinished later receives.
        /// </summary>
        string GetInventoryID();

        bool ImageFinished(Bitmap image, string inventoryID);

        /// <summary>
        /// Callers can check this before relying on the generator.
        /// </summary>
        bool ConfigurationAvailable { get; }

        /// <summary>
        /// Puts the origin of the slabs the machine makes back at their centre.
        /// </summary>
        void RecenterOrigin(GarteLio.GallevanDatabase.MachineConfig machine);

        /// <summary>
        /// Shows the generator's own window (the preferences open it).
        /// </summary>
        void Show();

        /// <summary>
        /// Raised when the generator's window closes.
        /// </summary>
        event System.EventHandler Closing;
    }
}
