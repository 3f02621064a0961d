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
		
		private string _ActionName;
		
		private string _TableName;
		
		private string _ColumnName;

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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActionName", DbType="nvarchar(128)")]
		public string ActionName
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._ActionName;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._ActionName != value))
				{
					this._ActionName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableName", DbType="nvarchar(128)")]
		public string TableName
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._TableName;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._TableName != value))
				{
					this._TableName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ColumnName", DbType="nvarchar(128)")]
		public string ColumnName
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._ColumnName;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._ColumnName != value))
				{
					this._ColumnName = value;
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
	
	public class GetRolesResult
	{
		
		private string _Name;
		
		private string _Description;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetRolesResult()
        {
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(128)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="nvarchar(128)")]
		public string Description
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Description;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Description != value))
				{
					this._Description = value;
				}
			}
		}
    }
	
	public class GetRoleViewPermissionsResult
	{
		
		private string _Name;
		
		private string _Description;
		
		private string _Create;
		
		private string _Read;
		
		private string _Update;
		
		private string _Delete;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetRoleViewPermissionsResult()
        {
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(128)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="nvarchar(128)")]
		public string Description
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Description;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Description != value))
				{
					this._Description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Create", DbType="nvarchar(128)")]
		public string Create
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Create;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Create != value))
				{
					this._Create = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Read", DbType="nvarchar(128)")]
		public string Read
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Read;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Read != value))
				{
					this._Read = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Update", DbType="nvarchar(128)")]
		public string Update
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Update;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Update != value))
				{
					this._Update = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Delete", DbType="nvarchar(128)")]
		public string Delete
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
			{
				return this._Delete;
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if ((this._Delete != value))
				{
					this._Delete = value;
				}
			}
		}
    }
	
	public class CreateMultipleInventoryIDResult
	{

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CreateMultipleInventoryIDResult()
        {
        }
    }
	
	public class GetDependentViewsResult
	{

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetDependentViewsResult()
        {
        }
    }
	
	public class GetExtendedPropertyResult
	{

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetExtendedPropertyResult()
        {
        }
    }
	
	public class GetPermissionsForObjectResult
	{

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetPermissionsForObjectResult()
        {
        }
    }
	
	public class GetUsersResult
	{
		
		private string _Name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public GetUsersResult()
        {
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(128)")]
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
	
	public class ShowSlabtributeViewVisibilityResult
	{

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ShowSlabtributeViewVisibilityResult()
        {
        }
    }
	
	public class NWAppConfigGetResult
	{

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NWAppConfigGetResult()
        {
        }
    }
}
#pragma warning restore 1591
