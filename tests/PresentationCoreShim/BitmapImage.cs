namespace System.Windows.Media.Imaging
{
    /// <summary>
    /// Test-only: the WPF image type that 009's file entries (FileObjectWithThumbnail) hold a
    /// field of, so that the entry type loads; VendorProduct makes one as its placeholder thumbnail.
    /// </summary>
    public class BitmapImage : BitmapSource
    {
        public BitmapImage() { }

        public BitmapImage(Uri uriSource) { }
    }
}
