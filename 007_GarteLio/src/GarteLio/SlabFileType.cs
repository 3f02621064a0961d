namespace GarteLio
{
    /// <summary>
    /// What a slab photo is taken for: a normal slab, or the conditioning stage before it.
    /// </summary>
    public enum SlabFileType
    {
        Normal,
        Preconditioning
    }
}
