using System.IO;
using System.Windows.Media.Imaging;

namespace PelleVio
{
    public static class ImageSourceExtensions
    {
        /// <summary>
        /// The encoded image as a frozen WPF image; null for no bytes.
        /// </summary>
        public static BitmapSource ToImageSource(this byte[] encoded)
        {
            if (encoded == null || encoded.Length == 0)
            {
                return null;
            }
            var image = new BitmapImage();
            using (var stream = new MemoryStream(encoded))
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }
    }
}
