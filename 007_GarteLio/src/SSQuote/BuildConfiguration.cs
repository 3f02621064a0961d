namespace SSQuote
{
    /// <summary>
    /// The edition the quoting program is built as: a demonstration copy (DEMO) or the ADP
    /// edition (ADP); neither in a plain build.
    /// </summary>
    public static class BuildConfiguration
    {
#if DEMO
        public const bool Demo = true;
#else
        public const bool Demo = false;
#endif

#if ADP
        public const bool Adp = true;
#else
        public const bool Adp = false;
#endif
    }
}
