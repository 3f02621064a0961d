namespace GarteLio
{
    /// <summary>
    /// Both members only return an empty string.
    /// </summary>
    public static class LayoutLocalDB
    {
        /// <summary>
        /// Gets the data path
        /// </summary>
        public static string GetDataPath()
        {
            return "";
        }

        private static string AppDataDirectory()
        {
            return "";
        }
    }
}
