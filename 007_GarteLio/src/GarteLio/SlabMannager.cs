namespace GarteLio
{
    using System.Collections.Generic;

    /// <summary>
    /// The main template slabs the template screens show at their default size: 0 the main size,
    /// 1 the minor one.
    /// </summary>
    public static class SlabMannager
    {
        public static List<Slab> MainSlabs { get; } = new List<Slab>();

        /// <summary>
        /// The slab a size that is no template's is shown stretched on (none until one is set).
        /// </summary>
        public static Slab Empty { get; set; }

        /// <summary>
        /// The main slab of that index, or the empty slab when there is none.
        /// </summary>
        public static Slab GetMainSlab(int index)
        {
            return index >= 0 && index < MainSlabs.Count ? MainSlabs[index] : SlabEmpty();
        }

        public static Slab SlabEmpty()
        {
            return Empty;
        }
    }
}
