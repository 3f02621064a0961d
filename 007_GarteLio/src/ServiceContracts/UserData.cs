using System;
using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// Maps the UserData table: one stored datum per user and property (the storage of
	/// UserDataStorage); the web apps read the same rows.
	/// </summary>
	[Table(Name="dbo.UserData")]
	public class UserData
	{
		[Column(DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public Guid UserDataID { get; set; }

		[Column(DbType="nvarchar(64) NOT NULL")]
		public string Username { get; set; }

		[Column(DbType="nvarchar(30) NOT NULL")]
		public string Property { get; set; }

		[Column(DbType="nvarchar(max)")]
		public string Value { get; set; }
	}
}
