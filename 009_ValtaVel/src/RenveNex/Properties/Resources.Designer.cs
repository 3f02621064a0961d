namespace RenveNex.Properties
{
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// Resources of the RenveNex controls (Resources.resx, embedded as RenveNex.Properties.Resources.resources).
    /// Images are stored as their file bytes and turned into a Bitmap when read.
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
                    resourceMan = new global::System.Resources.ResourceManager("RenveNex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static Bitmap telerik_splash
        {
            get
            {
                byte[] bytes = (byte[])ResourceManager.GetObject("telerik_splash", resourceCulture);
                return new Bitmap(new MemoryStream(bytes));
            }
        }
    }
}
