namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Test-only: the WPF bitmap type that POMaker's order item holds a field of.
    /// </summary>
    public class BitmapSource
    {
    }
}
