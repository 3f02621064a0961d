namespace System.Windows.Forms.Integration
{
    /// <summary>
    /// Test-only: the host types that the Calibrate and Inventory Receiver products and the Calibrate page hold fields of.
    /// </summary>
    public class ElementHost { }

    public class WindowsFormsHost { }
}
