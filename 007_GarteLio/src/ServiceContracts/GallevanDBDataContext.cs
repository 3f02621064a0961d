using System.Runtime.CompilerServices;
using TelbeRo;
using PelleVio;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Xml.Linq;
using ServiceContracts.Properties;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Linq.Mapping;
using System.Data.Common;
using GarteLio.GallevanDatabase;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Dynamic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
namespace ServiceContracts
{
	[Database(Name = "GallevanMDF")]
	public partial class GallevanDBDataContext : DataContext, INotifyPropertyChanged
	{
		private static MappingSource mappingSource;

		/// <summary>
		/// The embedded script that grants the special database permissions.
		/// </summary>
		private const string PermissionsUpdateScriptResourcePath = "ServiceContracts.Scripts.UpdateSpecialDatabasePermissions.sql";

		public GallevanDBDataContext(string connection) : base(connection, mappingSource)
		{
		}

		public Table<SlabtributeChoice> SlabtributeChoices
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<SlabtributeChoice>();
			}
		}

		public Table<JobItem> JobItems
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<User> Users
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<Customer> Customers
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<SlabtributeViewVisibility> SlabtributeViewVisibilities
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<ContactInfo> ContactInfos
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<CompanyAddress> CompanyAddresses
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<PurchaseOrderLineItem> PurchaseOrderLineItems
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<PurchaseOrder> PurchaseOrders
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<VendorProduct> VendorProducts
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<Vendor> Vendors
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<UserData> UserDatas
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<TriggeredProcedure> TriggeredProcedures
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<TriggeredProcedure>();
			}
		}

		public Table<Slab> Slabs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Slab>();
			}
		}

		public Table<LayoutStatusChange> LayoutStatusChanges
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<State> States
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<AttachmentJobItem> AttachmentsJobItems
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<AttachmentJob> AttachmentsJobs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<Reseller> Resellers
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<Job> Jobs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<JobSlab> JobSlabs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<SlabtributeDefinition> SlabtributeDefinitions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<Calibration> Calibrations
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<GarteLio.GallevanDatabase.License> Licenses
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<BackgroundTask> BackgroundTasks
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<JobItemContour> JobItemContours
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<ScanSlab> ScanSlabs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<Template> Templates
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<MachineConfig> MachineConfigs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<MachineConfig>();
			}
		}

		public Table<WishListSlab> WishListSlabs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<Company> Companies
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<PropertyConversion> PropertyConversions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public Table<JobSlabContour> JobSlabContours
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetRoles")]
		public ISingleResult<GetRolesResult> GetRoles()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<GetRolesResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.CloneRole")]
		public int CloneRole([Parameter(DbType = "nvarchar(128)")] string cloneFrom, [Parameter(DbType = "nvarchar(128)")] string cloneTo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), cloneFrom, cloneTo);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.BuildMasterSlabView")]
		public int BuildMasterSlabView()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.RefreshViews")]
		public int RefreshViews()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetRoleViewPermissions")]
		public ISingleResult<GetRoleViewPermissionsResult> GetRoleViewPermissions([Parameter(DbType = "nvarchar(128)")] string role, [Parameter(DbType = "nvarchar(128)")] string view)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), role, view);
			return ((ISingleResult<GetRoleViewPermissionsResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.CreateInventoryID")]
		public int CreateInventoryID([Parameter(DbType = "nvarchar(32)")] ref string newInventoryID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), newInventoryID);
			newInventoryID = ((string)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.CreateJobID")]
		public int CreateJobID([Parameter(DbType = "nvarchar(32)")] ref string newJobID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), newJobID);
			newJobID = ((string)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.CreateMultipleInventoryID")]
		public ISingleResult<CreateMultipleInventoryIDResult> CreateMultipleInventoryID([Parameter(DbType = "int")] int? idCount)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idCount);
			return ((ISingleResult<CreateMultipleInventoryIDResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.ColumnExists", IsComposable = true)]
		public bool? ColumnExists([Parameter(DbType = "nvarchar(128)")] string schemaName, [Parameter(DbType = "nvarchar(128)")] string tableName, [Parameter(DbType = "nvarchar(128)")] string columnName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), schemaName, tableName, columnName);
			return ((bool?)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.BackupDatabase")]
		public int BackupDatabase([Parameter(DbType = "varchar(400)")] string BackupDir, [Parameter(DbType = "nvarchar(128)")] string DatabaseName, [Parameter(DbType = "int")] int? BackupExpire)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), BackupDir, DatabaseName, BackupExpire);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetDependentViews")]
		public ISingleResult<GetDependentViewsResult> GetDependentViews([Parameter(DbType = "nvarchar(128)")] string parentView)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), parentView);
			return ((ISingleResult<GetDependentViewsResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.GetExtendedProperty")]
		public ISingleResult<GetExtendedPropertyResult> GetExtendedProperty([Parameter(DbType = "nvarchar(50)")] string property)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), property);
			return ((ISingleResult<GetExtendedPropertyResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetPermissionsForObject")]
		public ISingleResult<GetPermissionsForObjectResult> GetPermissionsForObject([Parameter(DbType = "nvarchar(128)")] string schema, [Parameter(Name = "object", DbType = "nvarchar(128)")] string @object)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), schema, @object);
			return ((ISingleResult<GetPermissionsForObjectResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetUsers")]
		public ISingleResult<GetUsersResult> GetUsers()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<GetUsersResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Utilities.RefreshViewsInSchema")]
		public int RefreshViewsInSchema([Parameter(DbType = "nvarchar(128)")] string schemaName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), schemaName);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Utilities.ShowSlabtributeViewVisibility")]
		public ISingleResult<ShowSlabtributeViewVisibilityResult> ShowSlabtributeViewVisibility()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<ShowSlabtributeViewVisibilityResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.GetTransactionsForSlab")]
		public ISingleResult<GetTransactionsForSlabResult> GetTransactionsForSlab([Parameter(DbType = "uniqueidentifier")] Guid? slabID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), slabID);
			return ((ISingleResult<GetTransactionsForSlabResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.Slabs_CreateRemnants")]
		public int SlabsCreateRemnants([Parameter(DbType = "uniqueidentifier")] Guid? slab, [Parameter(DbType = "nvarchar(32)")] string field, [Parameter(DbType = "nvarchar(32)")] string stateFrom, [Parameter(DbType = "nvarchar(32)")] string stateTo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), slab, field, stateFrom, stateTo);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.Slabs_DestroyRemnants")]
		public int SlabsDestroyRemnants([Parameter(DbType = "uniqueidentifier")] Guid? slab, [Parameter(DbType = "nvarchar(32)")] string field, [Parameter(DbType = "nvarchar(32)")] string stateFrom, [Parameter(DbType = "nvarchar(32)")] string stateTo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), slab, field, stateFrom, stateTo);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "API.CreateJob")]
		public int CreateJob([Parameter(DbType = "nvarchar(64)")] string jobID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), jobID);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "API.CreateLayout")]
		public int CreateLayout([Parameter(DbType = "nvarchar(64)")] string jobID, [Parameter(DbType = "nvarchar(64)")] string layoutDescription)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), jobID, layoutDescription);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "API.CreateSlab")]
		public int CreateSlab([Parameter(DbType = "nvarchar(32)")] string inventoryID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), inventoryID);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "API.DeleteSlab")]
		public int DeleteSlab([Parameter(DbType = "nvarchar(128)")] string View, [Parameter(DbType = "uniqueidentifier")] Guid? SlabID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), View, SlabID);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.JobItems_JobStatusToSlab")]
		public int JobItemsJobStatusToSlab([Parameter(DbType = "uniqueidentifier")] Guid? jobItem, [Parameter(DbType = "nvarchar(32)")] string field, [Parameter(DbType = "nvarchar(32)")] string stateFrom, [Parameter(DbType = "nvarchar(32)")] string stateTo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), jobItem, field, stateFrom, stateTo);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.Slabs_UpdateSlabProperty")]
		public int SlabsUpdateSlabProperty([Parameter(DbType = "uniqueidentifier")] Guid? slabID, [Parameter(DbType = "nvarchar(32)")] string field, [Parameter(DbType = "nvarchar(32)")] string fieldFrom, [Parameter(DbType = "nvarchar(32)")] string fieldTo, [Parameter(DbType = "nvarchar(32)")] string propertyColumn, [Parameter(DbType = "nvarchar(1)")] string propertyValue)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), slabID, field, fieldFrom, fieldTo, propertyColumn, propertyValue);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.General_DoNothing")]
		public int GeneralDoNothing([Parameter(DbType = "uniqueidentifier")] Guid? id, [Parameter(DbType = "nvarchar(32)")] string field, [Parameter(DbType = "nvarchar(32)")] string stateFrom, [Parameter(DbType = "nvarchar(32)")] string stateTo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), id, field, stateFrom, stateTo);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.UpdateAdminSessionID")]
		public int UpdateAdminSessionID([Parameter(DbType = "Variant")] object newValue)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), newValue);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.UpdateLastAdminModification")]
		public int UpdateLastAdminModification([Parameter(DbType = "Variant")] object newValue)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), newValue);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetActionsForTable")]
		public ISingleResult<GetActionsForTableResult> GetActionsForTable([Parameter(DbType = "nvarchar(32)")] string tableName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), tableName);
			return ((ISingleResult<GetActionsForTableResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.CreateTaskForObject")]
		public int CreateTaskForObject([Parameter(DbType = "uniqueidentifier")] Guid? objectID, [Parameter(DbType = "nvarchar(32)")] string objectType, [Parameter(DbType = "nvarchar(64)")] string action, [Parameter(DbType = "xml")] XElement parameters)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), objectID, objectType, action, parameters);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.AcknowledgeTask")]
		public int AcknowledgeTask([Parameter(DbType = "uniqueidentifier")] Guid? backgroundTaskUID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), backgroundTaskUID);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.Slabs_PrintRemnantLabel")]
		public int SlabsPrintRemnantLabel([Parameter(DbType = "uniqueidentifier")] Guid? slabID, [Parameter(DbType = "nvarchar(32)")] string field, [Parameter(DbType = "nvarchar(32)")] string stateFrom, [Parameter(DbType = "nvarchar(32)")] string stateTo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), slabID, field, stateFrom, stateTo);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "Actions.Slabs_PrintSlabLabel")]
		public int SlabsPrintSlabLabel([Parameter(DbType = "uniqueidentifier")] Guid? slabID, [Parameter(DbType = "nvarchar(32)")] string field, [Parameter(DbType = "nvarchar(32)")] string stateFrom, [Parameter(DbType = "nvarchar(32)")] string stateTo)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), slabID, field, stateFrom, stateTo);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetRoleMemberships")]
		public ISingleResult<GetRoleMembershipsResult> GetRoleMemberships([Parameter(DbType = "nvarchar(128)")] string name)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), name);
			return ((ISingleResult<GetRoleMembershipsResult>)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "API.BuildRemnants")]
		public int BuildRemnants([Parameter(DbType = "uniqueidentifier")] Guid? jobItemID, [Parameter(DbType = "uniqueidentifier")] Guid? slabID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), jobItemID, slabID);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "API.DestroyRemnants")]
		public int DestroyRemnants([Parameter(DbType = "nvarchar(128)")] string view, [Parameter(DbType = "uniqueidentifier")] Guid? slabID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), view, slabID);
			return ((int)(result.ReturnValue));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "API.GenerateMissingSlabFiles")]
		public int GenerateMissingSlabFiles([Parameter(DbType = "uniqueidentifier")] Guid? slabID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), slabID);
			return ((int)(result.ReturnValue));
		}

		/// <summary>
		/// The names of the database's tables, without their schema, in name order.
		/// </summary>
		public List<string> ListTables()
		{
			return ExecuteQuery<string>("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME").ToList();
		}

		/// <summary>
		/// The procedures triggered by columns of the table; their Column reads Table.Column or
		/// [Table].[Column].
		/// </summary>
		public List<TriggeredProcedure> GetTriggeredProceduresForTable(string table)
		{
			return TriggeredProcedures.Where(procedure => procedure.Column.StartsWith(table + ".") || procedure.Column.StartsWith("[" + table + "].")).ToList();
		}

		/// <summary>
		/// The choices of the Material slabtribute.
		/// </summary>
		public List<string> ValidMaterials()
		{
			return SlabtributeChoices.Where(choice => choice.SlabtributeDefinition.Name == "Material").Select(choice => choice.Choice).ToList();
		}

		/// <summary>
		/// The choices of the Manufacturer slabtribute.
		/// </summary>
		public List<string> ValidManufacturers()
		{
			return SlabtributeChoices.Where(choice => choice.SlabtributeDefinition.Name == "Manufacturer").Select(choice => choice.Choice).ToList();
		}

		/// <summary>
		/// Reads a SQL script embedded in this assembly; a missing resource throws.
		/// </summary>
		private static string GetScript(string resourcePath)
		{
			using (Stream stream = typeof(GallevanDBDataContext).Assembly.GetManifestResourceStream(resourcePath))
			using (StreamReader reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectionParameters GetConnectionParameters()
		{
			return null;
		}

		public FileHelper FileHelper
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public bool SuppressInterface
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int DBVersion
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDataDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetGCodeDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobsDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetFormsDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobDirectory(Job job)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobSheetDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobItemDirectory(JobItem jobItem)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetCalibrationDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetLabelDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetLocationMarkDirectory()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public List<Guid> JobsForSlab(Guid slabID)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private string GetDefaultState(string source)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void SetDefaultState(string source, string defaultState)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public IOrderedQueryable<State> GetJobLayoutStates()
		{
			return null;
		}

		public string DefaultSlabState
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The slab default is stored under the source key cDefaultStateSource. The layout
				// default below uses a separate key, so the two never overwrite each other.
				SetDefaultState(Settings.Default.cDefaultStateSource, value);
			}
		}

		public string DefaultLayoutState
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Uses the layout source key, which is kept apart from the slab default.
				SetDefaultState(Settings.Default.cLayoutDefaultStateSource, value);
			}
		}

		public bool SystemUnitsMetric
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool UserCanLiveEdit
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public bool AllowLiveEdit
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string ZeroTolerance
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string ServerSlabQueueDirectory
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool QueueIDExistsUpdate
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool QueueIDDoesntExistUseSlabID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool UseOldHoldLogic
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public bool LocatorAutomationMode
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool CanEditUsableSize
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		public bool PreventRemoteDXFOutputUpdate
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool DisableManufacturerProduct
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Turning the flag on stores the configured yes string on the slabtribute
				// definition table. Turning it off stores null.
				SetTableProperty(Settings.Default.cSlabtributeDefinitionTable, Settings.Default.cDisableManufacturerProductProperty, value ? Settings.Default.cToOneYesStringy : null);
			}
		}

		public GarviZo.Unit.Millimeter CalibrationDotDistance
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool CloudDBEnabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool IncrementInventoryIDDisabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool IncrementJobIDDisabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int DisplayDecimalPlaces
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int LocationPositionLimit
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public List<string> AFrames
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int ZeroPadPlaces
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string RemnantClearProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public List<string> IgnoreHierarchy
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public BackgroundPrinterSettings BackgroundPrinterSettings
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool UpdateTimeStampEnabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string LastInventoryID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string LastJobID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetTableProperty(string table, string property)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetTableProperty(string table, string property, string value)
		{
			return true;
		}

		public Dictionary<string, Object> LastSlabtributes
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string PresentationOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string WebPresentationOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string BackupProperty
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool DisableAutomaticPhoto
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool BackupFailure
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public int AdminSessionID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public string LastAdminModification
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public bool WarnDuplicateInventoryID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public DateTime BackupTime
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(DateTime);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> GetLabelFileNames()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveJobData(Job job)
		{
			// Null is accepted and does nothing.
			if (job == null)
			{
				return;
			}
			// Item data is removed one job item at a time through RemoveJobItemData.
			foreach (JobItem item in job.JobItems)
			{
				RemoveJobItemData(item);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveJobItemData(JobItem jobItem)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetUser()
		{
			return null;
		}

		public bool Locked
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Logging here is wrapped so that a logging failure can never make the setter
				// throw.
				try
				{
					Logger.LogVerboseEvent(Utils.NSB("GHGSPxIXGwdQm54hGT9Up3/6IVSPkn/AGQlE09ZVm7ZndkeFtOHfh6jFJ5nqP0USIl+KRXMVr0KszdKBT9vtayRZ0j4F8B1OzqD+OvfPYv0mTIU8Qd3ageh6sLCE"));
					// Records the caller's stack trace at debug level so it can be seen what code
					// changed the lock.
					Logger.Log((new StackTrace()).ToString(), Utils.NSB("EDc/GNT+BiO3FdEeukj3IF858Te1BVBb/Oth2k0Xzt4="), LogEntryType.Debug, true, Utils.NSB("034/rYIxG+a2+3qQXgNpZ2aOZiI2W18jYnb3baN1WWu2B/XAtdYzrlITF4M/Z+GJkH/+XTpdO06bjHp+/i+Wn84abeMHfSap5z6eehqXLZrK8ba4ERBSuzQ/gSNiQH0c"));
				}
				catch
				{
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetWipeScript(string connectionDatabase)
		{
			return null;
		}

		/// <summary>
		/// Wraps UpdateSpecialDatabasePermissions so that any exception it still lets out becomes
		/// false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ValidateSpecialDatabasePermissions(string connectionString)
		{
			bool result = default(bool);
			try
			{
				result = UpdateSpecialDatabasePermissions(connectionString);
			}
			catch (Exception ex)
			{
				Logger.Log(ex, "ValidateDatabasePermissions", LogEntryType.Error, false, null);
				return false;
			}
			return result;
		}

		/// <summary>
		/// Returns false on any failure, whether opening the connection or running the script.
		/// Errors are logged, never thrown.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool UpdateSpecialDatabasePermissions(string connectionString)
		{
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					string script = GetScript(PermissionsUpdateScriptResourcePath);
					try
					{
						// With this set, user errors of low severity come through InfoMessage
						// instead of throwing. The script can then keep going, and each message is
						// logged with the database name.
						sqlConnection.FireInfoMessageEventOnUserErrors = true;
						sqlConnection.InfoMessage += delegate(object sender, SqlInfoMessageEventArgs e)
						{
							Logger.LogVerboseEvent(((SqlConnection)sender).Database + " -- " + e.Message);
						};
						// The whole permissions script runs as one batch. A statement failure that
						// still throws is caught below and gives false.
						new SqlCommand(script, sqlConnection).ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						Logger.Log(ex, "UpdateSpecialDatabasePermissions", LogEntryType.Error, false, null);
						return false;
					}
				}
			}
			catch (Exception ex2)
			{
				Logger.Log(ex2, "UpdateSpecialDatabasePermissions", LogEntryType.Error, false, null);
				return false;
			}
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TestForDBOwner(string connectionString)
		{
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					// The result is discarded. Only whether the login succeeds matters here, not
					// whether this login owns any database.
					new SqlCommand("select name from sysdatabases where sid=SUSER_SID()", sqlConnection).ExecuteScalar();
				}
			}
			catch (Exception ex)
			{
				// Only a failed login returns false. Every other error, including a missing
				// sysdatabases view, falls through and returns true.
				if (ex.Message.Contains("Login failed"))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks only that a connection opens. No query is run, so the database contents are not
		/// tested.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TestForServer(string connectionString, out string error)
		{
			error = null;
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					return true;
				}
			}
			catch (Exception ex)
			{
				error = ex.Message;
				return false;
			}
		}

		/// <summary>
		/// Returns true only if the Slab query succeeds. On failure, error holds the exception
		/// message and existsButEmpty marks the specific missing-ID case.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TestConnection(string connectionString, out string error, out bool existsButEmpty)
		{
			error = null;
			existsButEmpty = false;
			try
			{
				// Stamps ApplicationName into the connection string so these sessions can be
				// identified on the server. A malformed string throws here and is reported through
				// error.
				connectionString = new SqlConnectionStringBuilder(connectionString) { ApplicationName = Settings.Default.ApplicationName }.ConnectionString;
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					// Reading one ID from the Slab table checks both that the login works and that
					// the schema is present. An empty table still succeeds because ExecuteScalar
					// returns null.
					new SqlCommand("select top 1 [ID] from [Slab]", sqlConnection).ExecuteScalar();
				}
			}
			catch (Exception ex)
			{
				// This message is taken to mean the database exists but is empty. The test depends
				// on SQL Server's English error text, so localized server messages would not set
				// the flag.
				if (ex.Message.Contains("Invalid column name 'ID'"))
				{
					existsButEmpty = true;
				}
				error = ex.Message;
				return false;
			}
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetCreateScript(string connectionDatabase)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetUseScript(string connectionDatabase)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetBuildScript()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetBuildDataScript()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool CreateDatabase(DBSetupAndUpgradeParameters dbSetupAndUpgradeParameters, bool justCreateTables)
		{
			return true;
		}

		/// <summary>
		/// Writes the DBVersion extended property through the dbo.SetExtendedProperty procedure.
		/// Exceptions are not caught here and reach the caller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDBVersion(string sqlConnection, int currentDBVersion)
		{
			using (SqlConnection sqlConnection2 = new SqlConnection(sqlConnection))
			{
				sqlConnection2.Open();
				// The version number is formatted straight into the statement. This is acceptable
				// only because currentDBVersion is an int and the property name is a constant.
				new SqlCommand(string.Format("exec dbo.SetExtendedProperty '{0}', {1}", "DBVersion", currentDBVersion), sqlConnection2)
				{
					// Uses the configured low timeout value for this one short statement.
					CommandTimeout = Settings.Default.SSLowDBTimeout
				}.ExecuteNonQuery();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool OperatingOnLocalMachine(DBSetupAndUpgradeParameters dbUpgradeParams)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool UpgradeAsNeeded(DBSetupAndUpgradeParameters dbUpgradeParams)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetupDatabase(DBSetupAndUpgradeParameters dbSetupAndUpgradeParameters, bool forceCreate, bool justCreateTables, bool inchUnits)
		{
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetSystemUnits(DBSetupAndUpgradeParameters dbSetupAndUpgradeParameters, bool inchUnits)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public object CompatibleGetExtendedProperty(string property)
		{
			return null;
		}

		/// <summary>
		/// Reads a named value from the ExtendedProperties table on a fresh connection of its own.
		/// It is static so it can run before a data context exists, such as during version checks.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static object CompatibleGetExtendedProperty(string connectionString, string property)
		{
			// Stays null on a missing row or on any exception, because errors are logged and
			// swallowed here rather than thrown to the caller.
			object data = default(object);
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					// TOP 1 makes a duplicate name yield a single value. The name is passed as a
					// parameter, never pasted into the SQL text.
					string text = "Select TOP 1 [Value] from [ExtendedProperties] where [Name] = @name";
					SqlCommand sqlCommand = new SqlCommand(text, sqlConnection);
					// A null property name is sent as DBNull, so the WHERE clause matches no row
					// and the miss branch below runs.
					sqlCommand.Parameters.AddWithValue("@name", (object)property ?? DBNull.Value);
					object obj = sqlCommand.ExecuteScalar();
					// ExecuteScalar returns null when no row matches. A row whose Value is SQL
					// NULL returns DBNull, which is not null and becomes its string form.
					if (obj != null)
					{
						data = obj.ToString();
					}
					else
					{
						Logger.Write(new string[5]
						{
							Utils.NSB("IZbUapiIeJc="),
							Utils.NSB("qy+E7IxMvfE="),
							property,
							Utils.NSB("n2l0ZqPTZIiSFFIG+apyvQ=="),
							sqlConnection.Database
						});
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex, "CompatibleGetExtendedProperty", LogEntryType.Error, false, null);
			}
			return data;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetDBVersion(string connectionString)
		{
			// Stays 0 only when an unexpected exception is logged in the catch.
			int result = default(int);
			try
			{
				object obj = CompatibleGetExtendedProperty(connectionString, "DBVersion");
				// A null result means the DBVersion row was not found or the lookup failed and
				// logged its error. Either way it is treated as version 50, which CheckVersion
				// reports as too low. A value that does not parse as an integer throws and falls
				// to the catch below.
				result = ((obj == null) ? 50 : Convert.ToInt32(obj.ToString()));
			}
			catch (Exception ex)
			{
				// A database with no ExtendedProperties table also counts as version 50. Any other
				// error is logged and leaves the result at 0, which is also below 56.
				if (ex.Message.Contains("Invalid object name 'ExtendedProperties'"))
				{
					result = 50;
				}
				else
				{
					Logger.Log(ex, "GetDBVersion", LogEntryType.Error, false, null);
				}
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static VersionCheck CheckVersion(string connectionString)
		{
			VersionCheck result = default(VersionCheck);
			try
			{
				int dBVersion = GetDBVersion(connectionString);
				// Versions below 56 are too low, exactly 56 is OK and anything above is high.
				// Because GetDBVersion maps a missing DBVersion property or a missing
				// ExtendedProperties table to 50, such a database is reported as too low.
				result = ((dBVersion < 56) ? VersionCheck.DBVersionTooLow : ((dBVersion == 56) ? VersionCheck.DBVersionOK : VersionCheck.DBVersionHigh));
			}
			catch (Exception ex)
			{
				Logger.Log(ex, "CheckVersion", LogEntryType.Error, false, null);
				// A failure while checking is reported as DBVersionHigh, not as too low, so the
				// caller never takes the too-low path on an error.
				result = VersionCheck.DBVersionHigh;
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool StandardizedSubmitChanges()
		{
			return true;
		}

		public string SQLResults
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
			}
		}

		/// <summary>
		/// Takes success by ref so several submits can share one flag. Any single failure leaves it
		/// false.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void StandardizedSubmitChanges(ref bool success)
		{
			try
			{
				// False from the submit sets success to false and shows SQLResults if it is
				// present. Success is only ever cleared here, never set to true, so the caller has
				// to initialize it.
				if (StandardizedSubmitChanges() == false)
				{
					success = false;
					if (SQLResults != null)
					{
						MessageForm.Show(SQLResults);
					}
				}
			}
			catch (Exception ex)
			{
				// An exception also clears success. It is logged, not shown to the user.
				success = false;
				Logger.Log(ex, "StandardizedSubmitChanges", LogEntryType.Error, false, null);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool CreateMutex()
		{
			return true;
		}

		/// <summary>
		/// This is a time-gap guard kept in user settings, not an OS mutex. It only serializes
		/// calls that share these settings.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool ValidateMutex()
		{
			try
			{
				// Compares against the last recorded time. Calls closer together than
				// cMinimumMutexMillis are refused.
				double totalMilliseconds = DateTime.Now.Subtract(Settings.Default.LastModification).TotalMilliseconds;
				if (totalMilliseconds < (double)Settings.Default.cMinimumMutexMillis)
				{
					// The timestamp is refreshed even on refusal, so repeated rapid calls keep
					// being refused until a full gap passes with no calls.
					Settings.Default.LastModification = DateTime.Now;
					return false;
				}
				Settings.Default.LastModification = DateTime.Now;
				return true;
			}
			catch (Exception)
			{
				// If reading settings fails, the check lets the caller proceed instead of blocking
				// it.
				return true;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void ReleaseMutex()
		{
			// Releasing stamps the current time, which makes the next ValidateMutex within the
			// minimum gap fail.
			Settings.Default.LastModification = DateTime.Now;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// CallerMemberName supplies the calling property's name when no name is passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void RaisePropertyChanged([CallerMemberName] string propertyName = "")
		{
			// Tests PropertyChanged before raising it so that no handlers being attached is not an
			// error.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public string RemnantSeparator
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public RemnantNameStyle RemnantNaming
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return default(RemnantNameStyle);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetRemnantID(int remnantIndex)
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		static GallevanDBDataContext()
		{
			// A single attribute-based mapping source is built once and shared by every instance
			// of this data context.
			mappingSource = new AttributeMappingSource();
		}

		/// <summary>
		/// Describes a database connection. The constructors build one empty, as a copy that can
		/// take an optional name, or from an open DbConnection.
		/// </summary>
		public class ConnectionParameters
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public void BuildDefaultConnectionName()
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectionParameters()
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectionParameters(ConnectionParameters cloneFrom, string name = null)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectionParameters(DbConnection connection)
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				return null;
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public override bool Equals(Object obj)
			{
				// The same connection: same name, server, database, attached file and login.
				return obj is ConnectionParameters other && ConnectionName == other.ConnectionName && Server == other.Server && Catalog == other.Catalog && AttachedFile == other.AttachedFile && Username == other.Username;
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public override int GetHashCode()
			{
				// The hash is the base object hash, which depends on the instance and not on its
				// field values.
				int num = default(int);
				num = base.GetHashCode();
				return num;
			}

			/// <summary>
			/// XmlIgnore keeps the connection builder out of XML serialization of these parameters.
			/// </summary>
			[XmlIgnore]
			public SqlConnectionStringBuilder Connection
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public FileHelper CreateFileHelper()
			{
				return null;
			}

			public string ConnectionName { get; set; }

			public string Server { get; set; }

			public string Catalog { get; set; }

			public string AttachedFile { get; set; }

			public string Username { get; set; }

			public string Password { get; set; }

			public string SlabDataDir { get; set; }

			public string DataDirUsername { get; set; }

			public string DataDirPassword { get; set; }

			public string LanCacheDir { get; set; }

			/// <summary>
			/// An attached file, when there is one, stands in for the server as the data source.
			/// </summary>
			[XmlIgnore]
			public string ConnectionString
			{
				get
				{
					SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder();
					connection.DataSource = string.IsNullOrEmpty(AttachedFile) ? Server : AttachedFile;
					connection.InitialCatalog = Catalog;
					connection.UserID = Username;
					connection.Password = Password;
					return connection.ConnectionString;
				}
			}
		}

		/// <summary>
		/// Bundles what setup and upgrade need: the connection string, the upgrade hierarchy, the
		/// file helper, the data directory, and callbacks for each upgrade step. It is disposable
		/// and should be disposed after use.
		/// </summary>
		public class DBSetupAndUpgradeParameters : IDisposable
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public DBSetupAndUpgradeParameters(string connectionString, GallevanDBUpgrade.UpgradeHierarchy upgradeHierarchy, FileHelper databaseFileHelper, string dataDirectory)
			{
			}

			public string ConnectionString
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public bool BContinue
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public string ConnectionStringNoCatalog
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public FileHelper DatabaseFileHelper
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public string DataDirectory
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public SqlConnection SqlConInstance
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public string ConnectionDatabase
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public Action<MessageForm> UpgradeQuickSlabToTemplates
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public Action<MessageForm> UpgradeLayoutsToDatabase
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public Action<MessageForm> UpgradeToCompressed
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			/// <summary>
			/// Unlike the other upgrade callbacks, this one also receives the SqlConnection to run
			/// against.
			/// </summary>
			public Action<MessageForm, SqlConnection> UpgradeSlabNominalArea
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public Action<MessageForm> UpgradeDatabaseCalibrations
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public Action<MessageForm> Fix57SlabtributeDefinitions
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
				}
			}

			public string GetConnectionString()
			{
				return ConnectionString;
			}

			public GallevanDBUpgrade.UpgradeHierarchy UpgradeHierarchy
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public void Dispose()
			{
			}

			public bool Disposed
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return true;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			protected void Dispose(bool disposing)
			{
			}
		}

		public Table<CTD_LayoutJobItem> CTD_LayoutJobItems
		{
			get
			{
				return this.GetTable<CTD_LayoutJobItem>();
			}
		}
	}
}
