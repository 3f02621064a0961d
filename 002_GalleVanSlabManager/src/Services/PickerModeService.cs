namespace GalleVan.SlabManager.Services;

public class PickerModeService
{
    public bool IsPickerMode { get; set; }
    public string? ForcedView { get; set; }

    public HashSet<Guid> SelectedIds { get; } = [];

    public void Toggle(Guid id)
    {
        // Remove returns false when the id was not present, so one call either deselects or
        // selects.
        if (!SelectedIds.Remove(id))
            SelectedIds.Add(id);
    }

    public bool IsSelected(Guid id) => SelectedIds.Contains(id);

    /// <summary>
    /// Picker mode is read at init from the query string (by the layout before it renders, and by
    /// the grid). A "view" value is unescaped before use.
    /// </summary>
    public void ReadQuery(string pageUri)
    {
        var uri = new Uri(pageUri);
        if (uri.Query.Contains("mode=picker", StringComparison.OrdinalIgnoreCase))
        {
            IsPickerMode = true;
            var viewMatch = System.Text.RegularExpressions.Regex.Match(
                uri.Query, @"[?&]view=([^&]+)");
            if (viewMatch.Success)
                ForcedView = Uri.UnescapeDataString(viewMatch.Groups[1].Value);
        }
    }
}
