namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Test-only: the WPF image type that 009's file entries (FileObjectWithThumbnail) hold a
    /// field of, so that the entry type loads, and the placeholder VendorProduct's thumbnail makes.
    /// </summary>
    public class BitmapImage : BitmapSource
    {
        public BitmapImage() { }

        public BitmapImage(Uri uriSource) { }
    }
}
