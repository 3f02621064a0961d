// Stand-in for Telerik UI for Blazor: the Telerik.DataSource request, filter and sort types that 002 uses.
namespace Telerik.DataSource;

public enum FilterOperator
{
    IsEqualTo, IsNotEqualTo, Contains, StartsWith, EndsWith,
    IsGreaterThan, IsGreaterThanOrEqualTo, IsLessThan, IsLessThanOrEqualTo, IsNull, IsNotNull
}

public enum FilterCompositionLogicalOperator { And, Or }

public enum ListSortDirection { Ascending, Descending }

public interface IFilterDescriptor { }

public class FilterDescriptor : IFilterDescriptor
{
    public string Member { get; set; } = "";
    public Type? MemberType { get; set; }
    public FilterOperator Operator { get; set; }
    public object? Value { get; set; }
}

public class CompositeFilterDescriptor : IFilterDescriptor
{
    public FilterCompositionLogicalOperator LogicalOperator { get; set; }
    public IList<IFilterDescriptor> FilterDescriptors { get; set; } = new List<IFilterDescriptor>();
}

public class SortDescriptor
{
    public string Member { get; set; } = "";
    public ListSortDirection SortDirection { get; set; }
}

/// <summary>What the grid asks OnRead for: one page, with its sorts and column filters.</summary>
public class DataSourceRequest
{
    public int Page { get; set; } = 1;
    public int PageSize { get; set; }
    public IList<IFilterDescriptor> Filters { get; set; } = new List<IFilterDescriptor>();
    public IList<SortDescriptor> Sorts { get; set; } = new List<SortDescriptor>();
}
