/*
 * Shows a row of saved filter chips that the user can toggle, rename by double-click, or remove,
 * and hands the filters of the active chips to a parent through GetActiveFilters. The whole chip
 * list is stored as one JSON user preference under PreferenceKey. Every change is saved first, and
 * then OnFiltersChanged tells the parent to read the active filters again. Only one chip at a time
 * can be in rename mode, tracked by _renamingChip and _renameText.
 */
namespace GalleVan.SlabManager.Components;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using GalleVan.SlabManager.Models;
using GalleVan.SlabManager.Services;
public class FilterChips : ComponentBase
{
    /// <summary>
    /// Serialized as it stands into the preference, so IsActive survives a reload along with the
    /// label and the filter.
    /// </summary>
    public class FilterChipItem { public string Label { get; set; } = ""; public CompositeFilterDto Filter { get; set; } = new(); public bool IsActive { get; set; } }
    private const string PreferenceKey = "SlabGrid.FilterChips";
    private List<FilterChipItem> _chips = new();
    [Parameter] public EventCallback OnFiltersChanged { get; set; }
    [Inject] private SlabApiClient Api { get; set; } = default!;
    /// <summary>
    /// Chip whose text box is shown, matched by reference; null means every chip renders as a
    /// button. It is never persisted.
    /// </summary>
    private FilterChipItem? _renamingChip = null;
    private string _renameText = "";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "filter-chips");
        // Sequence numbers belong to source positions, not to chips, so each loop pass reuses the
        // same numbers and Blazor diffs every chip against one template.
        foreach (var chip in _chips)
        {
            if (_renamingChip == chip)
            {
                builder.OpenElement(2, "span");
                builder.AddAttribute(3, "class", "filter-chip active");
                builder.OpenElement(4, "input");
                builder.AddAttribute(5, "type", "text");
                builder.AddAttribute(6, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnRenameKeyDown));
                // Leaving the box also commits, so clicking elsewhere keeps the typed label
                // instead of discarding it.
                builder.AddAttribute(7, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, ConfirmRename));
                builder.AddAttribute(8, "class", "chip-rename-input");
                builder.AddAttribute(9, "value", BindConverter.FormatValue(_renameText));
                // The binder copies each keystroke into _renameText, and SetUpdatesAttributeName
                // marks value as the attribute this binding keeps in step.
                builder.AddAttribute(10, "oninput", EventCallback.Factory.CreateBinder(this, (string value) => _renameText = value, _renameText));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(11, "button");
                builder.AddAttribute(12, "class", "filter-chip " + (chip.IsActive ? "active" : ""));
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleChip(chip)));
                builder.AddAttribute(14, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => StartRename(chip)));
                builder.AddEventStopPropagationAttribute(15, "ondblclick", true);
                builder.AddAttribute(16, "title", chip.Label + " — double-click to rename");
                builder.AddContent(17, chip.Label);
                builder.AddMarkupContent(18, "\n                ");
                builder.OpenElement(19, "span");
                builder.AddAttribute(20, "class", "chip-remove");
                // Stops the click on × from bubbling to the button, which would otherwise also
                // toggle the chip while it is being removed.
                builder.AddEventStopPropagationAttribute(21, "onclick", true);
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveChip(chip)));
                builder.AddMarkupContent(23, "×");
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        builder.CloseElement();
    }

    // The grid may have read before the saved chips came in; active ones make it read again.
    protected override async Task OnInitializedAsync() { await LoadChips(); if (_chips.Any(c => c.IsActive)) await OnFiltersChanged.InvokeAsync(); }
    /// <summary>
    /// Keeps the chips' display order; returns an empty list when no chip is active.
    /// </summary>
    public List<CompositeFilterDto> GetActiveFilters() { return _chips.Where(c => c.IsActive).Select(c => c.Filter).ToList(); }
    /// <summary>
    /// New chips start active. StateHasChanged is needed because this public method can run outside
    /// this component's own event handlers, which re-render automatically.
    /// </summary>
    public async Task AddChip(string label, CompositeFilterDto filter)
    {
        _chips.Add(new FilterChipItem { Label = label, Filter = filter, IsActive = true });
        await SaveChips();
        await OnFiltersChanged.InvokeAsync();
        StateHasChanged();
    }
    /// <summary>
    /// An empty or missing preference leaves the current list untouched; a failed call, bad JSON or
    /// a null result leaves an empty list.
    /// </summary>
    private async Task LoadChips() { try { var json = await Api.GetPreferenceAsync(PreferenceKey); if (!string.IsNullOrEmpty(json)) _chips = JsonSerializer.Deserialize<List<FilterChipItem>>(json) ?? new(); } catch { _chips = new(); } }
    private async Task SaveChips() { var json = JsonSerializer.Serialize(_chips); await Api.SetPreferenceAsync(PreferenceKey, json); }
    /// <summary>
    /// Flips the flag, saves, then asks the parent to re-query; the event handler re-renders the
    /// chip afterwards.
    /// </summary>
    private async Task ToggleChip(FilterChipItem chip) { chip.IsActive = !chip.IsActive; await SaveChips(); await OnFiltersChanged.InvokeAsync(); }
    /// <summary>
    /// Removal is by reference. Only an active chip contributes to GetActiveFilters, so removing an
    /// inactive one skips the notification.
    /// </summary>
    private async Task RemoveChip(FilterChipItem chip) { _chips.Remove(chip); await SaveChips(); if (chip.IsActive) await OnFiltersChanged.InvokeAsync(); }
    private void StartRename(FilterChipItem chip) { _renamingChip = chip; _renameText = chip.Label; }
    /// <summary>
    /// Blank or whitespace-only text keeps the old label but still leaves rename mode. The null
    /// check turns a later focusout after Enter or Escape into a no-op.
    /// </summary>
    private async Task ConfirmRename() { if (_renamingChip != null && !string.IsNullOrWhiteSpace(_renameText)) { _renamingChip.Label = _renameText.Trim(); await SaveChips(); } _renamingChip = null; _renameText = ""; }
    /// <summary>
    /// Escape drops the typed text without saving; typing itself is handled by the oninput binder.
    /// </summary>
    private async Task OnRenameKeyDown(KeyboardEventArgs e) { if (e.Key == "Enter") await ConfirmRename(); else if (e.Key == "Escape") { _renamingChip = null; _renameText = ""; } }
}
