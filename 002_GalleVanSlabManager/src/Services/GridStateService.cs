/*
 * Plain holder for a saved grid state and view name, both nullable.
 */
using Telerik.Blazor.Components;

namespace GalleVan.SlabManager.Services;

public class GridStateService
{
    public GridState<Dictionary<string, object>>? SavedState { get; set; }
    public string? SavedView { get; set; }
}
