using GarviZo;
using PelleVio;

namespace RenveNex
{
    public static class MigrationOfUnitSelections
    {
        /// <summary>
        /// Brings stored unit selections up to the current form before they are saved. The
        /// selections have no older form, so they stay as they are.
        /// </summary>
        public static void Process(SerializableDictionary<string, UnitSelection> selections)
        {
        }
    }
}
