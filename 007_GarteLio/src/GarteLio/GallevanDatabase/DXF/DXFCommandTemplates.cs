namespace GarteLio.GallevanDatabase.DXF
{
    /// <summary>
    /// The DXF export commands a machine's settings make: saved with its settings file.
    /// </summary>
    public class DXFCommandTemplates
    {
        public DXFCommandTemplates(DXFOutputSettings settings)
        {
            Settings = settings;
        }

        public DXFOutputSettings Settings { get; }
    }
}
