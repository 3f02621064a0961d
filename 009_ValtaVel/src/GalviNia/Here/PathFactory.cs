namespace Here
{
    /// <summary>
    /// Where the camera service controller writes photos: .RAW files and enhanced JPGs to Rgb and
    /// jumbo (.JMB) copies to Jmb, the latter only for the jumbo modes the station has turned on.
    /// </summary>
    public static class PathFactory
    {
        public static string Rgb { get; set; }

        public static string Jmb { get; set; }

        /// <summary>
        /// MTH1B jumbo mode: "-BTN" shots also go to Jmb.
        /// </summary>
        public static bool MTH1BJumb { get; set; }

        /// <summary>
        /// RH7A jumbo mode: "-TRG" shots go to Jmb.
        /// </summary>
        public static bool RH7AJumb { get; set; }

        public static bool IsMTH1BJumb() => MTH1BJumb;

        public static bool IsRH7AJumb() => RH7AJumb;
    }
}
