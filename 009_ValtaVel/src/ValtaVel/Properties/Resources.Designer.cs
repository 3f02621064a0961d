namespace ValtaVel.Properties
{
    /// <summary>
    /// Resources of the ValtaVel layers (Resources.resx, embedded as ValtaVel.Properties.Resources.resources).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("ValtaVel.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static byte[] Cross_Cursor
        {
            get { return (byte[])ResourceManager.GetObject("Cross_Cursor", resourceCulture); }
        }

        internal static byte[] aim
        {
            get { return (byte[])ResourceManager.GetObject("aim", resourceCulture); }
        }
    }
}
