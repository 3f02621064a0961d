using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// Maps the Layouts table: one row per layout, keyed by its UDID; PartialJSON holds the
	/// remnants kept from the layout (written by RemnantSave).
	/// </summary>
	[Table(Name="Layouts")]
	public class Layout
	{
		[Column(DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public Guid UDID { get; set; }

		[Column(DbType="nvarchar(max)")]
		public string PartialJSON { get; set; }
	}

	public partial class GallevanDBDataContext
	{
		public Table<Layout> Layouts
		{
			get
			{
				return this.GetTable<Layout>();
			}
		}
	}
}
