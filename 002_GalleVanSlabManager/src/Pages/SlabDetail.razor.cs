/*
 * Blazor page that loads one slab in the currently resolved view and shows its image viewer and
 * one editable field per non-internal property. It keeps the slab's values twice: as loaded and as
 * edited. Saving sends only the values that differ and then copies them into the loaded set.
 * Choice columns that share a definition form a hierarchy found by following their Hierarchy
 * links. Each lower level's options are narrowed by the values chosen above it, and editing a
 * level clears lower values that no longer fit. LoadSlab fills the view, columns, choice data and
 * values before any field is rendered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using GalleVan.SlabManager.Components;
using GalleVan.SlabManager.Models;
using GalleVan.SlabManager.Services;

namespace GalleVan.SlabManager.Pages;

/// <summary>
/// Detail page for a single slab, opened by clicking a row in the grid.
/// Shows the slab's images and editable fields, and saves only the changed values.
/// </summary>
[Route("/slab/{SlabId:guid}")]
public class SlabDetail : ComponentBase
{
    /// <summary>
    /// Bound from the route; used to fetch and update the slab and passed to the image viewer.
    /// </summary>
    [Parameter] public Guid SlabId { get; set; }

    /// <summary>
    /// When set, the whole page is replaced by an error box with a Retry button, even if _loaded is
    /// true.
    /// </summary>
    private string? _error;
    private bool _loaded;
    private bool _saving;
    private string? _saveMessage;
    private bool _saveError;
    /// <summary>
    /// Page title and heading; the title falls back to "Slab Detail" while this is null.
    /// </summary>
    private string? _identity;

    /// <summary>
    /// Replaced in LoadSlab by the resolved view, and reused by Save so the update targets the same
    /// view the values were read from.
    /// </summary>
    private string _currentView = "dbo.Slabs";
    private List<ColumnDef> _columns = new();
    /// <summary>
    /// Baseline for change detection; it is updated only after a successful save.
    /// </summary>
    private Dictionary<string, object?> _original = new();
    private Dictionary<string, object?> _current = new();
    /// <summary>
    /// Keyed by column name, while _hierarchyPaths is keyed by choice definition id and is filled
    /// only for groups treated as hierarchies.
    /// </summary>
    private readonly Dictionary<string, List<ChoiceOptionDto>> _choiceCache = new();
    private readonly Dictionary<Guid, List<ChoicePathDto>> _hierarchyPaths = new();

    [Inject] private NavigationManager Nav { get; set; } = null!;
    [Inject] private SchemaCache Schema { get; set; } = null!;
    [Inject] private SlabApiClient Api { get; set; } = null!;

    /// <summary>
    /// Compares each edited key with the baseline through ValuesEqual; a key missing from _original
    /// counts as null.
    /// </summary>
    private bool IsDirty => _current.Any(kv => !ValuesEqual(_original.GetValueOrDefault(kv.Key), kv.Value));

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, _identity ?? "Slab Detail")));
        builder.CloseComponent();

        // Error takes precedence over loading, so a failed load never shows stale fields.
        if (_error != null)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "detail-error");
            builder.AddMarkupContent(5, "<strong>Error:</strong> ");
            builder.AddContent(6, _error);
            builder.AddMarkupContent(7, "<br>");
            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Retry)));
            builder.AddContent(10, "Retry");
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        if (!_loaded)
        {
            builder.AddMarkupContent(11, "<div class=\"detail-loading\"><p>Loading slab...</p></div>");
            return;
        }

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "detail-page");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "detail-topbar");
        builder.OpenElement(16, "button");
        builder.AddAttribute(17, "class", "back-btn");
        builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(GoBack)));
        builder.AddContent(19, "← Back");
        builder.CloseElement();
        builder.OpenElement(21, "h1");
        builder.AddContent(22, _identity);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<SlabImageViewer>(24);
        builder.AddComponentParameter(25, "SlabId", SlabId);
        builder.AddComponentParameter(26, "Api", Api);
        builder.CloseComponent();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "detail-actions");
        builder.OpenElement(30, "button");
        builder.AddAttribute(31, "class", "btn btn-primary");
        // The button stays enabled while _saving is true; Save itself ignores a second click.
        builder.AddAttribute(32, "disabled", !IsDirty);
        builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Save)));
        builder.AddContent(34, _saving ? "Saving..." : "Save");
        builder.CloseElement();
        if (_saveMessage != null)
        {
            builder.OpenElement(35, "span");
            builder.AddAttribute(36, "class", "save-message " + (_saveError ? "error" : "success"));
            builder.AddContent(37, _saveMessage);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "fields");
        // Choices are recomputed on every render, so a lower level's list follows the current
        // values of the levels above it.
        foreach (var col in _columns)
        {
            builder.OpenComponent<PropertyField>(41);
            builder.AddComponentParameter(42, "Column", col);
            builder.AddComponentParameter(43, "Value", GetValue(col.Name));
            // The callback captures this iteration's column, so each field writes to its own key.
            builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<object>(this, v => SetValue(col.Name, v)));
            builder.AddComponentParameter(45, "Choices", GetChoicesForColumn(col));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        await LoadSlab();
    }

    /// <summary>
    /// A null slab or any exception leaves _loaded false and sets _error, which the render shows
    /// with a Retry button.
    /// </summary>
    private async Task LoadSlab()
    {
        try
        {
            _error = null;
            _loaded = false;

            // Resolve the active view as the grid does: the preferred view while it is listed,
            // otherwise the first listed view.
            var preferred = await Api.GetPreferenceAsync("SlabGrid.SelectedView");
            _currentView = await Schema.ResolveViewAsync(preferred);

            var defs = await Schema.GetViewPropertiesAsync(_currentView);
            // Internal properties are dropped here, so they get no field and no choice data.
            _columns = defs.Where(p => !p.IsInternal).Select(ColumnDef.FromDefinition).ToList();
            // Choices load before the slab fetch; if the fetch then fails, the page still shows
            // only the error.
            await LoadChoices();

            var slab = await Api.GetSlabAsync(SlabId, _currentView);
            if (slab is null)
            {
                _error = "Slab not found.";
                return;
            }

            // Two separate copies, so edits to _current leave the baseline unchanged.
            _original = new Dictionary<string, object?>(slab);
            _current = new Dictionary<string, object?>(slab);
            _identity = BuildIdentity();
            _loaded = true;
        }
        catch (Exception ex)
        {
            _error = ex.Message;
        }
    }

    /// <summary>
    /// Groups choice columns by definition id. A group with several columns, or with any column
    /// that names a Hierarchy parent, gets the full path list and an unfiltered option list per
    /// reachable level. Group columns that cannot be reached from the root get no cache entry. A
    /// lone plain choice column gets a flat list instead.
    /// </summary>
    private async Task LoadChoices()
    {
        _choiceCache.Clear();
        _hierarchyPaths.Clear();

        var choiceGroups = _columns.Where(c => c.IsChoice)
            .GroupBy(c => c.DefinitionId)
            .ToList();

        foreach (var group in choiceGroups)
        {
            var cols = group.ToList();

            if (cols.Count > 1 || cols.Any(c => c.Hierarchy != null))
            {
                var paths = await Schema.GetChoicePathsAsync(group.Key);
                _hierarchyPaths[group.Key] = paths;

                var levels = ComputeHierarchyLevels(cols);
                foreach (var col in cols)
                {
                    if (levels.TryGetValue(col.Name, out var level))
                        _choiceCache[col.Name] = DeriveChoicesAtLevel(paths, level);
                }
            }
            else
            {
                var choices = await Schema.GetChoicesAsync(group.Key);
                _choiceCache[cols[0].Name] = choices;
            }
        }
    }

    // InventoryID · Material · Name.
    private string BuildIdentity()
    {
        var inv = GetStringValue("InventoryID") ?? "?";
        var material = GetStringValue("Material") ?? "";
        var name = GetStringValue("Name") ?? "";

        var parts = new List<string> { inv };
        if (!string.IsNullOrEmpty(material)) parts.Add(material);
        if (!string.IsNullOrEmpty(name)) parts.Add(name);
        return string.Join(" · ", parts);
    }

    private object? GetValue(string name) => _current.GetValueOrDefault(name);

    /// <summary>
    /// Any edit clears the last save message. For a choice column, lower hierarchy values are
    /// checked before the re-render.
    /// </summary>
    private void SetValue(string name, object? value)
    {
        _current[name] = value;
        _saveMessage = null;

        var col = _columns?.FirstOrDefault(c => c.Name == name);
        if (col != null && col.IsChoice)
            CascadeHierarchyChange(col, value?.ToString());

        // PropertyField's `Value` parameter wouldn't re-render us — it's a plain parameter, not cascading state.
        StateHasChanged();
    }

    private string? GetStringValue(string name)
    {
        // Missing keys and null values both return null.
        if (!_current.TryGetValue(name, out var v) || v is null) return null;

        // JSON strings are unwrapped without quotes; other JSON kinds use their raw text.
        if (v is System.Text.Json.JsonElement je)
            return je.ValueKind == System.Text.Json.JsonValueKind.String ? je.GetString() : je.ToString();

        return v.ToString();
    }

    /// <summary>
    /// A hierarchy column below the root filters the path list by each ancestor's current value at
    /// that ancestor's level, case-insensitively. Ancestors with empty values are skipped, so an
    /// unset parent leaves that level unfiltered. The root, plain columns and columns missing from
    /// the level map use the cached list.
    /// </summary>
    private List<ChoiceOptionDto> GetChoicesForColumn(ColumnDef col)
    {
        if (!col.IsChoice) return new List<ChoiceOptionDto>();

        if (col.Hierarchy != null && _hierarchyPaths.TryGetValue(col.DefinitionId, out var paths))
        {
            var allCols = _columns.Where(c => c.DefinitionId == col.DefinitionId && c.IsChoice).ToList();
            var levels = ComputeHierarchyLevels(allCols);
            if (levels.TryGetValue(col.Name, out var myLevel) && myLevel > 0)
            {
                var filtered = paths.AsEnumerable();
                foreach (var ancestor in allCols)
                {
                    if (!levels.TryGetValue(ancestor.Name, out var ancestorLevel) || ancestorLevel >= myLevel)
                        continue;

                    var ancestorVal = GetStringValue(ancestor.Name);
                    if (string.IsNullOrEmpty(ancestorVal)) continue;

                    // The Where clauses are chained lazily; each captures its own loop variables,
                    // so every ancestor's filter applies when the list is built.
                    filtered = filtered.Where(p => p.Levels.Count > ancestorLevel
                        && string.Equals(p.Levels[ancestorLevel].Value, ancestorVal, StringComparison.OrdinalIgnoreCase));
                }

                return filtered
                    .Where(p => p.Levels.Count > myLevel)
                    .Select(p => p.Levels[myLevel])
                    .DistinctBy(l => l.Value)
                    .OrderBy(l => l.Ordinal)
                    .Select(l => new ChoiceOptionDto(l.ChoiceId, l.Value, null, l.Ordinal, null))
                    .ToList();
            }
        }

        return _choiceCache.TryGetValue(col.Name, out var choices) ? choices : new List<ChoiceOptionDto>();
    }

    /// <summary>
    /// Clears lower-level values that no path allows together with the new value. For example, with
    /// levels A0, B1 and C2, setting A to "x" keeps B = "y" only if some path has "x" at level 0
    /// and "y" at level 1. Lower values are checked only against the edited level, not against each
    /// other. An empty new value leaves no surviving paths, so every non-empty lower value is
    /// cleared.
    /// </summary>
    private void CascadeHierarchyChange(ColumnDef editedCol, string? newValue)
    {
        if (!_hierarchyPaths.TryGetValue(editedCol.DefinitionId, out var paths))
            return;

        var allCols = _columns.Where(c => c.DefinitionId == editedCol.DefinitionId && c.IsChoice).ToList();
        var levels = ComputeHierarchyLevels(allCols);

        if (!levels.TryGetValue(editedCol.Name, out var editedLevel))
            return;

        var surviving = string.IsNullOrEmpty(newValue)
            ? new List<ChoicePathDto>()
            : paths.Where(p => p.Levels.Count > editedLevel
                && string.Equals(p.Levels[editedLevel].Value, newValue, StringComparison.OrdinalIgnoreCase))
                .ToList();

        foreach (var lower in allCols)
        {
            if (!levels.TryGetValue(lower.Name, out var lowerLevel) || lowerLevel <= editedLevel)
                continue;

            var currentVal = GetStringValue(lower.Name);
            if (string.IsNullOrEmpty(currentVal)) continue;

            var stillValid = surviving.Any(p => p.Levels.Count > lowerLevel
                && string.Equals(p.Levels[lowerLevel].Value, currentVal, StringComparison.OrdinalIgnoreCase));

            if (!stillValid)
                _current[lower.Name] = null;
        }
    }

    private async Task Save()
    {
        // Guards against re-entry from double clicks; the early StateHasChanged shows "Saving..."
        // before the await.
        if (!IsDirty || _saving) return;

        _saving = true;
        _saveMessage = null;
        _saveError = false;
        StateHasChanged();

        try
        {
            // The diff is rebuilt here with the same comparison IsDirty uses.
            var changed = new Dictionary<string, object?>();
            foreach (var kv in _current)
            {
                if (!ValuesEqual(_original.GetValueOrDefault(kv.Key), kv.Value))
                    changed[kv.Key] = kv.Value;
            }

            if (changed.Count > 0)
            {
                await Api.UpdateSlabAsync(SlabId, changed, _currentView);
                // Copies the sent values into the baseline only after the update succeeds, which
                // makes IsDirty false again.
                foreach (var kv in changed)
                    _original[kv.Key] = kv.Value;
                _identity = BuildIdentity();
                _saveMessage = "Saved.";
            }
        }
        catch (Exception ex)
        {
            // On failure the baseline is untouched, so the page stays dirty and Save can be
            // pressed again.
            _saveMessage = $"Save failed: {ex.Message}";
            _saveError = true;
        }
        finally
        {
            _saving = false;
        }
    }

    private void GoBack() => Nav.NavigateTo("/slabs");

    private async Task Retry()
    {
        await LoadSlab();
        // Re-renders after the reload so the error, loading or loaded state is shown.
        StateHasChanged();
    }

    // Avoids false "dirty" from type mismatches — e.g. _original["Thickness"] is a string
    // from JSON but _current["Thickness"] becomes a double after TelerikNumericTextBox directive binding.
    private static bool ValuesEqual(object? a, object? b)
    {
        // Both null counts as equal; exactly one null counts as changed.
        if (a is null && b is null) return true;
        if (a is null || b is null) return false;

        var sa = Stringify(a);
        var sb = Stringify(b);
        return string.Equals(sa, sb, StringComparison.Ordinal);
    }

    // "R" round-trip format preserves full double precision ("2.75" stays "2.75", not "2.7500000000000001").
    private static string? Stringify(object? value)
    {
        // Numbers of any source go through double with "R", and booleans become "True" or "False".
        // A JSON 2.5, a double 2.5 and a decimal 2.5m therefore all compare as "2.5".
        if (value is null) return null;

        if (value is System.Text.Json.JsonElement je)
        {
            return je.ValueKind switch
            {
                System.Text.Json.JsonValueKind.String => je.GetString(),
                System.Text.Json.JsonValueKind.Number => je.GetDouble().ToString("R"),
                System.Text.Json.JsonValueKind.True => "True",
                System.Text.Json.JsonValueKind.False => "False",
                System.Text.Json.JsonValueKind.Null => null,
                _ => je.ToString()
            };
        }

        if (value is double d) return d.ToString("R");
        if (value is decimal m) return ((double)m).ToString("R");
        if (value is bool b) return b ? "True" : "False";

        return value.ToString();
    }

    // Shared by GetChoicesForColumn and CascadeHierarchyChange. Walks the Hierarchy chain
    // from the root (level 0) down. Columns not reached from the root are not in the map.
    private static Dictionary<string, int> ComputeHierarchyLevels(List<ColumnDef> cols)
    {
        var result = new Dictionary<string, int>();

        var root = cols.FirstOrDefault(c => c.Hierarchy == null);
        if (root == null) return result;

        result[root.Name] = 0;
        var current = root.Name;
        var level = 1;

        while (true)
        {
            var child = cols.FirstOrDefault(c => c.Hierarchy == current);
            if (child == null) break;

            result[child.Name] = level++;
            current = child.Name;
        }

        return result;
    }

    /// <summary>
    /// The unfiltered option list for one level, built the same way as the filtered list in
    /// GetChoicesForColumn; paths too short for the level are skipped.
    /// </summary>
    private static List<ChoiceOptionDto> DeriveChoicesAtLevel(List<ChoicePathDto> paths, int level)
    {
        return paths
            .Where(p => p.Levels.Count > level)
            .Select(p => p.Levels[level])
            .DistinctBy(l => l.Value)
            .OrderBy(l => l.Ordinal)
            .Select(l => new ChoiceOptionDto(l.ChoiceId, l.Value, null, l.Ordinal, null))
            .ToList();
    }
}
