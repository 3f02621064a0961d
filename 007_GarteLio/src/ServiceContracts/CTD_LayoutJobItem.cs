using System;
using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// Maps the CTD_LayoutJobItems table: one row per saved layout arrangement, naming its job and
	/// item and when it was created and last updated.
	/// </summary>
	[Table(Name="CTD_LayoutJobItems")]
	public class CTD_LayoutJobItem
	{
		[Column(DbType="uniqueidentifier NOT NULL")]
		public Guid GX_JobID { get; set; }

		[Column(DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public Guid GX_ItemID { get; set; }

		[Column(DbType="datetime NOT NULL")]
		public DateTime CreatedOn { get; set; }

		[Column(DbType="datetime NOT NULL")]
		public DateTime UpdatedOn { get; set; }
	}
}
