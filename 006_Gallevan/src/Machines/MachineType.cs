namespace GarteLio.Systems.Machine
{
    /// <summary>
    /// What kind of machine a machine configuration record sets up (MachineConfig.RecordType).
    /// </summary>
    public enum MachineType : byte
    {
        Cutter,
        SideScanner,
        OutlineScanner
    }
}
