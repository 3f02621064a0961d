using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// A contour row of a slab placed in a job, as LINQ to SQL maps it.
	/// </summary>
	[Table(Name="dbo.JobSlabContours")]
	public class JobSlabContour
	{
	}
}
