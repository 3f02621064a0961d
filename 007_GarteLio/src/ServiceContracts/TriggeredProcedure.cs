using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// A procedure run when a column changes from ComparisonFrom to ComparisonTo. Column names the
	/// watched column as Table.Column, so the table a procedure belongs to is read from it.
	/// </summary>
	[Table(Name="dbo.TriggeredProcedures")]
	public class TriggeredProcedure
	{
		/// <summary>
		/// Assigned by the database on insert; 0 until the row is saved.
		/// </summary>
		[System.ComponentModel.DataAnnotations.Key]
		[Column(DbType="int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int ProcedureID { get; set; }

		[Column(DbType="nvarchar(128)")]
		public string Column { get; set; }

		[Column(DbType="nvarchar(32)")]
		public string ComparisonFrom { get; set; }

		[Column(DbType="nvarchar(32)")]
		public string ComparisonTo { get; set; }

		[Column(DbType="nvarchar(128)")]
		public string ProcedureName { get; set; }
	}
}
