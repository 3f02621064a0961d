using System.IO;
using GarteLio.GallevanDatabase.DXF;

namespace GarteLio.GallevanDatabase.Models
{
    /// <summary>
    /// Reads and writes a machine's DXF output settings file (the settings' XML).
    /// </summary>
    public static class GallevanMachineConfigurationIOManager
    {
        public static void FuckThisPieceOfShitLibraryEricWroteLoadMyConfigFromFile(string path, out DXFOutputSettings settings)
        {
            settings = DXFOutputSettings.FromXML(File.ReadAllText(path));
        }

        /// <summary>
        /// Writes the settings of the command templates, making the file's folder where missing.
        /// </summary>
        public static void SaveConfigurationToFile(DXFOutputSettings settings, string path, DXFCommandTemplates commands)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, (commands?.Settings ?? settings).XML);
        }
    }
}
