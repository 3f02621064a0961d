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
}
