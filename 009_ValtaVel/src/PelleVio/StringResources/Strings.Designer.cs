namespace StringResources
{
    /// <summary>
    /// Texts of the help system (Strings.resx, embedded as StringResources.Strings.resources).
    /// </summary>
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("StringResources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string strTextQuickHelp
        {
            get { return ResourceManager.GetString("strTextQuickHelp", resourceCulture); }
        }
    }
}
