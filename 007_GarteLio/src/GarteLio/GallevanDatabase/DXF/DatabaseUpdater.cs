using System.Linq;
using GarteLio.GallevanDatabase.DXF;
using ServiceContracts;

namespace GarteLio.Common
{
    /// <summary>
    /// Keeps database records in step with the settings edited in the program.
    /// </summary>
    public static class DatabaseUpdater
    {
        /// <summary>
        /// The machine configuration records behind the DXF output settings, found by name.
        /// </summary>
        public static class DXFDatabaseUpdater
        {
            public static bool ConfigurationExists(string connectionString, string name)
            {
                using (var context = new ServiceContracts.GallevanDBDataContext(connectionString))
                    return context.MachineConfigs.Any(machine => machine.Name == name);
            }

            /// <summary>
            /// True when the stored record of the settings' name holds another spindle speed.
            /// </summary>
            public static bool SettingsModified(string connectionString, DXFOutputSettings settings)
            {
                using (var context = new ServiceContracts.GallevanDBDataContext(connectionString))
                    return context.MachineConfigs.Any(machine => machine.Name == settings.Name && machine.MaxRPM != settings.MaximumRPM);
            }

            public static void UpdateConfiguration(ServiceContracts.GallevanDBDataContext context, DXFOutputSettings settings)
            {
                foreach (var machine in context.MachineConfigs.Where(machine => machine.Name == settings.Name))
                    machine.MaxRPM = settings.MaximumRPM;
                context.SubmitChanges();
            }
        }
    }
}
