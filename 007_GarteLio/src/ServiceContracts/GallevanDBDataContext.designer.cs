#pragma warning disable 1591

namespace ServiceContracts
{
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;
	using System.Runtime.CompilerServices;

	public class GetTransactionsForSlabResult
	{
		
		private System.Guid _SlabTransactionID;
		
		private System.Guid _SlabUID;
		
		private System.DateTime _Timestamp;
		
		private string _Activity;
		
		private string _Username;
		
		private string _Before;
		
		private string _After;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetTransactionsForSlabResult()
        {
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SlabTransactionID", DbType="uniqueidentifier NOT NULL")]
		public System.Guid SlabTransactionID
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._SlabTransactionID;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._SlabTransactionID != value))
				{
					this._SlabTransactionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SlabUID", DbType="uniqueidentifier NOT NULL")]
		public System.Guid SlabUID
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._SlabUID;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._SlabUID != value))
				{
					this._SlabUID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timestamp", DbType="datetime NOT NULL")]
		public System.DateTime Timestamp
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Timestamp;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Timestamp != value))
				{
					this._Timestamp = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Activity", DbType="nvarchar(256) NOT NULL", CanBeNull=false)]
		public string Activity
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Activity;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Activity != value))
				{
					this._Activity = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Username", DbType="nvarchar(64) NOT NULL", CanBeNull=false)]
		public string Username
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Username;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Username != value))
				{
					this._Username = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Before", DbType="nvarchar")]
		public string Before
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Before;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Before != value))
				{
					this._Before = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_After", DbType="nvarchar")]
		public string After
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._After;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._After != value))
				{
					this._After = value;
				}
			}
		}
    }
	
	public class GetActionsForTableResult
	{
		
		private string _Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetActionsForTableResult()
        {
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="name", Storage="_Name", DbType="nvarchar(4000)")]
		public string Name
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Name;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Name != value))
				{
					this._Name = value;
				}
			}
		}
    }
	
	public class GetRoleMembershipsResult
	{
		
		private string _DBRole;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetRoleMembershipsResult()
        {
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DBRole", DbType="nvarchar(128)")]
		public string DBRole
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._DBRole;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._DBRole != value))
				{
					this._DBRole = value;
				}
			}
		}
    }
}
#pragma warning restore 1591
