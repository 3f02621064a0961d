namespace PelleVio
{
    using System.IO;

    public sealed partial class FileHelper
    {
        /// <summary>
        /// Saves the image to target in the given format; a target without an extension gets the
        /// given one.
        /// </summary>
        public bool SaveImage(Imaging.EditableBitmap image, string target, System.Drawing.Imaging.ImageFormat format, string extension)
        {
            if (!Path.HasExtension(target))
            {
                target += "." + extension;
            }
            using (var stream = new MemoryStream())
            using (System.Drawing.Bitmap copy = image.ToBitmap())
            {
                copy.Save(stream, format);
                return SaveFile(stream, target);
            }
        }

        /// <summary>
        /// The image stored at source; null when it cannot be read.
        /// </summary>
        public Imaging.EditableBitmap LoadImage(string source)
        {
            MemoryStream stream = RestoreFile(source);
            return stream == null ? null : new Imaging.EditableBitmap(stream.ToArray());
        }

        /// <summary>
        /// The image stored at source; null when there is no name or it cannot be read.
        /// </summary>
        public System.Drawing.Bitmap GetFileContents(string source)
        {
            MemoryStream stream = string.IsNullOrEmpty(source) ? null : RestoreFile(source);
            return stream == null ? null : new System.Drawing.Bitmap(stream);
        }

        /// <summary>
        /// A 128 x 128 thumbnail of the image, encoded as PNG.
        /// </summary>
        public byte[] GetThumbnailBytes(System.Drawing.Bitmap image)
        {
            using (var thumbnail = new System.Drawing.Bitmap(image, 128, 128))
            using (var stream = new MemoryStream())
            {
                thumbnail.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
