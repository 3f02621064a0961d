namespace GarteLio
{
    /// <summary>
    /// The licence states that choose the colours of a target shape.
    /// </summary>
    public enum Slab3DXLicenseStates
    {
        None,
        Licenses,
        Production,
        Interface,
        FullMode,
        EditMode,
        VisionMode
    }

    /// <summary>
    /// Tells the licence state of the slab view: None, always.
    /// </summary>
    public class Slab3DXLicenseHandler
    {
        public Slab3DXLicenseStates GetSlab3DXLicenseState() { return Slab3DXLicenseStates.None; }
    }
}
