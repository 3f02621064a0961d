namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// The type of POMaker's item thumbnail field, so that the item loads under Mono.
    /// </summary>
    public abstract class BitmapSource
    {
    }
}
