/*
 * Reads attribute definitions and choice catalogs through Entity Framework contexts, and reads and
 * writes slab rows with raw SqlClient commands against views in the SSSlabBrowser schema, using
 * SQL text produced by SlabSqlBuilder. Definitions, view names, the set of definition ids that
 * have choices and the SQL builder are cached in instance fields on first use and never refreshed
 * here. GetSqlBuilderAsync fills the caches in order: definitions first, which also fill the
 * choice-id set, then view names. Every builder-based read and write goes through it. Slab writes
 * turn SqlException into failed ServiceResults, while choice edits turn any exception into one.
 */
namespace GalleVan.Data.Slab;

using Entities;
using Infrastructure;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using GalleVan.Data.Common;
using System.Data;

/// <summary>
/// Service for querying and manipulating slab data.
/// </summary>
public class SlabService : ISlabService, Infrastructure.IVersionedService
{
    /// <summary>
    /// Supplies both EF contexts (CreateContext) and the raw connection string; each method opens
    /// its own context or connection and disposes it before returning.
    /// </summary>
    private readonly ConnectionManager _connectionManager;
    /// <summary>
    /// Filled by the first GetPropertyDefinitionsAsync call and never cleared in this class, so
    /// definitions added later are not seen by this instance.
    /// </summary>
    private IReadOnlyList<SlabPropertyDefinition>? _propertyDefinitions;
    private IReadOnlyList<string>? _availableViews;
    /// <summary>
    /// Ids of definitions with at least one choice row; CreateChoiceAsync and
    /// DeleteChoiceWithChildrenAsync do not update it, so it keeps the state seen on first load.
    /// </summary>
    private HashSet<Guid>? _definitionIdsWithChoices;
    /// <summary>
    /// Built once from the cached definitions and views, so it keeps that schema for the life of
    /// the instance.
    /// </summary>
    private SlabSqlBuilder? _sqlBuilder;

    public SlabService(ConnectionManager connectionManager)
    {
        _connectionManager = connectionManager
            ?? throw new ArgumentNullException(nameof(connectionManager));
    }

    #region IVersionedService

    /// <summary>
    /// Fixed values exposed only through the versioned-service interface; nothing else in this
    /// class reads them.
    /// </summary>
    public int RequiredDbVersion => 63;
    public int RequiredDbMinorVersion => 0;

    #endregion

    #region Property Schema

    /// <summary>
    /// Gets all property definitions (all columns known to the system).
    /// </summary>
    public async Task<IReadOnlyList<SlabPropertyDefinition>> GetPropertyDefinitionsAsync(
        CancellationToken ct = default)
    {
        // Repeat calls return the cached list without touching the database.
        if (_propertyDefinitions != null)
            return _propertyDefinitions;

        // The same context is passed to the choice-set lookup below, so both queries run before it
        // is disposed.
        using var context = _connectionManager.CreateContext();

        // Ordering by Ordinal fixes the order of the cached list and therefore of the schema
        // handed to the SQL builder.
        var entities = await context.SlabtributeDefinitions
            .AsNoTracking()
            .OrderBy(d => d.Ordinal)
            .ToListAsync(ct);

        // Determine which definitions should be exposed as Choice (have choice options in catalog)
        var choiceSet = await GetDefinitionIdsWithChoicesAsync(context, ct);

        // Mapping demotes Choice-typed definitions that have no choice rows, so the choice set
        // must be loaded first.
        _propertyDefinitions = entities
            .Select(e => MapToPropertyDefinition(e, choiceSet))
            .ToList();

        return _propertyDefinitions;
    }

    /// <summary>
    /// Gets all available SSSlabBrowser_* view names.
    /// </summary>
    public async Task<IReadOnlyList<string>> GetAvailableViewsAsync(
        CancellationToken ct = default)
    {
        // An empty result is cached as well, so a schema with no views is not queried again.
        if (_availableViews != null)
            return _availableViews;

        await using var connection = new SqlConnection(_connectionManager.ConnectionString);
        await connection.OpenAsync(ct);

        // Reads the SQL Server catalog; names come back without the schema prefix, sorted by name.
        await using var command = new SqlCommand(@"
            SELECT name
            FROM sys.views
            WHERE schema_id = SCHEMA_ID('SSSlabBrowser')
            ORDER BY name", connection);

        await using var reader = await command.ExecuteReaderAsync(ct);

        var views = new List<string>();
        while (await reader.ReadAsync(ct))
        {
            // Column 0 is the view name selected above.
            views.Add(reader.GetString(0));
        }

        _availableViews = views;
        return _availableViews;
    }

    /// <summary>
    /// Gets the complete schema information for a specific view context.
    /// </summary>
    public async Task<IReadOnlyList<SlabPropertyDefinition>> GetVisiblePropertiesForViewAsync(
        string viewName,
        CancellationToken ct = default)
    {
        // Unlike GetPropertyDefinitionsAsync, this reads the database on every call and does not
        // use the cached definition list.
        using var context = _connectionManager.CreateContext();

        // Inner join from visibility rows to definitions; a visibility row whose definition uid
        // matches no definition is dropped, and an unknown view name yields an empty list. Order
        // follows the visibility row's Ordinal, not the definition's.
        var visibleDefinitions = await context.SlabtributeViewVisibilities
            .AsNoTracking()
            .Where(v => v.ViewName == viewName)
            .Join(
                context.SlabtributeDefinitions.AsNoTracking(),
                visibility => visibility.SlabtributeDefinitionUid,
                definition => definition.DefinitionId,
                (visibility, definition) => new { visibility, definition })
            .OrderBy(x => x.visibility.Ordinal)
            .Select(x => x.definition)
            .ToListAsync(ct);

        // Reuses the cached choice-id set, so the Choice-to-Text32 demotion matches
        // GetPropertyDefinitionsAsync.
        var choiceSet = await GetDefinitionIdsWithChoicesAsync(context, ct);
        return visibleDefinitions.Select(e => MapToPropertyDefinition(e, choiceSet)).ToList();
    }

    /// <summary>
    /// Gets choice options for a property.
    /// </summary>
    public async Task<IReadOnlyList<SlabChoiceOption>> GetChoicesForPropertyAsync(
        Guid definitionId,
        Guid? parentChoiceId = null,
        CancellationToken ct = default)
    {
        // Returns one level of the choice tree: the roots when parentChoiceId is null, otherwise
        // only the direct children of that parent.
        using var context = _connectionManager.CreateContext();

        var query = context.SlabtributeChoices
            .AsNoTracking()
            .Where(c => c.DefinitionId == definitionId);

        // Both branches are needed because a null parent must select root rows, not every row of
        // the definition.
        query = parentChoiceId.HasValue
            ? query.Where(c => c.ParentChoiceId == parentChoiceId)
            : query.Where(c => c.ParentChoiceId == null);

        // A null Choice becomes an empty string and a null Ordinal becomes 0; the last constructor
        // argument is always passed as null here.
        var entities = await query
            .OrderBy(c => c.Ordinal)
            .Select(c => new SlabChoiceOption(
                c.ChoiceId,
                c.Choice ?? string.Empty,
                c.ParentChoiceId,
                c.Ordinal ?? 0,
                null
            ))
            .ToListAsync(ct);

        return entities;
    }

    /// <summary>
    /// Gets properties with hierarchy paths expanded into separate level entries.
    /// For example, if a property has hierarchy "Vendor\tDivision\tBrand", this returns
    /// three property definitions: "Vendor", "Division", "Brand".
    /// </summary>
    public async Task<IReadOnlyList<SlabPropertyDefinition>> GetExpandedPropertiesForViewAsync(
        string viewName,
        CancellationToken ct = default)
    {
        // The base list arrives in visibility order, and the expanded list keeps that order with
        // each hierarchy's levels inserted in place.
        var properties = await GetVisiblePropertiesForViewAsync(viewName, ct);

        var expanded = new List<SlabPropertyDefinition>();

        foreach (var prop in properties)
        {
            // Split keeps empty entries, so consecutive or trailing tabs produce levels with empty
            // names.
            if (!string.IsNullOrEmpty(prop.Hierarchy))
            {
                // Split the hierarchy path by tab (the actual delimiter)
                var levels = prop.Hierarchy.Split('\t');

                // Tracks the previous level so each entry's Hierarchy holds its parent level name
                // instead of the full path. For "Vendor\tDivision\tBrand" this gives Vendor
                // (Hierarchy null), Division (Hierarchy "Vendor") and Brand (Hierarchy
                // "Division"), all typed Choice with the same DefinitionId and Ordinal.
                string? parentLevel = null;
                foreach (var level in levels)
                {
                    // Only the listed members are copied; IsCustom, IsComputed, IsBarcode and the
                    // numeric fields take the type's defaults on expanded entries.
                    expanded.Add(new SlabPropertyDefinition
                    {
                        DefinitionId = prop.DefinitionId,
                        Name = level,
                        Type = SlabPropertyType.Choice,
                        IsInternal = false,
                        IsReadOnly = prop.IsReadOnly,
                        Ordinal = prop.Ordinal,  // Preserve original ordinal
                        Hierarchy = parentLevel   // Store parent level for tracking
                    });
                    parentLevel = level;
                }
            }
            else
            {
                // Not a hierarchy, add as-is
                expanded.Add(prop);
            }
        }

        // Properties without a hierarchy are the same instances returned by
        // GetVisiblePropertiesForViewAsync.
        return expanded;
    }

    /// <summary>
    /// Gets all choice paths for a hierarchy property definition.
    /// Returns all root-to-leaf paths in the hierarchy.
    /// </summary>
    public async Task<IReadOnlyList<SlabChoicePath>> GetAllChoicePathsAsync(
        Guid definitionId,
        CancellationToken ct = default)
    {
        // Loads every choice of the definition in one query and builds the paths in memory.
        using var context = _connectionManager.CreateContext();

        // Get all choices for this definition in a single query
        var allChoices = await context.SlabtributeChoices
            .AsNoTracking()
            .Where(c => c.DefinitionId == definitionId)
            .ToListAsync(ct);

        // With no choices there are no leaves and no paths. Otherwise a dictionary keyed by
        // ChoiceId is used to resolve parents during the upward walk.
        if (allChoices.Count == 0)
            return [];

        // Build lookup dictionary for parent resolution
        var choiceLookup = allChoices.ToDictionary(c => c.ChoiceId);

        // Find all choices that are parents of other choices
        var parentIds = allChoices
            .Where(c => c.ParentChoiceId.HasValue)
            .Select(c => c.ParentChoiceId!.Value)
            .ToHashSet();

        // Leaf nodes are choices that are not parents of any other choices
        var leafChoices = allChoices.Where(c => !parentIds.Contains(c.ChoiceId)).ToList();

        // A leaf is any choice whose id no other choice names as parent. With A as root, B under
        // A, C under B and D under A, the leaves are C and D, giving paths A>B>C and A>D; a lone
        // root is its own one-level path.
        var paths = new List<SlabChoicePath>();

        foreach (var leaf in leafChoices)
        {
            // Build path from leaf up to root
            var levels = new List<SlabChoiceLevel>();
            // Walks from the leaf toward the root. The walk stops at a choice with no parent or
            // with a parent id that is not among this definition's choices.
            var current = leaf;

            while (current != null)
            {
                // Levels are gathered leaf-first, so the real depth is unknown until the walk
                // ends.
                levels.Add(new SlabChoiceLevel(
                    current.ChoiceId,
                    current.Choice ?? string.Empty,
                    0, // Temporary, will be set after reversing
                    current.Ordinal ?? 0));

                if (current.ParentChoiceId.HasValue && choiceLookup.TryGetValue(current.ParentChoiceId.Value, out var parent))
                    current = parent;
                else
                    current = null;
            }

            // Reverse to get root-to-leaf order and set correct levels
            levels.Reverse();

            // Update levels to be 0-based root-to-leaf
            for (var i = 0; i < levels.Count; i++)
            {
                // SlabChoiceLevel is replaced through a with-expression; after the reverse, index
                // i is the depth from the root, so A>B>C gets levels 0, 1 and 2.
                levels[i] = levels[i] with { Level = i };
            }

            // No ordering is applied to the loaded rows, so path order follows the order in which
            // the database returned the leaves.
            paths.Add(new SlabChoicePath(definitionId, levels));
        }

        return paths;
    }

    #endregion

    #region Read Operations

    /// <summary>
    /// Gets a single slab by its ID.
    /// </summary>
    public async Task<SlabResult?> GetSlabByIdAsync(
        Guid slabId,
        string viewContext,
        CancellationToken ct = default)
    {
        // The first builder-based call on an instance also loads definitions and view names.
        var builder = await GetSqlBuilderAsync(ct);
        // The builder produces both the SQL text and its parameters; the slab id is filtered as a
        // parameter.
        var (sql, parameters) = builder.BuildSelect(
            viewContext: viewContext,
            slabId: slabId);

        var results = await ExecuteQueryAsync(sql, parameters, ct);
        // Yields null when the view has no row for that id.
        return results.FirstOrDefault();
    }

    /// <summary>
    /// Gets a single slab by its inventory ID.
    /// </summary>
    public async Task<SlabResult?> GetSlabByInventoryIdAsync(
        string inventoryId,
        string viewContext,
        CancellationToken ct = default)
    {
        // Same flow as GetSlabByIdAsync, filtered on inventory id instead.
        var builder = await GetSqlBuilderAsync(ct);
        var (sql, parameters) = builder.BuildSelect(
            viewContext: viewContext,
            inventoryId: inventoryId);

        var results = await ExecuteQueryAsync(sql, parameters, ct);
        return results.FirstOrDefault();
    }

    /// <summary>
    /// Queries slabs with optional filtering and pagination.
    /// </summary>
    public async Task<PagedResult<SlabResult>> QuerySlabsAsync(
        SlabQuery query,
        string viewContext,
        CancellationToken ct = default)
    {
        // The count and the page are built from the same query object, so the total reflects the
        // same filters as the returned rows.
        var builder = await GetSqlBuilderAsync(ct);

        // Execute count query
        var (countSql, countParams) = builder.BuildCount(viewContext, query);

        // Execute data query
        var (dataSql, dataParams) = builder.BuildSelect(viewContext, default(Guid?), null, query);

        // Both commands run one after another on this single open connection, outside any
        // transaction.
        await using var connection = new SqlConnection(_connectionManager.ConnectionString);
        await connection.OpenAsync(ct);

        // Execute count
        await using var countCommand = new SqlCommand(countSql, connection);
        countCommand.Parameters.AddRange(countParams);
        // The count SQL must return a single int; the cast unboxes the scalar directly.
        var totalCount = (int)(await countCommand.ExecuteScalarAsync(ct))!;

        // Execute data query
        await using var dataCommand = new SqlCommand(dataSql, connection);
        dataCommand.Parameters.AddRange(dataParams);
        // The shared reader helper maps each row into a case-insensitive property dictionary.
        var results = await ExecuteReaderAsync(dataCommand, ct);

        return new PagedResult<SlabResult>(results, totalCount);
    }

    /// <summary>
    /// Searches slabs by InventoryID using a LIKE query, sorted alphabetically.
    /// </summary>
    public async Task<IReadOnlyList<SlabResult>> SearchSlabsByInventoryIdAsync(
        string searchText,
        string viewContext,
        int maxResults = 10,
        CancellationToken ct = default)
    {
        // Only the validated view name is placed into the SQL text; the limit and the search text
        // travel as parameters.
        var builder = await GetSqlBuilderAsync(ct);
        var formattedViewContext = builder.ValidateAndFormatViewContext(viewContext);

        // Use LIKE query with the search text, limited results
        var sql = $@"
SELECT TOP (@maxResults) *
FROM {formattedViewContext}
WHERE [InventoryID] LIKE @searchPattern
ORDER BY [InventoryID]";

        // The text is wrapped in % on both sides, so "AB1" matches "XAB12". Any % or _ inside
        // searchText keeps its LIKE meaning.
        var parameters = new[]
        {
            new SqlParameter("@maxResults", SqlDbType.Int) { Value = maxResults },
            new SqlParameter("@searchPattern", SqlDbType.NVarChar, 128) { Value = "%" + searchText + "%" }
        };

        // Results come back ordered by InventoryID and capped at maxResults rows.
        return await ExecuteQueryAsync(sql, parameters, ct);
    }

    /// <summary>
    /// Gets a property definition by name.
    /// </summary>
    public async Task<SlabtributeDefinition?> GetDefinitionByNameAsync(
        string name,
        CancellationToken ct = default)
    {
        // Uses a fresh context and skips the cached definitions.
        using var context = _connectionManager.CreateContext();

        // Without an ordering, if several definitions share a name, which one is returned is left
        // to the database.
        return await context.SlabtributeDefinitions
            .AsNoTracking()
            .FirstOrDefaultAsync(d => d.Name == name, ct);
    }

    #endregion

    #region Write Operations

    /// <summary>
    /// Creates a new slab.
    /// </summary>
    public async Task<ServiceResult<Guid>> CreateSlabAsync(
        SlabWriteRequest request,
        string viewContext,
        CancellationToken ct = default)
    {
        // Only SqlException is converted to a failed result; exceptions from building the SQL
        // propagate to the caller.
        try
        {
            var builder = await GetSqlBuilderAsync(ct);
            // The builder chooses the new slab id and puts it into the insert; that id is returned
            // without reading anything back.
            var (sql, parameters, slabId) = builder.BuildInsert(viewContext, request);

            await using var connection = new SqlConnection(_connectionManager.ConnectionString);
            await connection.OpenAsync(ct);

            await using var command = new SqlCommand(sql, connection);
            command.Parameters.AddRange(parameters);
            await command.ExecuteNonQueryAsync(ct);

            return ServiceResult<Guid>.Ok(slabId);
        }
        catch (SqlException ex)
        {
            // The database message is passed through in the failure text.
            return ServiceResult<Guid>.Fail($"Database error: {ex.Message}");
        }
    }

    /// <summary>
    /// Upserts (creates or updates) a slab.
    /// </summary>
    public async Task<ServiceResult<UpsertResult>> UpsertSlabAsync(
        SlabWriteRequest request,
        string viewContext,
        CancellationToken ct = default)
    {
        try
        {
            // Upsert requires the SlabID property to be a boxed Guid; a GUID given as a string
            // fails here.
            Guid slabId;
            // Check if slab exists
            if (request.Properties.TryGetValue("SlabID", out var slabIdObj) && slabIdObj is Guid)
            {
                slabId = (Guid)slabIdObj;
            }
            else
            {
                return ServiceResult<UpsertResult>.Fail("SlabID is required for upsert operations");
            }

            // Existence is checked with a select in the same view context, then an update or
            // insert is run as a separate round trip.
            var existing = await GetSlabByIdAsync(slabId, viewContext, ct);
            if (existing != null)
            {
                // Update existing
                var updateResult = await UpdateSlabAsync(slabId, request, viewContext, ct);
                // The update's error text is passed through unchanged.
                return updateResult.Success
                    ? ServiceResult<UpsertResult>.Ok(new UpsertResult(slabId, WasInsert: false))
                    : ServiceResult<UpsertResult>.Fail(updateResult.Error);
            }
            else
            {
                // Create new
                var createResult = await CreateSlabAsync(request, viewContext, ct);
                // On insert, the id comes from CreateSlabAsync, meaning the one chosen by the
                // builder.
                return createResult.Success
                    ? ServiceResult<UpsertResult>.Ok(new UpsertResult(createResult.Value, WasInsert: true))
                    : ServiceResult<UpsertResult>.Fail(createResult.Error);
            }
        }
        catch (SqlException ex)
        {
            return ServiceResult<UpsertResult>.Fail($"Database error: {ex.Message}");
        }
    }

    /// <summary>
    /// Updates an existing slab.
    /// </summary>
    public async Task<ServiceResult> UpdateSlabAsync(
        Guid slabId,
        SlabWriteRequest request,
        string viewContext,
        CancellationToken ct = default)
    {
        // Shared by ArchiveSlabAsync; only SqlException is converted to a failed result.
        try
        {
            var builder = await GetSqlBuilderAsync(ct);
            var (sql, parameters) = builder.BuildUpdate(viewContext, slabId, request);

            await using var connection = new SqlConnection(_connectionManager.ConnectionString);
            await connection.OpenAsync(ct);

            await using var command = new SqlCommand(sql, connection);
            command.Parameters.AddRange(parameters);

            // Zero affected rows is reported as not found, so an id missing from the view fails
            // instead of succeeding silently.
            var rowsAffected = await command.ExecuteNonQueryAsync(ct);
            return rowsAffected == 0
                ? ServiceResult.Fail($"Slab {slabId} not found")
                : ServiceResult.Ok();
        }
        catch (SqlException ex)
        {
            return ServiceResult.Fail($"Database error: {ex.Message}");
        }
    }

    /// <summary>
    /// Deletes a slab by ID.
    /// </summary>
    public async Task<ServiceResult> DeleteSlabAsync(
        Guid slabId,
        string viewContext,
        CancellationToken ct = default)
    {
        try
        {
            // Builds a hard delete against the view context; ArchiveSlabAsync is the status-based
            // alternative.
            var builder = await GetSqlBuilderAsync(ct);
            var (sql, parameters) = builder.BuildDelete(viewContext, slabId);

            await using var connection = new SqlConnection(_connectionManager.ConnectionString);
            await connection.OpenAsync(ct);

            await using var command = new SqlCommand(sql, connection);
            command.Parameters.AddRange(parameters);

            // As with updates, zero affected rows becomes a not-found failure.
            var rowsAffected = await command.ExecuteNonQueryAsync(ct);
            return rowsAffected == 0
                ? ServiceResult.Fail($"Slab {slabId} not found")
                : ServiceResult.Ok();
        }
        catch (SqlException ex)
        {
            return ServiceResult.Fail($"Database error: {ex.Message}");
        }
    }

    /// <summary>
    /// Soft deletes a slab by setting its status to 'Deleted'.
    /// </summary>
    public async Task<ServiceResult> ArchiveSlabAsync(
        Guid slabId,
        string viewContext,
        CancellationToken ct = default)
    {
        // Archiving is only a Status update, so not-found and database errors are reported exactly
        // as UpdateSlabAsync reports them.
        var request = SlabWriteRequest.ForProperty("Status", "Deleted");
        return await UpdateSlabAsync(slabId, request, viewContext, ct);
    }

    /// <summary>
    /// Creates a new choice for a choice property.
    /// </summary>
    public async Task<ServiceResult<Guid>> CreateChoiceAsync(
        Guid definitionId,
        string value,
        Guid? parentChoiceId,
        int? ordinal = null,
        CancellationToken ct = default)
    {
        // Every exception, including cancellation, is turned into a failed result with the
        // exception message.
        try
        {
            using var context = _connectionManager.CreateContext();

            // Without an explicit ordinal, the choice goes after its siblings: siblings with
            // ordinals 1, 2 and 5 give 6, and no siblings give 1. A null parent matches root
            // siblings.
            if (!ordinal.HasValue)
            {
                var maxOrdinal = await context.SlabtributeChoices
                    .Where(c => c.DefinitionId == definitionId && c.ParentChoiceId == parentChoiceId)
                    .MaxAsync(c => (int?)c.Ordinal, ct);
                ordinal = (maxOrdinal ?? 0) + 1;
            }

            // The id is generated client-side, so it can be returned without reading it back from
            // the database.
            var choice = new SlabtributeChoice
            {
                ChoiceId = Guid.NewGuid(),
                DefinitionId = definitionId,
                Choice = value,
                ParentChoiceId = parentChoiceId,
                Ordinal = ordinal
            };

            context.SlabtributeChoices.Add(choice);
            // Single insert; the returned id is the one set above.
            await context.SaveChangesAsync(ct);

            return ServiceResult<Guid>.Ok(choice.ChoiceId);
        }
        catch (Exception ex)
        {
            return ServiceResult<Guid>.Fail($"Failed to create choice: {ex.Message}");
        }
    }

    /// <summary>
    /// Renames (updates) a choice value.
    /// </summary>
    public async Task<ServiceResult> RenameChoiceAsync(
        Guid choiceId,
        string newValue,
        CancellationToken ct = default)
    {
        try
        {
            // The entity is loaded tracked so the changed Choice value is written by SaveChanges.
            using var context = _connectionManager.CreateContext();

            var choice = await context.SlabtributeChoices
                .FirstOrDefaultAsync(c => c.ChoiceId == choiceId, ct);

            if (choice == null)
                return ServiceResult.Fail("Choice not found.");

            choice.Choice = newValue;
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }
        catch (Exception ex)
        {
            return ServiceResult.Fail($"Failed to rename choice: {ex.Message}");
        }
    }

    /// <summary>
    /// Deletes a choice and all its descendant choices.
    /// </summary>
    public async Task<ServiceResult> DeleteChoiceWithChildrenAsync(
        Guid choiceId,
        CancellationToken ct = default)
    {
        try
        {
            // Loads every choice of every definition, tracked, so the descendant walk can run in
            // memory and RemoveRange can delete the loaded entities.
            using var context = _connectionManager.CreateContext();

            // Load all choices to find descendants
            var allChoices = await context.SlabtributeChoices.ToListAsync(ct);

            // Collect all descendant choices
            var toDelete = new List<SlabtributeChoice>();
            // Descendants are gathered before the root is looked up; if the root is missing, the
            // gathered list is discarded without saving.
            CollectDescendants(allChoices, choiceId, toDelete);

            var root = allChoices.FirstOrDefault(c => c.ChoiceId == choiceId);
            if (root == null)
                return ServiceResult.Fail("Choice not found.");

            // The root goes last, after all of its descendants in the list.
            toDelete.Add(root);

            context.SlabtributeChoices.RemoveRange(toDelete);
            // One SaveChanges deletes the whole subtree together.
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }
        catch (Exception ex)
        {
            return ServiceResult.Fail($"Failed to delete choice: {ex.Message}");
        }
    }

    /// <summary>
    /// Depth-first and post-order, so each child is added after its own descendants. Deleting A
    /// with A&gt;B&gt;C produces [C, B] here, then the caller appends A.
    /// </summary>
    private static void CollectDescendants(
        List<SlabtributeChoice> allChoices,
        Guid parentId,
        List<SlabtributeChoice> collected)
    {
        var children = allChoices.Where(c => c.ParentChoiceId == parentId).ToList();
        foreach (var child in children)
        {
            CollectDescendants(allChoices, child.ChoiceId, collected);
            collected.Add(child);
        }
    }

    /// <summary>
    /// Reorders a set of sibling choices by updating their Ordinal values sequentially.
    /// </summary>
    public async Task<ServiceResult> ReorderChoicesAsync(
        Guid definitionId,
        Guid? parentChoiceId,
        IReadOnlyList<Guid> orderedChoiceIds,
        CancellationToken ct = default)
    {
        try
        {
            using var context = _connectionManager.CreateContext();

            // Loads the siblings under the given parent, or the roots when parentChoiceId is null,
            // tracked so the ordinal changes are saved.
            var siblings = await context.SlabtributeChoices
                .Where(c => c.DefinitionId == definitionId && c.ParentChoiceId == parentChoiceId)
                .ToListAsync(ct);

            // Ids in orderedChoiceIds that are not siblings are skipped. Siblings left out of the
            // list keep their old ordinals, which can then equal a new one. The list [X, Y, Z]
            // gives X=0, Y=1, Z=2, so reordered ordinals start at 0 while CreateChoiceAsync starts
            // a new level at 1.
            var choiceMap = siblings.ToDictionary(c => c.ChoiceId);

            for (var i = 0; i < orderedChoiceIds.Count; i++)
            {
                if (choiceMap.TryGetValue(orderedChoiceIds[i], out var choice))
                    choice.Ordinal = i;
            }

            // All new ordinals are written in one SaveChanges call.
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }
        catch (Exception ex)
        {
            return ServiceResult.Fail($"Failed to reorder choices: {ex.Message}");
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Gets or lazily creates the SQL builder with current schema.
    /// </summary>
    private async Task<SlabSqlBuilder> GetSqlBuilderAsync(CancellationToken ct)
    {
        // Once created, the builder is reused, so later definition or view changes do not reach
        // it.
        if (_sqlBuilder != null)
            return _sqlBuilder;

        // Definitions are loaded before views; both calls return their cached lists when they
        // already exist.
        var schema = await GetPropertyDefinitionsAsync(ct);
        var availableViews = await GetAvailableViewsAsync(ct);

        _sqlBuilder = new SlabSqlBuilder(schema, availableViews);
        return _sqlBuilder;
    }

    /// <summary>
    /// Executes a parameterized query and returns results.
    /// </summary>
    private async Task<IReadOnlyList<SlabResult>> ExecuteQueryAsync(
        string sql,
        SqlParameter[] parameters,
        CancellationToken ct)
    {
        // The connection can be disposed on return because ExecuteReaderAsync reads every row
        // before returning.
        await using var connection = new SqlConnection(_connectionManager.ConnectionString);
        await connection.OpenAsync(ct);

        await using var command = new SqlCommand(sql, connection);
        command.Parameters.AddRange(parameters);

        return await ExecuteReaderAsync(command, ct);
    }

    /// <summary>
    /// Executes a command and maps results to SlabResult objects.
    /// </summary>
    private static async Task<IReadOnlyList<SlabResult>> ExecuteReaderAsync(
        SqlCommand command,
        CancellationToken ct)
    {
        // Reads the whole result set into memory before returning.
        await using var reader = await command.ExecuteReaderAsync(ct);

        var results = new List<SlabResult>();

        // Get column names
        var columnNames = Enumerable.Range(0, reader.FieldCount)
            .Select(i => reader.GetName(i))
            .ToArray();

        while (await reader.ReadAsync(ct))
        {
            // Case-insensitive keys let callers look up "inventoryid" and get "InventoryID". If
            // two columns share a name, the later column's value wins.
            var properties = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);

            for (var i = 0; i < columnNames.Length; i++)
            {
                var value = reader.GetValue(i);
                // DBNull is mapped to null, so callers never see DBNull.Value.
                properties[columnNames[i]] = value is DBNull ? null : value;
            }

            results.Add(new SlabResult(properties));
        }

        return results;
    }

    /// <summary>
    /// Gets the IDs of definitions that have choice options (cached).
    /// </summary>
    private async Task<HashSet<Guid>> GetDefinitionIdsWithChoicesAsync(GalleVanDbContext context, CancellationToken ct)
    {
        // Cached on first call, from whichever context is passed in first.
        if (_definitionIdsWithChoices != null)
            return _definitionIdsWithChoices;

        // Distinct runs in SQL, so only unique definition ids come back.
        var ids = await context.SlabtributeChoices
            .Select(c => c.DefinitionId)
            .Distinct()
            .ToListAsync(ct);

        _definitionIdsWithChoices = ids.ToHashSet();
        return _definitionIdsWithChoices;
    }

    /// <summary>
    /// Maps an entity to a property definition.
    /// </summary>
    private static SlabPropertyDefinition MapToPropertyDefinition(
        SlabtributeDefinition entity,
        HashSet<Guid> defsWithChoices)
    {
        // Definitions stored as short nvarchar or varchar, as well as "choice", parse as Choice
        // before the check below.
        var dataType = ParsePropertyType(entity.Type);

        // Any definition flagged as Choice must have actual choice options in SlabTribute_Choice
        if (dataType == SlabPropertyType.Choice && !defsWithChoices.Contains(entity.DefinitionId))
            dataType = SlabPropertyType.Text32;

        // IsComputed is true whenever the Computed text is non-empty.
        return new SlabPropertyDefinition
        {
            DefinitionId = entity.DefinitionId,
            Name = entity.Name ?? string.Empty,
            Type = dataType,
            IsInternal = entity.Internal,
            IsReadOnly = entity.ReadOnly,
            IsCustom = entity.Custom,
            IsComputed = !string.IsNullOrEmpty(entity.Computed),
            IsBarcode = entity.Barcode,
            Ordinal = entity.Ordinal,
            NumericUnits = entity.NumericUnits,
            NumericType = entity.NumericType,
            Hierarchy = entity.Hierarchy
        };
    }

    /// <summary>
    /// Parses the type string into a semantic type.
    /// </summary>
    private static SlabPropertyType ParsePropertyType(string? typeString)
    {
        // Null or empty type text gives Unknown.
        if (string.IsNullOrEmpty(typeString))
            return SlabPropertyType.Unknown;

        // Lower-casing makes every match below case-insensitive.
        var type = typeString.ToLowerInvariant();

        // Prefix checks come first so sized SQL types match: "nvarchar(max)" gives TextBlob,
        // "varchar(100)" gives Choice.
        if (type.StartsWith("nvarchar") || type.StartsWith("varchar"))
        {
            if (type.Contains("max"))
                return SlabPropertyType.TextBlob;
            return SlabPropertyType.Choice;
        }

        // Any decimal precision, such as "decimal(18,2)", maps to Currency.
        if (type.StartsWith("decimal"))
            return SlabPropertyType.Currency;

        // Remaining names must match exactly, so a sized type like "datetime2(7)" falls through to
        // Unknown.
        return type switch
        {
            "bit" => SlabPropertyType.Boolean,
            "real" or "float" => SlabPropertyType.Numeric,
            "date" or "datetime" or "datetime2" => SlabPropertyType.Date,
            "int" or "smallint" or "bigint" or "tinyint" => SlabPropertyType.Numeric,
            "money" or "smallmoney" => SlabPropertyType.Currency,
            "l" => SlabPropertyType.L,
            "text" or "textblob" => SlabPropertyType.TextBlob,
            "text32" => SlabPropertyType.Text32,
            "choice" => SlabPropertyType.Choice,
            "hierarchy" => SlabPropertyType.Hierarchy,
            "number" or "numeric" => SlabPropertyType.Numeric,
            "bool" or "boolean" => SlabPropertyType.Boolean,
            "currency" => SlabPropertyType.Currency,
            "label" => SlabPropertyType.Label,
            _ => SlabPropertyType.Unknown
        };
    }

    #endregion
}
