namespace ValtaVel
{
    using global::System;
    using global::System.Collections.ObjectModel;
    using global::System.IO;
    using global::System.Linq;

    /// <summary>
    /// A list of file entries, as a library pane shows them.
    /// </summary>
    public class FileObjectWithThumbnailCollection : ObservableCollection<FileObjectWithThumbnail>
    {
        /// <summary>
        /// One entry for each file of the folder (not its subfolders) that matches one of the
        /// patterns, separated by '|' (for example "*.dwg|*.dxf"), in name order; null when the
        /// folder does not exist.
        /// </summary>
        public static FileObjectWithThumbnailCollection CreateFromFilePathAndThumbnails(string path, string patterns)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return null;

            var collection = new FileObjectWithThumbnailCollection();
            foreach (string file in patterns.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .SelectMany(pattern => Directory.GetFiles(path, pattern))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderBy(file => file, StringComparer.OrdinalIgnoreCase))
            {
                collection.Add(new FileObjectWithThumbnail(file, null));
            }
            return collection;
        }
    }
}
