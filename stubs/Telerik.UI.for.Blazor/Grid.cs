// Stand-in for Telerik UI for Blazor: the grid's modes, column settings, event args and state (TelerikGrid.razor).
using Microsoft.AspNetCore.Components;
using Telerik.DataSource;

namespace Telerik.Blazor
{
    public enum GridEditMode { None, Incell }

    public enum GridFilterMode { None, FilterMenu }
}

namespace Telerik.Blazor.Components
{
    public class GridReadEventArgs
    {
        public GridReadEventArgs(DataSourceRequest request) => Request = request;
        public DataSourceRequest Request { get; }
        public System.Collections.IEnumerable? Data { get; set; }
        public int Total { get; set; }
    }

    public class GridCommandEventArgs
    {
        public object Item { get; set; } = default!;
        public string Field { get; set; } = "";
    }

    public class GridState<TItem>
    {
        public int? Page { get; set; }
        public ICollection<SortDescriptor> SortDescriptors { get; set; } = new List<SortDescriptor>();
        public ICollection<IFilterDescriptor> FilterDescriptors { get; set; } = new List<IFilterDescriptor>();
    }

    public class GridStateEventArgs<TItem>
    {
        public string PropertyName { get; set; } = "";
        public GridState<TItem> GridState { get; set; } = new();
    }

    /// <summary>The filter of one column while its filter menu is open; Filter applies it to the grid.</summary>
    public class FilterMenuTemplateContext
    {
        public CompositeFilterDescriptor FilterDescriptor { get; set; } = new();
    }

    /// <summary>
    /// Settings of one column. The grid reads them from its GridColumns fragment, in order, and never renders
    /// this component.
    /// </summary>
    public class GridColumn : ComponentBase
    {
        [Parameter] public string? Field { get; set; }
        [Parameter] public string? Title { get; set; }
        [Parameter] public string? Width { get; set; }
        [Parameter] public Type? FieldType { get; set; }
        [Parameter] public bool Editable { get; set; } = true;
        [Parameter] public bool Filterable { get; set; } = true;
        [Parameter] public bool Sortable { get; set; } = true;
        [Parameter] public RenderFragment<object>? Template { get; set; }
        [Parameter] public RenderFragment<object>? EditorTemplate { get; set; }
        [Parameter] public RenderFragment<FilterMenuTemplateContext>? FilterMenuTemplate { get; set; }
    }
}
