namespace GarteLio
{
    /// <summary>
    /// The kinds of slab whose definitions the system lists apart (the remnant properties ask for granite).
    /// </summary>
    public enum SystemKindOfSlab
    {
        Granite
    }
}
