/*
 * Shows slabs in a paged, sortable, in-cell-editable Telerik grid whose columns come from the
 * selected schema view. OnInitializedAsync resolves the view, loads column definitions and choice
 * lists into the caches, then sets _initialized so BuildRenderTree draws the grid. Every grid read
 * builds one request from the quick-search text, the grid's column filters and the active filter
 * chips. Each cell edit sends the edited field plus any descendant fields cleared by a hierarchy
 * change. Grid state is parked in GridStateService on Dispose and applied after the next render if
 * the view still matches.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using GalleVan.SlabManager.Components;
using GalleVan.SlabManager.Models;
using GalleVan.SlabManager.Services;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource;

namespace GalleVan.SlabManager.Pages;

/// <summary>
/// The page answers on both routes. IDisposable is implemented so Dispose can hand the grid state
/// to GridStateService before the component goes away.
/// </summary>
[Route("/")]
[Route("/slabs")]
public class SlabGrid : ComponentBase, IDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = default!;
    /// <summary>
    /// Shared picker state. IsPickerMode swaps the first column for checkboxes and adds the footer,
    /// and SelectedIds keeps picks across grid pages and re-reads.
    /// </summary>
    [Inject] private PickerModeService PickerMode { get; set; } = default!;
    /// <summary>
    /// Carries SavedState and SavedView between instances of this page. Dispose writes them and
    /// OnAfterRenderAsync consumes them once.
    /// </summary>
    [Inject] private GridStateService GridState { get; set; } = default!;
    [Inject] private NavigationManager Nav { get; set; } = default!;
    [Inject] private SchemaCache Schema { get; set; } = default!;
    [Inject] private SlabApiClient Api { get; set; } = default!;

    /// <summary>
    /// Name of the schema view the grid shows. It stays empty until initialization resolves it, and
    /// it is passed on every query, update and preference write.
    /// </summary>
    private string _selectedView = "";
    /// <summary>
    /// Raw comma-separated search text. GetSearchTerms (ranking) and BuildFilter (filtering) each
    /// split it again on every read.
    /// </summary>
    private string _searchText = "";
    /// <summary>
    /// Filled by the component reference capture, so it is null before the first render; callers
    /// guard with null checks or the null-conditional operator.
    /// </summary>
    private TelerikGrid<Dictionary<string, object?>>? _grid;
    private FilterChips? _filterChips;
    /// <summary>
    /// Null until LoadColumnsForView runs. While null, BuildGridColumns renders only the leading
    /// checkbox or link column.
    /// </summary>
    private List<ColumnDef>? _columns;
    /// <summary>
    /// Choice options keyed by column name and rebuilt on every view load. A missing or empty entry
    /// makes a choice column render as a plain column.
    /// </summary>
    private readonly Dictionary<string, List<ChoiceOptionDto>> _choiceCache = new();
    /// <summary>
    /// Full choice paths keyed by DefinitionId, filled only for linked (hierarchy) groups. Editor
    /// narrowing, cascade clearing and menu disambiguation all read them.
    /// </summary>
    private readonly Dictionary<Guid, List<ChoicePathDto>> _hierarchyPaths = new();
    /// <summary>
    /// Descendant columns cleared by the latest OnChoiceValueChanged. They wait here until
    /// OnGridUpdate sends them with the edited field and then empties the map.
    /// </summary>
    private readonly Dictionary<string, object?> _pendingCascade = new();
    private string? _error;
    private bool _initialized;
    /// <summary>
    /// Drives the Pin button. It is updated from grid filter changes, from a restored state, and
    /// reset when filters are pinned or the view changes.
    /// </summary>
    private bool _hasActiveGridFilters;
    /// <summary>
    /// Set during initialization when a saved state belongs to this view. It is consumed once after
    /// render, because the grid reference only exists then.
    /// </summary>
    private bool _restoreGridState;

    // Search middleware: fields the quick-search bar covers.
    private static readonly string[] _searchFields = ["InventoryID", "Name", "Material"];

    /// <summary>
    /// Renders one of three states: the error box, the loading placeholder or the full page. The
    /// error check comes first, so a failed query or update after initialization also replaces the
    /// whole page.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(builder2 => builder2.AddContent(2, "Slab Manager")));
        builder.CloseComponent();

        if (_error is not null)
        {
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "style", "background:#fee;border:1px solid #c00;padding:16px;margin:8px;border-radius:4px;font-family:monospace");
            builder.AddMarkupContent(5, "<strong>Error:</strong> ");
            builder.AddContent(6, _error);
            builder.AddMarkupContent(7, "\r\n        <br>\r\n        ");
            builder.OpenElement(8, "button");
            // Retry re-runs initialization from scratch; see Retry.
            builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Retry));
            builder.AddAttribute(10, "style", "margin-top:8px");
            builder.AddContent(11, "Retry");
            builder.CloseElement();
            builder.CloseElement();
            return;
        }

        // Until initialization finishes, the grid is not created, so OnRead cannot fire against
        // unknown columns.
        if (!_initialized)
        {
            builder.AddMarkupContent(12, "<div style=\"display:flex;align-items:center;justify-content:center;height:50vh\"><p>Connecting to GalleVan...</p></div>");
            return;
        }

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "slab-grid-page");

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "toolbar");
        // Two-way binding: the selector reports a new view through SelectedViewChanged, and
        // OnViewChanged reloads the columns and resets the grid.
        builder.OpenComponent<ViewSelector>(17);
        builder.AddComponentParameter(18, "SelectedView", _selectedView);
        builder.AddComponentParameter(19, "SelectedViewChanged", EventCallback.Factory.Create<string>(this, OnViewChanged));
        builder.CloseComponent();
        builder.AddMarkupContent(20, "\r\n        ");
        // Each change of the search text triggers a grid rebind through OnSearchChanged.
        builder.OpenComponent<QuickSearch>(21);
        builder.AddComponentParameter(22, "SearchText", _searchText);
        builder.AddComponentParameter(23, "SearchTextChanged", EventCallback.Factory.Create<string>(this, OnSearchChanged));
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(24, "\r\n    ");

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "filter-chips-bar");
        builder.OpenComponent<FilterChips>(27);
        // Chips are read at query time through GetActiveFilters, so a chip change only needs a
        // rebind.
        builder.AddComponentParameter(28, "OnFiltersChanged", EventCallback.Factory.Create(this, OnFilterChipsChanged));
        builder.AddComponentReferenceCapture(29, value => _filterChips = (FilterChips)value);
        builder.CloseComponent();
        // The Pin button only shows when at least one grid filter has a value or uses a null
        // operator; see HasActiveFilters.
        if (_hasActiveGridFilters)
        {
            builder.OpenElement(30, "button");
            builder.AddAttribute(31, "class", "filter-chip pin-chip");
            builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PinGridFilters));
            builder.AddAttribute(33, "title", "Pin current grid filters as a saved chip");
            builder.AddMarkupContent(34, "\r\n                📌 Pin\r\n            ");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(35, "\r\n\r\n    ");

        // Rows are dictionaries keyed by column name. OnRead loads each page from the API instead
        // of giving the grid a full data set.
        builder.OpenComponent<TelerikGrid<Dictionary<string, object?>>>(36);
        builder.AddComponentParameter(37, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, OnGridRead));
        builder.AddComponentParameter(38, "OnStateChanged",
            EventCallback.Factory.Create<GridStateEventArgs<Dictionary<string, object?>>>(this, args => OnGridStateChanged(args)));
        // In-cell editing: each committed cell edit raises OnUpdate with args.Field naming the
        // single edited column.
        builder.AddComponentParameter(39, "EditMode", GridEditMode.Incell);
        builder.AddComponentParameter(40, "OnUpdate", EventCallback.Factory.Create<GridCommandEventArgs>(this, OnGridUpdate));
        builder.AddComponentParameter(41, "Pageable", true);
        builder.AddComponentParameter(42, "Sortable", true);
        builder.AddComponentParameter(43, "FilterMode", GridFilterMode.FilterMenu);
        builder.AddComponentParameter(44, "PageSize", 50);
        builder.AddComponentParameter(45, "Size", "sm");
        builder.AddComponentParameter(46, "Height", "100%");
        // Columns are rebuilt from _columns on every render, so loading another view reshapes the
        // grid without recreating it.
        builder.AddComponentParameter(47, "GridColumns", (RenderFragment)(builder2 => BuildGridColumns(builder2)));
        // Sequence numbers 48–140 are used inside the column fragment, so the capture continues at
        // 141 to keep every frame's sequence distinct.
        builder.AddComponentReferenceCapture(141, value => _grid = (TelerikGrid<Dictionary<string, object?>>)value);
        builder.CloseComponent();

        // The picker footer shows the live selection count, and Confirm stays disabled while
        // nothing is selected.
        if (PickerMode.IsPickerMode)
        {
            builder.OpenElement(142, "div");
            builder.AddAttribute(143, "class", "picker-footer");
            builder.OpenElement(144, "span");
            builder.AddContent(145, PickerMode.SelectedIds.Count);
            builder.AddContent(146, " slab(s) selected");
            builder.CloseElement();
            builder.AddMarkupContent(147, "\r\n            ");
            builder.OpenElement(148, "button");
            builder.AddAttribute(149, "class", "confirm-btn");
            builder.AddAttribute(150, "disabled", PickerMode.SelectedIds.Count == 0);
            builder.AddAttribute(151, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmSelection));
            builder.AddContent(152, "Confirm Selection");
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Emits a leading column (a checkbox in picker mode, otherwise a detail link) and then one
    /// column per ColumnDef. Each definition picks the first matching form: unit-converted numeric,
    /// editable choice, read-only choice, or plain. A choice column whose cache is missing or empty
    /// falls through to the plain form.
    /// </summary>
    private void BuildGridColumns(RenderTreeBuilder builder)
    {
        if (PickerMode.IsPickerMode)
        {
            builder.OpenComponent<GridColumn>(48);
            builder.AddComponentParameter(49, "Width", "48px");
            builder.AddComponentParameter(50, "Filterable", false);
            builder.AddComponentParameter(51, "Sortable", false);
            builder.AddComponentParameter(52, "Editable", false);
            builder.AddComponentParameter(53, "Title", " ");
            builder.AddComponentParameter(54, "Template", (RenderFragment<object>)(context => builder3 =>
            {
                // Rows without a parsable SlabID get an empty cell rather than a checkbox.
                var slabId = ExtractGuid((Dictionary<string, object?>)context, "SlabID");
                if (slabId.HasValue)
                {
                    // The Guid is copied to a local so the change handler captures this row's id.
                    var id = slabId.Value;
                    builder3.OpenElement(55, "input");
                    builder3.AddAttribute(56, "type", "checkbox");
                    builder3.AddAttribute(57, "class", "picker-checkbox");
                    builder3.AddAttribute(58, "checked", PickerMode.IsSelected(id));
                    builder3.AddAttribute(59, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () =>
                    {
                        // Toggle does not re-render this page by itself, so StateHasChanged
                        // refreshes the footer count and button state.
                        PickerMode.Toggle(id);
                        StateHasChanged();
                    }));
                    builder3.CloseElement();
                }
            }));
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<GridColumn>(60);
            builder.AddComponentParameter(61, "Width", "36px");
            builder.AddComponentParameter(62, "Filterable", false);
            builder.AddComponentParameter(63, "Sortable", false);
            builder.AddComponentParameter(64, "Editable", false);
            builder.AddComponentParameter(65, "Title", " ");
            builder.AddComponentParameter(66, "Template", (RenderFragment<object>)(context => builder3 =>
            {
                var slabId = ExtractGuid((Dictionary<string, object?>)context, "SlabID");
                if (slabId.HasValue)
                {
                    var detailUrl = $"/slab/{slabId}";
                    builder3.OpenElement(67, "button");
                    builder3.AddAttribute(68, "class", "detail-link");
                    builder3.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Nav.NavigateTo(detailUrl)));
                    // Stops the click from bubbling to the grid cell, so navigating does not also
                    // act on the row.
                    builder3.AddEventStopPropagationAttribute(70, "onclick", true);
                    builder3.AddContent(71, "➜");
                    builder3.CloseElement();
                }
            }));
            builder.CloseComponent();
        }

        if (_columns is null) return;

        foreach (var col in _columns)
        {
            // Values are stored in storage units. The template shows them formatted in display
            // units, and the editor converts to display units and back.
            if (col.HasUnits)
            {
                builder.OpenComponent<GridColumn>(72);
                builder.AddComponentParameter(73, "Field", col.Name);
                builder.AddComponentParameter(74, "Title", col.DisplayTitle);
                builder.AddComponentParameter(75, "Width", col.Width);
                builder.AddComponentParameter(76, "FieldType", col.FieldType);
                builder.AddComponentParameter(77, "Editable", col.IsEditable);
                builder.AddComponentParameter(78, "Template", (RenderFragment<object>)(context => builder3 =>
                {
                    var row = (Dictionary<string, object?>)context;
                    // FormatNumericValue falls back to the raw text when the cell holds something
                    // non-numeric.
                    builder3.AddContent(79, FormatNumericValue(row, col));
                }));
                builder.AddComponentParameter(80, "EditorTemplate", (RenderFragment<object>)(context => builder3 =>
                {
                    var editItem = (Dictionary<string, object?>)context;
                    var stored = ExtractDouble(editItem, col.Name);
                    // A null stored value stays null, so the numeric box shows empty instead of
                    // zero.
                    double? display = stored.HasValue
                        ? UnitConverter.ToDisplay(stored.Value, col.Name, col.NumericType, col.NumericUnits)
                        : null;
                    var unit = UnitConverter.ResolveUnit(col.NumericType, col.NumericUnits);
                    // Decimal places follow the unit actually resolved for the column, not the
                    // stored precision.
                    var decimals = UnitConverter.GetDecimalPlaces(col.NumericType, unit);

                    builder3.OpenComponent<TelerikNumericTextBox<double?>>(81);
                    builder3.AddComponentParameter(82, "Value", display);
                    builder3.AddComponentParameter(83, "ValueChanged",
                        EventCallback.Factory.Create<double?>(this, v => OnUnitValueChanged(editItem, col, v)));
                    builder3.AddComponentParameter(84, "Decimals", decimals);
                    builder3.AddComponentParameter(85, "Width", "100%");
                    builder3.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else if (col.IsChoice && col.IsEditable && HasCachedChoices(col.Name))
            {
                builder.OpenComponent<GridColumn>(86);
                builder.AddComponentParameter(87, "Field", col.Name);
                builder.AddComponentParameter(88, "Title", col.DisplayTitle);
                builder.AddComponentParameter(89, "Width", col.Width);
                builder.AddComponentParameter(90, "FieldType", col.FieldType);
                builder.AddComponentParameter(91, "Editable", true);
                builder.AddComponentParameter(92, "FilterMenuTemplate", (RenderFragment<FilterMenuTemplateContext>)(context => builder3 =>
                {
                    var filterCtx = context;
                    // Menu labels may carry an ancestor suffix when values repeat; see
                    // GetFilterChoicesForMenu.
                    var menuChoices = GetFilterChoicesForMenu(col);
                    // Pre-selects the values already present in the column's filter descriptor, so
                    // reopening the menu shows the current filter.
                    var selectedValues = GetFilterMenuValues(filterCtx.FilterDescriptor);

                    builder3.OpenElement(93, "div");
                    builder3.AddAttribute(94, "style", "padding: 8px; min-width: 200px;");
                    builder3.OpenComponent<TelerikMultiSelect<ChoiceOptionDto, string>>(95);
                    builder3.AddComponentParameter(96, "Data", menuChoices);
                    builder3.AddComponentParameter(97, "Value", selectedValues);
                    builder3.AddComponentParameter(98, "ValueChanged",
                        EventCallback.Factory.Create<List<string>>(this, v => OnFilterMenuChoicesChanged(v, filterCtx, col.Name)));
                    builder3.AddComponentParameter(99, "TextField", "Display");
                    builder3.AddComponentParameter(100, "ValueField", "Value");
                    builder3.AddComponentParameter(101, "Filterable", true);
                    builder3.AddComponentParameter(102, "AutoClose", false);
                    builder3.AddComponentParameter(103, "Placeholder", "Select values...");
                    builder3.AddComponentParameter(104, "Width", "100%");
                    builder3.CloseComponent();
                    builder3.CloseElement();
                }));
                builder.AddComponentParameter(105, "EditorTemplate", (RenderFragment<object>)(context => builder3 =>
                {
                    var editItem = (Dictionary<string, object?>)context;
                    var currentValue = ExtractString(editItem, col.Name);
                    // Options depend on this row's current ancestor values, so they are computed
                    // each time the editor renders.
                    var options = GetFilteredChoices(col, editItem);

                    builder3.OpenComponent<TelerikComboBox<ChoiceOptionDto, string>>(106);
                    builder3.AddComponentParameter(107, "Data", options);
                    builder3.AddComponentParameter(108, "Value", currentValue);
                    builder3.AddComponentParameter(109, "ValueChanged",
                        EventCallback.Factory.Create<string>(this, v => OnChoiceValueChanged(editItem, col, v)));
                    builder3.AddComponentParameter(110, "TextField", "Display");
                    builder3.AddComponentParameter(111, "ValueField", "Value");
                    builder3.AddComponentParameter(112, "Filterable", true);
                    builder3.AddComponentParameter(113, "ClearButton", true);
                    builder3.AddComponentParameter(114, "Placeholder", "Select...");
                    builder3.AddComponentParameter(115, "Width", "100%");
                    builder3.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else if (col.IsChoice && HasCachedChoices(col.Name))
            {
                builder.OpenComponent<GridColumn>(116);
                builder.AddComponentParameter(117, "Field", col.Name);
                builder.AddComponentParameter(118, "Title", col.DisplayTitle);
                builder.AddComponentParameter(119, "Width", col.Width);
                builder.AddComponentParameter(120, "FieldType", col.FieldType);
                builder.AddComponentParameter(121, "Editable", false);
                builder.AddComponentParameter(122, "FilterMenuTemplate", (RenderFragment<FilterMenuTemplateContext>)(context => builder3 =>
                {
                    var filterCtx = context;
                    var menuChoices = GetFilterChoicesForMenu(col);
                    var selectedValues = GetFilterMenuValues(filterCtx.FilterDescriptor);

                    builder3.OpenElement(123, "div");
                    builder3.AddAttribute(124, "style", "padding: 8px; min-width: 200px;");
                    builder3.OpenComponent<TelerikMultiSelect<ChoiceOptionDto, string>>(125);
                    builder3.AddComponentParameter(126, "Data", menuChoices);
                    builder3.AddComponentParameter(127, "Value", selectedValues);
                    builder3.AddComponentParameter(128, "ValueChanged",
                        EventCallback.Factory.Create<List<string>>(this, v => OnFilterMenuChoicesChanged(v, filterCtx, col.Name)));
                    builder3.AddComponentParameter(129, "TextField", "Display");
                    builder3.AddComponentParameter(130, "ValueField", "Value");
                    builder3.AddComponentParameter(131, "Filterable", true);
                    builder3.AddComponentParameter(132, "AutoClose", false);
                    builder3.AddComponentParameter(133, "Placeholder", "Select values...");
                    builder3.AddComponentParameter(134, "Width", "100%");
                    builder3.CloseComponent();
                    builder3.CloseElement();
                }));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<GridColumn>(135);
                builder.AddComponentParameter(136, "Field", col.Name);
                builder.AddComponentParameter(137, "Title", col.DisplayTitle);
                builder.AddComponentParameter(138, "Width", col.Width);
                builder.AddComponentParameter(139, "FieldType", col.FieldType);
                builder.AddComponentParameter(140, "Editable", col.IsEditable);
                builder.CloseComponent();
            }
        }
    }

    /// <summary>
    /// The order matters: the picker query must be read before choosing a view, because ForcedView
    /// overrides the saved preference, and columns need the resolved view. Any exception sets
    /// _error and leaves _initialized false, so the error box renders instead of the grid.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            // Check for picker mode via query string (the layout has read it already)
            PickerMode.ReadQuery(Nav.Uri);

            // The null-coalescing operator short-circuits, so the preference is only fetched when
            // no view is forced.
            var savedView = PickerMode.ForcedView
                ?? await Api.GetPreferenceAsync("SlabGrid.SelectedView");

            // The saved or forced name goes through ResolveViewAsync, and its result is what every
            // later call uses.
            _selectedView = await Schema.ResolveViewAsync(savedView);

            await LoadColumnsForView(_selectedView);

            // A saved state is only reused for the same view, compared ordinally, because its
            // filters and sorts name that view's columns.
            if (GridState.SavedState is not null && string.Equals(GridState.SavedView, _selectedView, StringComparison.Ordinal))
            {
                _restoreGridState = true;
                // Restored filters can be pinned, as ones set in the grid can.
                _hasActiveGridFilters = HasActiveFilters(GridState.SavedState.FilterDescriptors);
            }

            _initialized = true;
        }
        catch (Exception ex)
        {
            // The message shows the exception type name followed by its message; the full
            // exception goes to the console.
            _error = $"{ex.GetType().Name}: {ex.Message}";
            Console.WriteLine($"SlabGrid init failed: {ex}");
        }
    }

    /// <summary>
    /// Runs after every render but acts once: the flag and the service fields are cleared before
    /// the await, so renders that happen while SetStateAsync runs cannot apply the same state
    /// twice.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_restoreGridState && _grid is not null && GridState.SavedState is not null)
        {
            _restoreGridState = false;
            var state = GridState.SavedState;
            GridState.SavedState = null;
            GridState.SavedView = null;
            await _grid.SetStateAsync(state);
        }
    }

    /// <summary>
    /// Keeps the grid's state and view so a later instance of this page can restore them. If the
    /// grid never rendered, whatever was already saved is left untouched.
    /// </summary>
    public void Dispose()
    {
        if (_grid is not null)
        {
            GridState.SavedState = _grid.GetState();
            GridState.SavedView = _selectedView;
        }
    }

    /// <summary>
    /// Accepts a JSON string element holding a GUID, a Guid, or any value whose ToString parses as
    /// a GUID. A missing key, null or unparsable value gives null. A non-string JSON element falls
    /// through to its ToString text.
    /// </summary>
    private static Guid? ExtractGuid(Dictionary<string, object?> item, string fieldName)
    {
        if (!item.TryGetValue(fieldName, out var val) || val is null)
            return null;
        if (val is System.Text.Json.JsonElement je && je.ValueKind == System.Text.Json.JsonValueKind.String &&
            Guid.TryParse(je.GetString(), out var parsed))
            return parsed;
        if (val is Guid g) return g;
        if (Guid.TryParse(val.ToString(), out var fallback)) return fallback;
        return null;
    }

    /// <summary>
    /// Clears the schema cache so initialization refetches everything. Setting _initialized false
    /// shows the loading text while OnInitializedAsync is called directly, and StateHasChanged then
    /// renders the outcome.
    /// </summary>
    private async Task Retry()
    {
        _error = null;
        _initialized = false;
        Schema.Clear();
        await OnInitializedAsync();
        StateHasChanged();
    }

    /// <summary>
    /// Drops internal properties, then rebuilds both choice caches. Choice columns are grouped by
    /// DefinitionId: a group with more than one column, or with any column that names a Hierarchy
    /// parent, is treated as linked and gets its options from the full path tree. Any other group
    /// gets a flat list.
    /// </summary>
    private async Task LoadColumnsForView(string view)
    {
        var defs = await Schema.GetViewPropertiesAsync(view);
        _columns = defs.Where(p => !p.IsInternal)
            .Select(ColumnDef.FromDefinition)
            .ToList();

        _choiceCache.Clear();
        _hierarchyPaths.Clear();

        // Group choice columns by DefinitionId to detect linked (hierarchy) groups
        var choiceCols = _columns.Where(c => c.IsChoice).ToList();
        var groups = choiceCols.GroupBy(c => c.DefinitionId);

        foreach (var group in groups)
        {
            var cols = group.ToList();
            if (cols.Count > 1 || cols.Any(c => c.Hierarchy is not null))
            {
                // Linked group — fetch full path tree and derive per-column choices
                var paths = await Schema.GetChoicePathsAsync(group.Key);
                _hierarchyPaths[group.Key] = paths;

                // Only columns reachable along the parent chain from the root get a level. Others
                // receive no cache entry and render as plain columns.
                var levels = ComputeHierarchyLevels(cols);
                foreach (var col in cols)
                {
                    if (levels.TryGetValue(col.Name, out var lvl))
                        _choiceCache[col.Name] = DeriveChoicesAtLevel(paths, lvl);
                }
            }
            else
            {
                var choices = await Schema.GetChoicesAsync(group.Key);
                // A single unlinked column gets the flat list; its entry in _hierarchyPaths stays
                // absent.
                _choiceCache[cols[0].Name] = choices;
            }
        }
    }

    /// <summary>
    /// Translates the grid's paging, sorting and filters into one API request. For example, page 3
    /// with 50 rows per page gives Skip = (3 - 1) * 50 = 100 and Take = 50. On failure, Data and
    /// Total are left unset and _error switches the page to the error box.
    /// </summary>
    private async Task OnGridRead(GridReadEventArgs args)
    {
        try
        {
            // Search terms are sent separately as ranking terms, while BuildFilter independently
            // turns the same text into a filter.
            var rankingTerms = GetSearchTerms();

            var request = new SlabQueryRequestDto
            {
                Skip = (args.Request.Page - 1) * args.Request.PageSize,
                Take = args.Request.PageSize,
                Filter = BuildFilter(args.Request),
                SortBy = BuildSort(args.Request),
                RankingTerms = rankingTerms
            };

            var response = await Api.QuerySlabsAsync(request, _selectedView);

            args.Data = response.Data;
            args.Total = response.Total;
        }
        catch (Exception ex)
        {
            _error = $"Query failed: {ex.Message}";
            Console.WriteLine($"Grid read failed: {ex}");
        }
    }

    /// <summary>
    /// Sends only the edited field plus any cascaded clears, not the whole row. A row without
    /// SlabID is ignored. An unparsable id or a missing field makes Guid.Parse or the indexer
    /// throw, which lands in the catch.
    /// </summary>
    private async Task OnGridUpdate(GridCommandEventArgs args)
    {
        try
        {
            var changed = (Dictionary<string, object?>)args.Item;
            if (changed.TryGetValue("SlabID", out var idObj) && idObj is not null)
            {
                var slabId = Guid.Parse(idObj.ToString()!);
                var fieldName = args.Field;
                var val = changed[fieldName];

                // Unwrap JSON values before sending
                var raw = val is JsonElement je ? ConvertJsonElement(je) : val;

                // Include any cascade clears from hierarchy parent change
                var propValues = new Dictionary<string, object?> { [fieldName] = raw };
                // Cascaded clears from the last choice edit are merged in, so descendants cleared
                // in the row are also cleared on the server.
                foreach (var (key, cleared) in _pendingCascade)
                    propValues[key] = cleared;
                // Emptied after copying so the next update does not resend these clears.
                _pendingCascade.Clear();

                await Api.UpdateSlabAsync(slabId, propValues, _selectedView);
            }
        }
        catch (Exception ex)
        {
            // A failed save replaces the page with the error box on the next render.
            _error = $"Update failed: {ex.Message}";
            Console.WriteLine($"Update failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Accepts a Guid, a JSON element that holds a GUID string, or a parsable string. Anything else
    /// yields Guid.Empty and false.
    /// </summary>
    private static bool TryParseGuid(object? value, out Guid result)
    {
        if (value is Guid g) { result = g; return true; }
        if (value is JsonElement je)
        {
            if (je.TryGetGuid(out result)) return true;
        }
        if (value is string s && Guid.TryParse(s, out result)) return true;
        result = default;
        return false;
    }

    /// <summary>
    /// Integral JSON numbers become decimal through Int64, for example 12 becomes 12m, and
    /// fractional ones go through GetDecimal, so 1.5 becomes 1.5m. Arrays and objects are passed on
    /// as their raw JSON text.
    /// </summary>
    private static object? ConvertJsonElement(JsonElement je) =>
        je.ValueKind switch
        {
            JsonValueKind.String => je.GetString(),
            JsonValueKind.Number => je.TryGetInt64(out var l)
                ? (decimal)l : je.GetDecimal(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            JsonValueKind.Null => null,
            _ => je.GetRawText()
        };

    /// <summary>
    /// The preference is saved before the columns reload, so the choice persists even if loading
    /// fails. Old filters and sorts name the previous view's columns, so the grid state is reset.
    /// </summary>
    private async Task OnViewChanged(string newView)
    {
        _selectedView = newView;
        await Api.SetPreferenceAsync("SlabGrid.SelectedView", newView);
        await LoadColumnsForView(newView);
        // Filters and sorts name the old view's columns, so the grid starts over.
        _hasActiveGridFilters = false;
        if (_grid is not null) await _grid.SetStateAsync(null);
    }

    /// <summary>
    /// Rebind makes the grid call OnGridRead again, which reads the new _searchText.
    /// </summary>
    private void OnSearchChanged(string newSearch)
    {
        _searchText = newSearch;
        _grid?.Rebind();
    }

    private void OnFilterChipsChanged()
    {
        _grid?.Rebind();
    }

    /// <summary>
    /// Only filter changes matter here; sorting, paging and other state changes leave the Pin
    /// button alone.
    /// </summary>
    private void OnGridStateChanged(Telerik.Blazor.Components.GridStateEventArgs<Dictionary<string, object?>> args)
    {
        if (args.PropertyName is "FilterDescriptors")
            _hasActiveGridFilters = HasActiveFilters(args.GridState.FilterDescriptors);
    }

    /// <summary>
    /// A descriptor counts as active when it has a value or uses IsNull or IsNotNull, which need
    /// none. Composites are checked one level deep, so an empty MultiSelect composite or a text
    /// filter with no value does not count.
    /// </summary>
    private static bool HasActiveFilters(ICollection<IFilterDescriptor>? descriptors)
    {
        if (descriptors is null) return false;
        foreach (var fd in descriptors)
        {
            if (fd is CompositeFilterDescriptor cfd &&
                cfd.FilterDescriptors.OfType<FilterDescriptor>().Any(f =>
                    f.Value is not null || f.Operator is FilterOperator.IsNull or FilterOperator.IsNotNull))
                return true;
            if (fd is FilterDescriptor f2 && (f2.Value is not null ||
                f2.Operator is FilterOperator.IsNull or FilterOperator.IsNotNull))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Turns the grid's current filters into one chip, then removes them from the grid so the same
    /// filter is not applied twice. If no descriptor translates, for example when all use unmapped
    /// operators, it returns and leaves the grid untouched.
    /// </summary>
    private async Task PinGridFilters()
    {
        if (_grid is null || _filterChips is null) return;

        var state = _grid.GetState();
        if (state.FilterDescriptors is null || state.FilterDescriptors.Count == 0) return;

        // Translate all filter descriptors to API DTOs
        var clauses = new List<CompositeFilterDto>();
        foreach (var fd in state.FilterDescriptors)
        {
            var translated = TranslateFilterDescriptor(fd);
            if (translated is not null) clauses.Add(translated);
        }

        if (clauses.Count == 0) return;

        // A single clause is kept as is; several are joined with And, matching how BuildFilter
        // combines grid filters.
        var filterDto = clauses.Count == 1
            ? clauses[0]
            : new CompositeFilterDto { Logic = "And", Children = clauses };

        // Generate a display label from filter descriptors
        var label = GenerateFilterLabel(state.FilterDescriptors);

        // Pin as chip
        await _filterChips.AddChip(label, filterDto);

        // Clear grid filters and rebind
        state.FilterDescriptors = new List<IFilterDescriptor>();
        await _grid.SetStateAsync(state);
        _hasActiveGridFilters = false;
    }

    /// <summary>
    /// Skips descriptors with no value unless they use a null operator, mirroring HasActiveFilters.
    /// For example, the parts "Material = Granite" and "Name ~ oak" join to 36 characters, which
    /// fits within 60, so both are shown; a longer join becomes the first part plus "+1 more". If
    /// no part survives, the label is "Filter".
    /// </summary>
    private static string GenerateFilterLabel(ICollection<IFilterDescriptor> descriptors)
    {
        var parts = new List<string>();
        foreach (var fd in descriptors)
        {
            if (fd is CompositeFilterDescriptor cfd)
            {
                // The MultiSelect filter menu emits a composite Or of equality
                // descriptors — list each one as its own part so the label
                // still reads naturally.
                foreach (var inner in cfd.FilterDescriptors.OfType<FilterDescriptor>())
                {
                    if (inner.Value is null && inner.Operator is not (FilterOperator.IsNull or FilterOperator.IsNotNull))
                        continue;
                    parts.Add(FormatFilterPart(inner));
                }
            }
            else if (fd is FilterDescriptor f)
            {
                if (f.Value is null && f.Operator is not (FilterOperator.IsNull or FilterOperator.IsNotNull))
                    continue;
                parts.Add(FormatFilterPart(f));
            }
        }

        return parts.Count switch
        {
            0 => "Filter",
            1 => parts[0],
            _ => string.Join(", ", parts).Length <= 60
                ? string.Join(", ", parts)
                : $"{parts[0]} +{parts.Count - 1} more"
        };
    }

    /// <summary>
    /// A "$" in the member name is shown as a space. Operators without their own symbol fall back
    /// to the enum name between column and value.
    /// </summary>
    private static string FormatFilterPart(FilterDescriptor fd)
    {
        var col = fd.Member.Replace("$", " ");
        return fd.Operator switch
        {
            FilterOperator.IsEqualTo => $"{col} = {fd.Value}",
            FilterOperator.IsNotEqualTo => $"{col} \u2260 {fd.Value}",
            FilterOperator.Contains => $"{col} ~ {fd.Value}",
            FilterOperator.StartsWith => $"{col} starts {fd.Value}",
            FilterOperator.EndsWith => $"{col} ends {fd.Value}",
            FilterOperator.IsGreaterThan => $"{col} > {fd.Value}",
            FilterOperator.IsGreaterThanOrEqualTo => $"{col} >= {fd.Value}",
            FilterOperator.IsLessThan => $"{col} < {fd.Value}",
            FilterOperator.IsLessThanOrEqualTo => $"{col} <= {fd.Value}",
            FilterOperator.IsNull => $"{col} is empty",
            FilterOperator.IsNotNull => $"{col} has value",
            _ => $"{col} {fd.Operator} {fd.Value}"
        };
    }

    /// <summary>
    /// Null values are skipped and each remaining value is turned into a string, so the MultiSelect
    /// can match them against the options' Value field.
    /// </summary>
    private static List<string>? GetFilterMenuValues(CompositeFilterDescriptor cfd) =>
        cfd.FilterDescriptors.OfType<FilterDescriptor>()
            .Where(fd => fd.Value is not null)
            .Select(fd => fd.Value!.ToString()!)
            .ToList();

    /// <summary>
    /// Replaces the filter menu's descriptors with an Or of equality descriptors,
    /// one per value selected in the MultiSelect.
    /// </summary>
    private void OnFilterMenuChoicesChanged(List<string> values,
        FilterMenuTemplateContext context, string columnName)
    {
        // Rebuild the composite in place so descriptors from earlier selections
        // don't linger.
        var cfd = context.FilterDescriptor;
        // Or means a row matches if it has any selected value. Clearing the MultiSelect leaves an
        // empty composite, which TranslateFilterDescriptor drops, so no filter is applied.
        cfd.LogicalOperator = FilterCompositionLogicalOperator.Or;
        cfd.FilterDescriptors.Clear();
        foreach (var v in values)
            cfd.FilterDescriptors.Add(new FilterDescriptor
            {
                Member = columnName,
                MemberType = typeof(string),
                Operator = FilterOperator.IsEqualTo,
                Value = v
            });
    }

    private List<ChoiceOptionDto> GetFilterChoicesForMenu(ColumnDef col)
    {
        var choices = GetCachedChoices(col.Name);
        if (choices.Count == 0) return choices;

        // Choice values are the row-level filter — labels are secondary. When
        // two labels share a value (e.g. SIZE "36" in both 035002 and 035598),
        // the menu can't tell them apart, so append the nearest ancestor for
        // display in that case.
        var dupes = choices.GroupBy(c => c.Value)
            .Where(g => g.Count() > 1)
            .Select(g => g.Key)
            .ToHashSet();
        if (dupes.Count == 0) return choices;

        // Flat choice columns have no path tree, so their duplicate values are shown unchanged.
        if (!_hierarchyPaths.TryGetValue(col.DefinitionId, out var paths)) return choices;

        // Resolve this column's hierarchy level, then append the chosen ancestor
        // to any duplicate so the dropdown is unambiguous.
        if (_columns is null) return choices;

        var linkedCols = _columns.Where(c => c.DefinitionId == col.DefinitionId && c.IsChoice).ToList();
        var levels = ComputeHierarchyLevels(linkedCols);
        // The root level has no ancestor to append, so its list is returned as is.
        if (!levels.TryGetValue(col.Name, out var myLevel) || myLevel == 0) return choices;

        return choices.Select(c =>
        {
            if (!dupes.Contains(c.Value)) return c;
            // The first path whose level entry has this ChoiceId supplies the parent. A choice
            // found under several parents is labelled with the first one only.
            var path = paths.FirstOrDefault(p => p.Levels.Count > myLevel && p.Levels[myLevel].ChoiceId == c.ChoiceId);
            if (path is null || myLevel <= 0) return c;
            var parentValue = path.Levels[myLevel - 1].Value;
            // The record copy only changes DisplayValue; Value stays the same, so the selected
            // filter value is unaffected.
            return c with { DisplayValue = c.Value + " (" + parentValue + ")" };
        }).ToList();
    }

    /// <summary>
    /// Splits on commas, trims, and drops blanks. For example, "oak, , pine " gives ["oak",
    /// "pine"]. Text that is blank or only commas gives null, so no ranking terms are sent.
    /// </summary>
    private List<string>? GetSearchTerms()
    {
        if (string.IsNullOrWhiteSpace(_searchText))
            return null;

        var terms = _searchText.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (terms.Length == 0)
            return null;

        return terms.ToList();
    }

    /// <summary>
    /// Builds an API filter from the quick-search bar (each term ORed across the
    /// search fields), the grid's column filters and the active filter chips.
    /// The three sources are combined with AND.
    /// </summary>
    private CompositeFilterDto? BuildFilter(DataSourceRequest request)
    {
        CompositeFilterDto? gridFilter = null;
        CompositeFilterDto? searchFilter = null;
        CompositeFilterDto? chipFilter = null;

        if (!string.IsNullOrWhiteSpace(_searchText))
        {
            // Each term becomes an Or of Contains clauses over the three search fields, and
            // several terms are joined with Or. So "oak, pine" matches rows where any field
            // contains either word.
            var terms = _searchText.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            List<CompositeFilterDto> termFilters = terms
                .Select(term => new CompositeFilterDto
                {
                    Logic = "Or",
                    Clauses = _searchFields.Select(f => new FilterClauseDto(f, "Contains", term, null)).ToList()
                })
                .ToList();

            searchFilter = termFilters.Count == 1 ? termFilters[0] : new CompositeFilterDto { Logic = "Or", Children = termFilters };
        }

        // Grid column filters are joined with And, so every column filter must hold.
        if (request.Filters is { Count: > 0 })
        {
            var translated = new List<CompositeFilterDto>();
            foreach (var fd in request.Filters)
            {
                var t = TranslateFilterDescriptor(fd);
                if (t is not null) translated.Add(t);
            }

            if (translated.Count > 0)
                gridFilter = translated.Count == 1 ? translated[0] : new CompositeFilterDto { Logic = "And", Children = translated };
        }

        // Active chips are also joined with And, each chip narrowing the result further.
        List<CompositeFilterDto>? activeChips = _filterChips?.GetActiveFilters();
        if (activeChips is { Count: > 0 })
            chipFilter = activeChips.Count == 1 ? activeChips[0] : new CompositeFilterDto { Logic = "And", Children = activeChips };

        var combined = new List<CompositeFilterDto>();
        if (searchFilter is not null) combined.Add(searchFilter);
        if (gridFilter is not null) combined.Add(gridFilter);
        if (chipFilter is not null) combined.Add(chipFilter);

        // Returns null when there is no filter at all, and avoids wrapping a single source in a
        // needless And.
        return combined.Count switch
        {
            0 => null,
            1 => combined[0],
            _ => new CompositeFilterDto { Logic = "And", Children = combined }
        };
    }

    /// <summary>
    /// Leaf descriptors become one clause, and descriptors with an unmapped operator become null
    /// and are dropped. Composite descriptors recurse; see below.
    /// </summary>
    private CompositeFilterDto? TranslateFilterDescriptor(IFilterDescriptor descriptor)
    {
        if (descriptor is FilterDescriptor fd)
        {
            var op = MapTelerikOperator(fd.Operator);
            if (op is null) return null;
            // A unit column is filtered in display units; the API compares storage units.
            var col = _columns?.FirstOrDefault(c => c.Name == fd.Member);
            // For example, a grid filter of 2 on a unit column is turned into storage units before
            // the API compares it. Filters on other columns, and null values, pass through
            // unchanged.
            var value = col is { HasUnits: true } && fd.Value is not null
                ? UnitConverter.ToStorage(Convert.ToDouble(fd.Value), col.Name, col.NumericType, col.NumericUnits)
                : fd.Value;
            return new CompositeFilterDto
            {
                Clauses = [new FilterClauseDto(fd.Member, op, value, null)]
            };
        }

        // Composite descriptors (such as the MultiSelect filter menu's Or of
        // values) translate recursively, keeping their logic.
        if (descriptor is CompositeFilterDescriptor cfd)
        {
            var children = new List<CompositeFilterDto>();
            foreach (var child in cfd.FilterDescriptors)
            {
                var translated = TranslateFilterDescriptor(child);
                if (translated is not null) children.Add(translated);
            }
            // An empty composite is dropped, and a one-child composite is unwrapped, since And or
            // Or over a single child gives the same result.
            if (children.Count == 0) return null;
            if (children.Count == 1) return children[0];
            return new CompositeFilterDto
            {
                Logic = cfd.LogicalOperator == FilterCompositionLogicalOperator.Or ? "Or" : "And",
                Children = children
            };
        }

        return null;
    }

    /// <summary>
    /// Maps grid operators to the operator names sent to the API. Any operator not listed yields
    /// null, and TranslateFilterDescriptor then drops that filter.
    /// </summary>
    private static string? MapTelerikOperator(FilterOperator op) => op switch
    {
        FilterOperator.IsEqualTo => "Equals",
        FilterOperator.IsNotEqualTo => "NotEquals",
        FilterOperator.Contains => "Contains",
        FilterOperator.StartsWith => "StartsWith",
        FilterOperator.EndsWith => "EndsWith",
        FilterOperator.IsGreaterThan => "GreaterThan",
        FilterOperator.IsGreaterThanOrEqualTo => "GreaterThanOrEqual",
        FilterOperator.IsLessThan => "LessThan",
        FilterOperator.IsLessThanOrEqualTo => "LessThanOrEqual",
        FilterOperator.IsNull => "IsNull",
        FilterOperator.IsNotNull => "IsNotNull",
        _ => null
    };

    /// <summary>
    /// Sort descriptors keep the grid's order, so in a multi-column sort the first one stays
    /// primary. No sorts gives null.
    /// </summary>
    private List<SortDescriptorDto>? BuildSort(DataSourceRequest request)
    {
        if (request.Sorts is null || !request.Sorts.Any()) return null;

        return request.Sorts.Select(s => new SortDescriptorDto(
            s.Member,
            Descending: s.SortDirection == ListSortDirection.Descending
        )).ToList();
    }

    /// <summary>
    /// A JSON element only counts when it is a JSON number, so a JSON string such as "12" returns
    /// null, while a plain string "12" is parsed by TryParse using the current culture.
    /// </summary>
    private static double? ExtractDouble(Dictionary<string, object?> item, string fieldName)
    {
        if (!item.TryGetValue(fieldName, out var val) || val is null)
            return null;
        if (val is JsonElement je)
        {
            if (je.ValueKind == JsonValueKind.Number) return je.GetDouble();
            return null;
        }
        if (val is double db) return db;
        if (val is decimal d) return (double)d;
        if (val is float f) return f;
        if (val is int i) return i;
        if (val is long l) return l;
        if (double.TryParse(val.ToString(), out var parsed)) return parsed;
        return null;
    }

    /// <summary>
    /// Converts and formats numbers through UnitConverter. A non-numeric value is shown as its raw
    /// text, and a missing or null value as an empty string.
    /// </summary>
    private static string FormatNumericValue(Dictionary<string, object?> item, ColumnDef col)
    {
        var number = ExtractDouble(item, col.Name);
        if (number is null) return item.TryGetValue(col.Name, out var raw) ? raw?.ToString() ?? "" : "";
        return UnitConverter.Format(number.Value, col.Name, col.NumericType, col.NumericUnits);
    }

    /// <summary>
    /// Converts a display-unit value back to storage units before writing.
    /// </summary>
    private static void OnUnitValueChanged(Dictionary<string, object?> item, ColumnDef col, double? displayValue)
    {
        // Clearing the box stores null rather than converting, so an empty field stays empty
        // instead of becoming zero.
        if (!displayValue.HasValue)
        {
            item[col.Name] = null;
            return;
        }
        item[col.Name] = UnitConverter.ToStorage(displayValue.Value, col.Name, col.NumericType, col.NumericUnits);
    }

    /// <summary>
    /// Non-string JSON elements use their JSON text, so a JSON number 5 gives "5". Missing keys and
    /// nulls give null.
    /// </summary>
    private static string? ExtractString(Dictionary<string, object?> item, string fieldName)
    {
        if (!item.TryGetValue(fieldName, out var val) || val is null)
            return null;
        if (val is JsonElement je)
            return je.ValueKind == JsonValueKind.String ? je.GetString() : je.ToString();
        return val.ToString();
    }

    /// <summary>
    /// Returns a new empty list for unknown columns, so callers can read Count safely.
    /// </summary>
    private List<ChoiceOptionDto> GetCachedChoices(string columnName) =>
        _choiceCache.TryGetValue(columnName, out var choices) ? choices : new List<ChoiceOptionDto>();

    private bool HasCachedChoices(string columnName) =>
        _choiceCache.TryGetValue(columnName, out var choices) && choices.Count > 0;

    /// <summary>
    /// Returns dropdown options for a linked column, filtered by ancestor selections.
    /// </summary>
    private List<ChoiceOptionDto> GetFilteredChoices(ColumnDef col, Dictionary<string, object?> row)
    {
        // Root columns, flat columns and columns with no level fall back to the full cached list.
        if (col.Hierarchy is null || _columns is null)
            return GetCachedChoices(col.Name);

        if (!_hierarchyPaths.TryGetValue(col.DefinitionId, out var paths))
            return GetCachedChoices(col.Name);

        var linked = _columns.Where(c => c.DefinitionId == col.DefinitionId && c.IsChoice).ToList();
        var levels = ComputeHierarchyLevels(linked);

        if (!levels.TryGetValue(col.Name, out var myLevel) || myLevel == 0)
            return GetCachedChoices(col.Name);

        // Each ancestor above this column's level narrows the paths by its current row value,
        // compared case-insensitively; ancestors left empty do not narrow. For example, with
        // Category at level 0 set to "A", a Size column at level 1 offers only sizes found on
        // paths starting with "A". Each Where captures its own loop locals, so the chained filters
        // stay correct even though they run only at ToList.
        var filtered = paths.AsEnumerable();
        foreach (var ancestor in linked)
        {
            if (!levels.TryGetValue(ancestor.Name, out var ancestorLevel) || ancestorLevel >= myLevel)
                continue;

            var ancestorVal = ExtractString(row, ancestor.Name);
            if (string.IsNullOrEmpty(ancestorVal))
                continue;

            filtered = filtered.Where(p =>
                p.Levels.Count > ancestorLevel &&
                string.Equals(p.Levels[ancestorLevel].Value, ancestorVal, StringComparison.OrdinalIgnoreCase));
        }

        // Extract unique choices at my level from filtered paths
        return filtered
            .Where(p => p.Levels.Count > myLevel)
            .Select(p => p.Levels[myLevel])
            .DistinctBy(l => l.Value)
            .OrderBy(l => l.Ordinal)
            .Select(l => new ChoiceOptionDto(l.ChoiceId, l.Value, null, l.Ordinal, null))
            .ToList();
    }

    /// <summary>
    /// When a parent column changes, clears descendant columns that are no longer
    /// valid under the new parent value.
    /// </summary>
    private void OnChoiceValueChanged(Dictionary<string, object?> item, ColumnDef col, string? newValue)
    {
        // The cascade map is reset on every choice edit, so only clears caused by the latest edit
        // wait for OnGridUpdate.
        item[col.Name] = newValue;
        _pendingCascade.Clear();

        if (_columns is null || !_hierarchyPaths.TryGetValue(col.DefinitionId, out var paths))
            return;

        var linked = _columns.Where(c => c.DefinitionId == col.DefinitionId && c.IsChoice).ToList();
        // A group with a single column has no descendants to clear.
        if (linked.Count <= 1) return;

        var levels = ComputeHierarchyLevels(linked);
        if (!levels.TryGetValue(col.Name, out var editedLevel))
            return;

        // Filter valid paths by the change we just made
        var validPaths = string.IsNullOrEmpty(newValue)
            ? new List<ChoicePathDto>()
            : paths.Where(p => p.Levels.Count > editedLevel &&
                string.Equals(p.Levels[editedLevel].Value, newValue, StringComparison.OrdinalIgnoreCase))
                   .ToList();

        // Clear descendants not in the filtered set
        foreach (var col2 in linked)
        {
            // Only columns deeper than the edited one are checked; ancestors and the edited column
            // itself are left alone.
            if (!levels.TryGetValue(col2.Name, out var lowerLevel) || lowerLevel <= editedLevel)
                continue;

            var currentVal = ExtractString(item, col2.Name);
            // A descendant is kept when some path through the new parent value has its current
            // value at that level. For example, changing the parent from A to B keeps Size "36"
            // only if a B path contains 36 at the Size level.
            if (!string.IsNullOrEmpty(currentVal) &&
                !validPaths.Any(p => p.Levels.Count > lowerLevel &&
                    string.Equals(p.Levels[lowerLevel].Value, currentVal, StringComparison.OrdinalIgnoreCase)))
            {
                item[col2.Name] = null;
                // The row is cleared for the editor display, and the name is recorded so the next
                // update also sends the clear to the API.
                _pendingCascade[col2.Name] = null;
            }
        }
    }

    /// <summary>
    /// Derives the hierarchy level (0=root, 1=child, ...) for each column in a linked group.
    /// </summary>
    private static Dictionary<string, int> ComputeHierarchyLevels(List<ColumnDef> cols)
    {
        var result = new Dictionary<string, int>();
        var root = cols.FirstOrDefault(c => c.Hierarchy is null);
        if (root is null) return result;

        result[root.Name] = 0;
        var current = root.Name;
        int level = 1;
        while (true)
        {
            var child = cols.FirstOrDefault(c => c.Hierarchy == current);
            if (child is null) break;
            result[child.Name] = level++;
            current = child.Name;
        }
        return result;
    }

    /// <summary>
    /// Collapses full hierarchy paths into per-level unique ChoiceOptionDto lists.
    /// </summary>
    private static List<ChoiceOptionDto> DeriveChoicesAtLevel(List<ChoicePathDto> paths, int level)
    {
        // DistinctBy keeps the first path's entry for each value, then sorts by Ordinal. For
        // example, the paths [A,36], [B,36] and [B,40] at level 1 give 36 (taken from A's path)
        // and 40. Paths too short for the level are skipped.
        return paths
            .Where(p => p.Levels.Count > level)
            .Select(p => p.Levels[level])
            .DistinctBy(l => l.Value)
            .OrderBy(l => l.Ordinal)
            .Select(l => new ChoiceOptionDto(l.ChoiceId, l.Value, null, l.Ordinal, null))
            .ToList();
    }

    private async Task ConfirmSelection()
    {
        // The selected ids are sent as a JSON array of GUID strings to the page's
        // postPickerSelection script function.
        var ids = PickerMode.SelectedIds.Select(g => g.ToString()).ToList();
        var json = System.Text.Json.JsonSerializer.Serialize(ids);
        await JS.InvokeVoidAsync("postPickerSelection", json);
    }
}
