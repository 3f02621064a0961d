/*
 * Memoizes schema lookups from SlabApiClient. Views and all properties sit in nullable fields
 * filled on first use, while per-view properties, choices and choice paths sit in dictionaries
 * keyed by view name or definition id. Each getter returns the cached list instance itself, so
 * callers share it. A lookup whose API call throws stores nothing and is retried on the next call,
 * and Clear drops everything.
 */
using GalleVan.SlabManager.Models;

namespace GalleVan.SlabManager.Services;

/// <summary>
/// Caches schema metadata (properties, views, choices) for the session.
/// Populated once on first request, cleared on reconnect.
/// </summary>
public class SchemaCache
{
    private readonly SlabApiClient _api;

    private List<string>? _views;
    private List<PropertyDefinitionDto>? _allProperties;
    private readonly Dictionary<string, List<PropertyDefinitionDto>> _viewProperties = new();
    private readonly Dictionary<Guid, List<ChoiceOptionDto>> _choices = new();
    private readonly Dictionary<Guid, List<ChoicePathDto>> _hierarchyPaths = new();

    public SchemaCache(SlabApiClient api) => _api = api;

    public async Task<List<string>> GetViewsAsync()
    {
        _views ??= await _api.GetViewsAsync();
        return _views;
    }

    /// <summary>The saved view while it is listed, otherwise the first listed view or "dbo.Slabs".</summary>
    public async Task<string> ResolveViewAsync(string? savedView)
    {
        var views = await GetViewsAsync();
        // The match is case-sensitive. With views [dbo.A, dbo.B], a saved dbo.B is kept, dbo.X or
        // dbo.b gives dbo.A, and an empty list gives dbo.Slabs.
        return string.IsNullOrEmpty(savedView) || !views.Contains(savedView)
            ? views.FirstOrDefault() ?? "dbo.Slabs"
            : savedView;
    }

    public async Task<List<PropertyDefinitionDto>> GetAllPropertiesAsync()
    {
        _allProperties ??= await _api.GetPropertiesAsync();
        return _allProperties;
    }

    public async Task<List<PropertyDefinitionDto>> GetViewPropertiesAsync(string view)
    {
        if (!_viewProperties.TryGetValue(view, out var cached))
        {
            // Caches the expanded form, with hierarchy levels split out, under the plain view
            // name.
            cached = await _api.GetExpandedViewPropertiesAsync(view);
            _viewProperties[view] = cached;
        }
        return cached;
    }

    public async Task<List<ChoiceOptionDto>> GetChoicesAsync(Guid definitionId)
    {
        if (!_choices.TryGetValue(definitionId, out var cached))
        {
            // Only the unfiltered choice list is cached, since no parent choice id is passed.
            cached = await _api.GetChoicesAsync(definitionId);
            _choices[definitionId] = cached;
        }
        return cached;
    }

    public async Task<List<ChoicePathDto>> GetChoicePathsAsync(Guid definitionId)
    {
        if (!_hierarchyPaths.TryGetValue(definitionId, out var cached))
        {
            cached = await _api.GetChoicePathsAsync(definitionId);
            _hierarchyPaths[definitionId] = cached;
        }
        return cached;
    }

    /// <summary>Clear all cached data (call on reconnect / profile switch).</summary>
    public void Clear()
    {
        _views = null;
        _allProperties = null;
        _viewProperties.Clear();
        _choices.Clear();
        _hierarchyPaths.Clear();
    }
}
