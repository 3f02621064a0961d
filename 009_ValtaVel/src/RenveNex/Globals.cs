using System.Windows.Forms;

namespace RenveNex
{
    public static class Globals
    {
        /// <summary>
        /// Name of the product's own property file of the given kind, e.g. "Gallevan.config".
        /// </summary>
        public static string ProductPropertyFilename(string extension)
        {
            return Application.ProductName + "." + extension;
        }
    }
}
