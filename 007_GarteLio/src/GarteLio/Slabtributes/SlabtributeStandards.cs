namespace GarteLio.Slabtributes
{
    /// <summary>
    /// Names of the standard slabtributes, and the markers a value holds in place of data.
    /// </summary>
    public static class SlabtributeStandards
    {
        public const string SPECIAL_NONE = "";
        public const string SPECIAL_UNKNOWN = "Unknown";

        public const string STANDARD_DATE_LAST_MODIFIED = "LastModified";
    }
}
