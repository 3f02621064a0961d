using GalleVan.Data.Common;
using GalleVan.Data.Entities;
using GalleVan.Data.Infrastructure;

namespace GalleVan.Data.Slab;

/// <summary>
/// Provides CRUD operations and metadata access for Slab entities.
/// </summary>
public interface ISlabService : IVersionedService
{
    // ------------------------------------------------------------------ meta

    /// <summary>
    /// Returns all property definitions for the current database.
    /// </summary>
    Task<IReadOnlyList<SlabPropertyDefinition>> GetPropertyDefinitionsAsync(CancellationToken ct = default);

    /// <summary>
    /// Returns the names of all available views.
    /// </summary>
    Task<IReadOnlyList<string>> GetAvailableViewsAsync(CancellationToken ct = default);

    /// <summary>
    /// Returns available choices for a definition, optionally filtered by parent.
    /// </summary>
    Task<IReadOnlyList<SlabChoiceOption>> GetChoicesForPropertyAsync(
        Guid definitionId,
        Guid? parentChoiceId = null,
        CancellationToken ct = default);

    /// <summary>
    /// Returns every possible ancestor-path through a definition's choice hierarchy.
    /// </summary>
    Task<IReadOnlyList<SlabChoicePath>> GetAllChoicePathsAsync(
        Guid definitionId,
        CancellationToken ct = default);

    /// <summary>
    /// Returns expanded properties for a view.
    /// </summary>
    Task<IReadOnlyList<SlabPropertyDefinition>> GetExpandedPropertiesForViewAsync(
        string viewName,
        CancellationToken ct = default);

    /// <summary>
    /// Returns only the property definitions visible in the specified view.
    /// </summary>
    Task<IReadOnlyList<SlabPropertyDefinition>> GetVisiblePropertiesForViewAsync(
        string viewName,
        CancellationToken ct = default);

    // ------------------------------------------------------------------ read

    /// <summary>
    /// Fetches a single slab by its GUID, projected through the specified view.
    /// </summary>
    Task<SlabResult?> GetSlabByIdAsync(
        Guid slabId,
        string viewContext,
        CancellationToken ct = default);

    /// <summary>
    /// Fetches a single slab by its Inventory ID, projected through the specified view.
    /// </summary>
    Task<SlabResult?> GetSlabByInventoryIdAsync(
        string inventoryId,
        string viewContext,
        CancellationToken ct = default);

    /// <summary>
    /// Searches slabs by Inventory ID, projected through the specified view.
    /// </summary>
    /// <param name="searchText">The text to match against Inventory IDs.</param>
    /// <param name="viewContext">The view context for property projection.</param>
    /// <param name="maxResults">Maximum results to return (default 10).</param>
    Task<IReadOnlyList<SlabResult>> SearchSlabsByInventoryIdAsync(
        string searchText,
        string viewContext,
        int maxResults = 10,
        CancellationToken ct = default);

    /// <summary>
    /// Executes a slab query and returns paginated results.
    /// </summary>
    Task<PagedResult<SlabResult>> QuerySlabsAsync(
        SlabQuery query,
        string viewContext,
        CancellationToken ct = default);

    // ------------------------------------------------------------------ create

    /// <summary>
    /// Creates a new slab and returns the generated GUID.
    /// </summary>
    Task<ServiceResult<Guid>> CreateSlabAsync(
        SlabWriteRequest request,
        string viewContext,
        CancellationToken ct = default);

    /// <summary>
    /// Inserts a new slab or updates an existing one.
    /// </summary>
    Task<ServiceResult<UpsertResult>> UpsertSlabAsync(
        SlabWriteRequest request,
        string viewContext,
        CancellationToken ct = default);

    // ------------------------------------------------------------------ update

    /// <summary>
    /// Updates an existing slab.
    /// </summary>
    Task<ServiceResult> UpdateSlabAsync(
        Guid slabId,
        SlabWriteRequest request,
        string viewContext,
        CancellationToken ct = default);

    // ------------------------------------------------------------------ delete

    /// <summary>
    /// Deletes a slab.
    /// </summary>
    Task<ServiceResult> DeleteSlabAsync(
        Guid slabId,
        string viewContext,
        CancellationToken ct = default);

    // ------------------------------------------------------------------ archive

    /// <summary>
    /// Archives a slab.
    /// </summary>
    Task<ServiceResult> ArchiveSlabAsync(
        Guid slabId,
        string viewContext,
        CancellationToken ct = default);

    // ------------------------------------------------------------------ definitions

    /// <summary>
    /// Returns a single Slabtribute definition by name.
    /// </summary>
    Task<SlabtributeDefinition?> GetDefinitionByNameAsync(
        string name,
        CancellationToken ct = default);

    // ------------------------------------------------------------------ choice management

    /// <summary>
    /// Adds a new choice to a definition and returns its Guid.
    /// </summary>
    Task<ServiceResult<Guid>> CreateChoiceAsync(
        Guid definitionId,
        string value,
        Guid? parentChoiceId,
        int? ordinal = null,
        CancellationToken ct = default);

    /// <summary>
    /// Renames an existing choice.
    /// </summary>
    Task<ServiceResult> RenameChoiceAsync(
        Guid choiceId,
        string newValue,
        CancellationToken ct = default);

    /// <summary>
    /// Deletes a choice and all its descendants.
    /// </summary>
    Task<ServiceResult> DeleteChoiceWithChildrenAsync(
        Guid choiceId,
        CancellationToken ct = default);

    /// <summary>
    /// Reorders choices according to the supplied sequence.
    /// </summary>
    Task<ServiceResult> ReorderChoicesAsync(
        Guid definitionId,
        Guid? parentChoiceId,
        IReadOnlyList<Guid> orderedChoiceIds,
        CancellationToken ct = default);
}
