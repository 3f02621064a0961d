using System.Linq;
using Gallevan.Properties;
using GarteLio.GallevanDatabase;

namespace GarteLio.Systems
{
    /// <summary>
    /// The machine configuration the presets are linked with (the LinkedMachineConfigID setting).
    /// </summary>
    public static class MachineConfigurations
    {
        /// <summary>
        /// The linked machine's record in the local database; null when none is linked or the
        /// record is gone.
        /// </summary>
        public static MachineConfig GetCurrentMachineConfig()
        {
            var linked = Settings.Default.LinkedMachineConfigID;
            if (linked == null)
                return null;

            using (var db = new GallevanDBDataContext(DbConns.Instance.GetLocalDatabase()))
                return db.MachineConfigs.FirstOrDefault(machine => machine.MachineConfigID == linked.Value);
        }
    }

    /// <summary>
    /// The database connections of the program.
    /// </summary>
    public class DbConns
    {
        public static DbConns Instance { get; } = new DbConns();

        /// <summary>
        /// The connection string of the database the program works on: the current connection.
        /// </summary>
        public string GetLocalDatabase() => PublicSettings.CurrentConnection?.ConnectionString;
    }

    /// <summary>
    /// Shape and DXF rules that the core follows while the program runs (set from the preferences).
    /// </summary>
    public static class CoreSettings
    {
        public static bool PreventCorruptionReMappings { get; set; }

        public static bool ValleyGeologicIsNegative { get; set; }

        public static bool DXFConsiderExceptionForInvalidCalculations { get; set; }

        public static bool ShapeTemplateList_TryToRestoreLastState { get; set; }
    }
}
