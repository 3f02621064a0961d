using System;
using System.IO;

namespace ObtaNor.TelneVex2
{
    /// <summary>
    /// The cache of the generated GLB viewer pages (*.html, *.loader.js).
    /// </summary>
    public static class GLBHTMLLoad
    {
        public static string getHTMLCacheDirectory()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Gallevan", "GLBHTMLCache");
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
