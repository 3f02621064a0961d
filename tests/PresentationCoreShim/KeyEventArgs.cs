namespace System.Windows.Input
{
    /// <summary>
    /// Test-only: the WPF key event that 009's pick handlers take in a virtual method, so that the
    /// handler types load.
    /// </summary>
    public class KeyEventArgs : EventArgs
    {
        public Key Key { get; set; }
    }

    /// <summary>
    /// Test-only: the keys named (by value, as WPF numbers them).
    /// </summary>
    public enum Key
    {
        None = 0,
        Escape = 13
    }
}
