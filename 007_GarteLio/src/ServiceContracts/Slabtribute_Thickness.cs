using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// A slab thickness and the layer whose settings it takes over. A broken thickness stands for
	/// another, whose id ExtThicknessID holds.
	/// </summary>
	[Table(Name="dbo.Slabtribute_Thicknesses")]
	public class Slabtribute_Thickness
	{
		[Column(DbType="int NOT NULL", IsPrimaryKey=true)]
		public int ThicknessID { get; set; }

		[Column(DbType="bit NOT NULL")]
		public bool Broken { get; set; }

		[Column(DbType="nvarchar(32)")]
		public string ExtThicknessID { get; set; }

		[Column(DbType="nvarchar(64)")]
		public string OverrideLayer { get; set; }

		/// <summary>
		/// The thickness in millimetres.
		/// </summary>
		[Column(DbType="float")]
		public double? ActualThickness { get; set; }
	}
}
