namespace TelneVex
{
    public static class StringLocalization
    {
        /// <summary>
        /// The text of the editor's resource named by the string; the name itself where there is none.
        /// </summary>
        public static string Localized(this string name)
        {
            return ObtaNor.TelneVex.Properties.Resources.ResourceManager?.GetString(name) ?? name;
        }
    }
}
