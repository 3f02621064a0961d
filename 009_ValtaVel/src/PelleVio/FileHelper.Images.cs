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
    }
}
