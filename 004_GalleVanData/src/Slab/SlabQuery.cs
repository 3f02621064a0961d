using System.Collections.Generic;

namespace GalleVan.Data.Slab
{
    /// <summary>
    /// Pure data class for slab queries.
    /// No dependencies - can be used in any context.
    /// </summary>
    public record SlabQuery
    {
        public CompositeFilter Filter { get; init; }
        public IReadOnlyList<SortDescriptor> SortBy { get; init; }
        /// <summary>
        /// Limit and Offset left null apply no paging bound in this type; no range is enforced
        /// here.
        /// </summary>
        public int? Limit { get; init; }
        public int? Offset { get; init; }
        public SearchRanking Ranking { get; init; }

        /// <summary>
        /// Every property is left unset, so Filter, SortBy and Ranking are null rather than empty.
        /// </summary>
        public static SlabQuery All => new();
    }

    public record SearchRanking(
        IReadOnlyList<string> Terms,
        IReadOnlyList<string> Fields
    );
}
