/*
 * A LINQ to SQL data context for a SQL Server database. It exposes each mapped table and wraps
 * stored procedures and functions by name. It keeps many settings as rows, read from the
 * ExtendedProperties table and written through dbo.SetExtendedProperty, and a few as SQL Server
 * extended properties on tables. Instance members use the context's own connection, while static
 * members open short-lived SqlConnections to test a server, build the database from embedded
 * scripts, stamp and compare its version, and hand a too-low version to GallevanDBUpgrade.
 * SetupDatabase sets the order: test, create if needed, set units, stamp the version, then upgrade
 * as needed. Two nested classes carry a saved connection's details and the state of one setup or
 * upgrade run.
 */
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
	[Provider(typeof(System.Data.Linq.SqlClient.Sql2008Provider))]
	public partial class GallevanDBDataContext : DataContext, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by every context and assigned once in the static constructor, before any instance
		/// exists. Each context is built on this same attribute-based mapping source, so the
		/// mapping read from the entity attributes is shared rather than built per context.
		/// </summary>
		private static MappingSource mappingSource;

		/// <summary>
		/// The embedded script that grants the special database permissions.
		/// </summary>
		private const string PermissionsUpdateScriptResourcePath = "ServiceContracts.Scripts.UpdateSpecialDatabasePermissions.sql";

		/// <summary>
		/// The embedded scripts that build a new database's tables and its first data.
		/// </summary>
		private const string BuildScriptResourcePath = "ServiceContracts.Scripts.BuildDatabase.sql";
		private const string BuildDataScriptResourcePath = "ServiceContracts.Scripts.BuildData.sql";

		/// <summary>
		/// The database version this program works with.
		/// </summary>
		internal const int CurrentDBVersion = 56;

		/// <summary>
		/// Every instance uses the shared mappingSource, so the table and procedure mapping comes
		/// from the attributes on the entity classes and on the wrapper methods below.
		/// </summary>
		public GallevanDBDataContext(string connection) : base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Null until the FileHelper property is first read; after that the same helper is returned
		/// for the life of this context.
		/// </summary>
		private FileHelper fileHelper;

		private bool suppressInterface;

		/// <summary>
		/// Backs SQLResults: the message of the last failed StandardizedSubmitChanges, or null
		/// after a successful one.
		/// </summary>
		private string sqlResults;

		/// <summary>
		/// Each table property returns the context's Table for one mapped entity type. Queries on
		/// it are deferred until enumerated, and inserts, updates and deletes are tracked by this
		/// context until SubmitChanges sends them.
		/// </summary>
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
				return this.GetTable<JobItem>();
			}
		}

		public Table<User> Users
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<User>();
			}
		}

		public Table<Customer> Customers
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Customer>();
			}
		}

		public Table<SlabtributeViewVisibility> SlabtributeViewVisibilities
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<SlabtributeViewVisibility>();
			}
		}

		public Table<ContactInfo> ContactInfos
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<ContactInfo>();
			}
		}

		public Table<CompanyAddress> CompanyAddresses
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<CompanyAddress>();
			}
		}

		public Table<PurchaseOrderLineItem> PurchaseOrderLineItems
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<PurchaseOrderLineItem>();
			}
		}

		public Table<PurchaseOrder> PurchaseOrders
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<PurchaseOrder>();
			}
		}

		public Table<VendorProduct> VendorProducts
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<VendorProduct>();
			}
		}

		public Table<Vendor> Vendors
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Vendor>();
			}
		}

		public Table<UserData> UserDatas
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<UserData>();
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
				return this.GetTable<LayoutStatusChange>();
			}
		}

		public Table<State> States
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<State>();
			}
		}

		public Table<AttachmentJobItem> AttachmentsJobItems
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<AttachmentJobItem>();
			}
		}

		public Table<AttachmentJob> AttachmentsJobs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<AttachmentJob>();
			}
		}

		public Table<Reseller> Resellers
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Reseller>();
			}
		}

		public Table<Job> Jobs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Job>();
			}
		}

		public Table<JobSlab> JobSlabs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<JobSlab>();
			}
		}

		public Table<SlabtributeDefinition> SlabtributeDefinitions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<SlabtributeDefinition>();
			}
		}

		public Table<Calibration> Calibrations
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Calibration>();
			}
		}

		/// <summary>
		/// Fully qualified because System.ComponentModel, which is imported above, also declares a
		/// License type, and the bare name would be ambiguous.
		/// </summary>
		public Table<GarteLio.GallevanDatabase.License> Licenses
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<GarteLio.GallevanDatabase.License>();
			}
		}

		public Table<BackgroundTask> BackgroundTasks
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<BackgroundTask>();
			}
		}

		public Table<JobItemContour> JobItemContours
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<JobItemContour>();
			}
		}

		public Table<ScanSlab> ScanSlabs
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<ScanSlab>();
			}
		}

		public Table<Template> Templates
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Template>();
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
				return this.GetTable<WishListSlab>();
			}
		}

		public Table<Company> Companies
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Company>();
			}
		}

		public Table<PropertyConversion> PropertyConversions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<PropertyConversion>();
			}
		}

		public Table<JobSlabContour> JobSlabContours
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<JobSlabContour>();
			}
		}

		public Table<Slabtribute_Thickness> Slabtribute_Thicknesses
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.GetTable<Slabtribute_Thickness>();
			}
		}

		/// <summary>
		/// ExecuteMethodCall reads the procedure name and parameter mapping from the attributes of
		/// the method that MethodInfo.GetCurrentMethod returns. NoInlining keeps this method in its
		/// own stack frame so that lookup finds it and not its caller. Each stored-procedure
		/// wrapper in this class follows the same pattern. The ISingleResult streams rows from the
		/// open reader and can be enumerated only once.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.GetRoles")]
		public ISingleResult<GetRolesResult> GetRoles()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<GetRolesResult>)(result.ReturnValue));
		}

		/// <summary>
		/// Arguments are passed to the procedure in declaration order, and the returned int is the
		/// procedure's RETURN value, not a row count.
		/// </summary>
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

		/// <summary>
		/// The ref argument is sent as the input value of an output parameter; after the call
		/// GetParameterValue(0) reads the value the procedure wrote back and replaces the caller's
		/// string with it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.CreateInventoryID")]
		public int CreateInventoryID([Parameter(DbType = "nvarchar(32)")] ref string newInventoryID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), newInventoryID);
			newInventoryID = ((string)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}

		/// <summary>
		/// Same output-parameter handling as CreateInventoryID: the first parameter's value after
		/// the call becomes the caller's newJobID.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.CreateJobID")]
		public int CreateJobID([Parameter(DbType = "nvarchar(32)")] ref string newJobID)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), newJobID);
			newJobID = ((string)(result.GetParameterValue(0)));
			return ((int)(result.ReturnValue));
		}

		/// <summary>
		/// A null idCount is sent as SQL NULL; the generated IDs come back as rows of the single
		/// result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "dbo.CreateMultipleInventoryID")]
		public ISingleResult<CreateMultipleInventoryIDResult> CreateMultipleInventoryID([Parameter(DbType = "int")] int? idCount)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), idCount);
			return ((ISingleResult<CreateMultipleInventoryIDResult>)(result.ReturnValue));
		}

		/// <summary>
		/// IsComposable marks a SQL function rather than a procedure, so LINQ to SQL can also call
		/// it inside a query. The result is nullable because the function can return NULL.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[FunctionAttribute(Name = "SSAdmin.ColumnExists", IsComposable = true)]
		public bool? ColumnExists([Parameter(DbType = "nvarchar(128)")] string schemaName, [Parameter(DbType = "nvarchar(128)")] string tableName, [Parameter(DbType = "nvarchar(128)")] string columnName)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), schemaName, tableName, columnName);
			return ((bool?)(result.ReturnValue));
		}

		/// <summary>
		/// With no Name in the Parameter attributes, LINQ to SQL takes the SQL parameter names from
		/// the C# names, which is why these are capitalized to match the procedure's.
		/// </summary>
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

		/// <summary>
		/// The Actions.* wrappers share one shape: an id, then field, stateFrom and stateTo strings
		/// of up to 32 characters, returning the procedure's RETURN value.
		/// </summary>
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

		/// <summary>
		/// Same shape as the other Actions wrappers plus a property column and a value, the value
		/// mapped as a one-character nvarchar.
		/// </summary>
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

		/// <summary>
		/// The Variant type sends the boxed argument as sql_variant; the AdminSessionID setter
		/// passes an int here.
		/// </summary>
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

		/// <summary>
		/// The XElement is sent as an SQL xml parameter.
		/// </summary>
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
			// BASE TABLE leaves out views. Tables of every schema are listed, so the same name in
			// two schemas appears twice.
			return ExecuteQuery<string>("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME").ToList();
		}

		/// <summary>
		/// The procedures triggered by columns of the table; their Column reads Table.Column or
		/// [Table].[Column].
		/// </summary>
		public List<TriggeredProcedure> GetTriggeredProceduresForTable(string table)
		{
			// StartsWith becomes a SQL LIKE prefix test. The trailing dot keeps table "Slab" from
			// matching a column stored as "Slabs.Width"; the bracketed form catches
			// "[Slab].[Width]".
			return TriggeredProcedures.Where(procedure => procedure.Column.StartsWith(table + ".") || procedure.Column.StartsWith("[" + table + "].")).ToList();
		}

		/// <summary>
		/// The choices of the Material slabtribute.
		/// </summary>
		public List<string> ValidMaterials()
		{
			// The filter follows the SlabtributeDefinition association, so it runs as one joined
			// query. No ordering is applied, and duplicate choices are kept.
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
			// The resource is looked up by its full manifest name in the assembly that declares
			// this class, and the whole script is returned as one string.
			using (Stream stream = typeof(GallevanDBDataContext).Assembly.GetManifestResourceStream(resourcePath))
			using (StreamReader reader = new StreamReader(stream))
			{
				return reader.ReadToEnd();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public ConnectionParameters GetConnectionParameters()
		{
			// Built from the live connection on each call, so only the connection string details
			// are filled; FileHelper falls back to it when the saved connection does not match.
			return new ConnectionParameters(Connection);
		}

		public FileHelper FileHelper
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Made once, from the saved connection this context was opened on when there is one:
				// only that one knows the data folder.
				if (fileHelper == null)
				{
					ConnectionParameters current = GarteLio.PublicSettings.CurrentConnection;
					// Data sources are compared as plain strings, so "." and "localhost" count as
					// different servers and the fallback is used. A null CurrentConnection also
					// takes the fallback.
					fileHelper = (current != null && new SqlConnectionStringBuilder(current.ConnectionString).DataSource == new SqlConnectionStringBuilder(Connection.ConnectionString).DataSource ? current : GetConnectionParameters()).CreateFileHelper();
				}
				return fileHelper;
			}
		}

		public bool SuppressInterface
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return suppressInterface;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				suppressInterface = value;
			}
		}

		public int DBVersion
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Unlike the static GetDBVersion, this read catches nothing: a missing
				// ExtendedProperties table or a stored value that is not a number throws to the
				// caller. A missing row gives 50.
				return GetExtendedNumber("DBVersion", 50);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDataDirectory()
		{
			return FileHelper.DataDir;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetGCodeDirectory()
		{
			// The GCode, Jobs, Forms and JobSheets folders are fixed subfolders of the data
			// folder, joined through FileHelper.Combine.
			return FileHelper.Combine(GetDataDirectory(), "GCode");
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobsDirectory()
		{
			return FileHelper.Combine(GetDataDirectory(), "Jobs");
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetFormsDirectory()
		{
			return FileHelper.Combine(GetDataDirectory(), "Forms");
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobDirectory(Job job)
		{
			return FileHelper.JobDir(job);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobSheetDirectory()
		{
			return FileHelper.Combine(GetDataDirectory(), "JobSheets");
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetJobItemDirectory(JobItem jobItem)
		{
			return FileHelper.JobItemDir(jobItem);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetCalibrationDirectory()
		{
			return FileHelper.GetCalibrationDir();
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetLabelDirectory()
		{
			return FileHelper.LabelsDir;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetLocationMarkDirectory()
		{
			// An empty name gives the base location-mark folder.
			return FileHelper.LocationMarkDir("");
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public List<Guid> JobsForSlab(Guid slabID)
		{
			// DISTINCT collapses repeats: if a slab is used by two items of the same job, that
			// job's ID is returned once. The slab ID is sent as a query parameter.
			return ExecuteQuery<Guid>("SELECT DISTINCT [JobItems].[JobUID] FROM [JobSlabs] JOIN [JobItems] ON [JobItems].[JobItemID] = [JobSlabs].[JobItemUID] WHERE [JobSlabs].[SlabUID] = {0}", slabID).ToList();
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private string GetDefaultState(string source)
		{
			// The default state is a property of the source's table (Slabs or Layouts).
			return GetTableProperty(source, "DefaultState");
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void SetDefaultState(string source, string defaultState)
		{
			SetTableProperty(source, "DefaultState", defaultState);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public IOrderedQueryable<State> GetJobLayoutStates()
		{
			// The query is deferred: it runs only when enumerated, so this context must still be
			// open then. States are ordered by Ordinal.
			return States.Where(state => state.Target == Settings.Default.cLayoutDefaultStateSource).OrderBy(state => state.Ordinal);
		}

		/// <summary>
		/// Stored as a SQL Server extended property on a table, not as an ExtendedProperties row. A
		/// null value drops it, and the setter ignores SetTableProperty's bool result, so a failed
		/// write is only logged.
		/// </summary>
		public string DefaultSlabState
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetDefaultState(Settings.Default.cDefaultStateSource);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetDefaultState(Settings.Default.cDefaultStateSource, value);
			}
		}

		public string DefaultLayoutState
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetDefaultState(Settings.Default.cLayoutDefaultStateSource);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetDefaultState(Settings.Default.cLayoutDefaultStateSource, value);
			}
		}

		/// <summary>
		/// Written as "True" or "False". A missing or unreadable value reads false, which
		/// SetSystemUnits uses to record inch units.
		/// </summary>
		public bool SystemUnitsMetric
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("SystemUnitsMetric");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("SystemUnitsMetric", value.ToString());
			}
		}

		/// <summary>
		/// Returns the database-wide AllowLiveEdit flag; nothing here checks the current user.
		/// </summary>
		public bool UserCanLiveEdit
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return AllowLiveEdit;
			}
		}

		public bool AllowLiveEdit
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("AllowLiveEdit");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("AllowLiveEdit", value.ToString());
			}
		}

		/// <summary>
		/// The raw stored text is returned without parsing; null when the row is missing.
		/// </summary>
		public string ZeroTolerance
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("ZeroTolerance") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("ZeroTolerance", value);
			}
		}

		public string ServerSlabQueueDirectory
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("ServerSlabQueueDirectory") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("ServerSlabQueueDirectory", value);
			}
		}

		public bool QueueIDExistsUpdate
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("QueueIDExistsUpdate");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("QueueIDExistsUpdate", value.ToString());
			}
		}

		public bool QueueIDDoesntExistUseSlabID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("QueueIDDoesntExistUseSlabID");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("QueueIDDoesntExistUseSlabID", value.ToString());
			}
		}

		/// <summary>
		/// Read-only here; the value can only be set in the database.
		/// </summary>
		public bool UseOldHoldLogic
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("UseOldHoldLogic");
			}
		}

		public bool LocatorAutomationMode
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("LocatorAutomationMode");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("LocatorAutomationMode", value.ToString());
			}
		}

		public bool CanEditUsableSize
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("CanEditUsableSize");
			}
		}

		public bool PreventRemoteDXFOutputUpdate
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("PreventRemoteDXFOutputUpdate");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("PreventRemoteDXFOutputUpdate", value.ToString());
			}
		}

		/// <summary>
		/// True only when the table property equals the configured yes string exactly. Setting
		/// false writes null, which SetTableProperty takes as a drop, so false means the property
		/// is absent.
		/// </summary>
		public bool DisableManufacturerProduct
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetTableProperty(Settings.Default.cSlabtributeDefinitionTable, Settings.Default.cDisableManufacturerProductProperty) == Settings.Default.cToOneYesStringy;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetTableProperty(Settings.Default.cSlabtributeDefinitionTable, Settings.Default.cDisableManufacturerProductProperty, value ? Settings.Default.cToOneYesStringy : null);
			}
		}

		public GarviZo.Unit.Millimeter CalibrationDotDistance
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Stored in millimetres; none stored gives null.
				string value = CompatibleGetExtendedProperty("CalibrationDotDistance") as string;
				// Parsed with the invariant culture, so '.' is the decimal point whatever the
				// machine's culture: stored "12.5" reads back as 12.5 mm, and a null value writes
				// null.
				return value == null ? null : new GarviZo.Unit.Millimeter(double.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("CalibrationDotDistance", value?.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public bool CloudDBEnabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("CloudDBEnabled");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("CloudDBEnabled", value.ToString());
			}
		}

		public bool IncrementInventoryIDDisabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("IncrementInventoryIDDisabled");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("IncrementInventoryIDDisabled", value.ToString());
			}
		}

		public bool IncrementJobIDDisabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("IncrementJobIDDisabled");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("IncrementJobIDDisabled", value.ToString());
			}
		}

		public int DisplayDecimalPlaces
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A missing row gives 0; a stored value that is not a whole number makes Convert
				// throw.
				return GetExtendedNumber("DisplayDecimalPlaces", 0);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("DisplayDecimalPlaces", value.ToString());
			}
		}

		public int LocationPositionLimit
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedNumber("LocationPositionLimit", 0);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("LocationPositionLimit", value.ToString());
			}
		}

		public List<string> AFrames
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Stored as one comma-separated list.
				string value = CompatibleGetExtendedProperty("AFrames") as string;
				// Split keeps spaces and empty entries: "A1,A2" gives two names, but "A1, A2"
				// gives "A1" and " A2". An empty list is written as "" and reads back empty.
				return string.IsNullOrEmpty(value) ? new List<string>() : value.Split(',').ToList();
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("AFrames", value == null ? null : string.Join(",", value));
			}
		}

		public int ZeroPadPlaces
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedNumber("ZeroPadPlaces", 0);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("ZeroPadPlaces", value.ToString());
			}
		}

		public string RemnantClearProperties
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("RemnantClearProperties") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("RemnantClearProperties", value);
			}
		}

		public List<string> IgnoreHierarchy
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Stored as one comma-separated list.
				string value = CompatibleGetExtendedProperty("IgnoreHierarchy") as string;
				// Same format as AFrames: a null list is written as null, an empty one as "", and
				// both read back as an empty list.
				return string.IsNullOrEmpty(value) ? new List<string>() : value.Split(',').ToList();
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("IgnoreHierarchy", value == null ? null : string.Join(",", value));
			}
		}

		public BackgroundPrinterSettings BackgroundPrinterSettings
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Stored as XML.
				string value = CompatibleGetExtendedProperty("BackgroundPrinterSettings") as string;
				// A missing or empty value gives a default settings object. Malformed XML makes
				// Deserialize throw InvalidOperationException to the caller.
				return string.IsNullOrEmpty(value) ? new BackgroundPrinterSettings() : (BackgroundPrinterSettings)new XmlSerializer(typeof(BackgroundPrinterSettings)).Deserialize(new StringReader(value));
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// A new XmlSerializer and StringWriter are made on each write, and the whole
				// object is stored as one XML string.
				StringWriter writer = new StringWriter();
				new XmlSerializer(typeof(BackgroundPrinterSettings)).Serialize(writer, value);
				SetExtendedProperty("BackgroundPrinterSettings", writer.ToString());
			}
		}

		public bool UpdateTimeStampEnabled
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("UpdateTimeStampEnabled");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("UpdateTimeStampEnabled", value.ToString());
			}
		}

		public string LastInventoryID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The raw stored text; nothing here parses or increments it.
				return CompatibleGetExtendedProperty("LastInventoryID") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("LastInventoryID", value);
			}
		}

		public string LastJobID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("LastJobID") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("LastJobID", value);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetTableProperty(string table, string property)
		{
			// A property of the table in SQL Server's own extended properties; none gives null.
			return ExecuteQuery<string>("SELECT CAST([value] AS nvarchar(max)) FROM fn_listextendedproperty({0}, 'SCHEMA', 'dbo', 'TABLE', {1}, NULL, NULL)", property, table).FirstOrDefault();
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetTableProperty(string table, string property, string value)
		{
			try
			{
				// The property is dropped and added again; a null value leaves it dropped.
				if (GetTableProperty(table, property) != null)
				{
					ExecuteCommand("EXEC sp_dropextendedproperty @name = {0}, @level0type = 'SCHEMA', @level0name = 'dbo', @level1type = 'TABLE', @level1name = {1}", property, table);
				}
				if (value != null)
				{
					ExecuteCommand("EXEC sp_addextendedproperty @name = {0}, @value = {2}, @level0type = 'SCHEMA', @level0name = 'dbo', @level1type = 'TABLE', @level1name = {1}", property, table, value);
				}
				return true;
			}
			catch (Exception ex)
			{
				Logger.Log(ex, "SetTableProperty", LogEntryType.Error, false, null);
				return false;
			}
		}

		public Dictionary<string, Object> LastSlabtributes
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Stored as JSON.
				string value = CompatibleGetExtendedProperty("LastSlabtributes") as string;
				// Json.NET fills the values with its own types: whole numbers come back as long,
				// others as double, and nested objects as JSON tokens, not the types that were
				// saved. Setting null writes "null", which reads back as null.
				return string.IsNullOrEmpty(value) ? new Dictionary<string, object>() : Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("LastSlabtributes", Newtonsoft.Json.JsonConvert.SerializeObject(value));
			}
		}

		public string PresentationOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("PresentationOptions") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("PresentationOptions", value);
			}
		}

		public string WebPresentationOptions
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("WebPresentationOptions") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("WebPresentationOptions", value);
			}
		}

		public string BackupProperty
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("BackupProperty") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("BackupProperty", value);
			}
		}

		public bool DisableAutomaticPhoto
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("DisableAutomaticPhoto");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("DisableAutomaticPhoto", value.ToString());
			}
		}

		public bool BackupFailure
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("BackupFailure");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("BackupFailure", value.ToString());
			}
		}

		public int AdminSessionID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Read from ExtendedProperties, but the setter goes through
				// dbo.UpdateAdminSessionID rather than SetExtendedProperty. A missing row reads 0.
				return GetExtendedNumber("AdminSessionID", 0);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				UpdateAdminSessionID(value);
			}
		}

		public string LastAdminModification
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CompatibleGetExtendedProperty("LastAdminModification") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The string is passed to the procedure as a sql_variant.
				UpdateLastAdminModification(value);
			}
		}

		public bool WarnDuplicateInventoryID
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("WarnDuplicateInventoryID");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("WarnDuplicateInventoryID", value.ToString());
			}
		}

		public DateTime BackupTime
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				string value = CompatibleGetExtendedProperty("BackupTime") as string;
				// A missing or empty value gives default(DateTime), which is DateTime.MinValue.
				// The setter writes the round-trip "o" format, which DateTime.Parse reads back
				// with the invariant culture.
				return string.IsNullOrEmpty(value) ? default(DateTime) : DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("BackupTime", value.ToString("o", System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public List<string> GetLabelFileNames()
		{
			string labelDirectory = GetLabelDirectory();
			// Only file names are returned, without their folder and without files in subfolders;
			// a missing label folder gives an empty list.
			return Directory.Exists(labelDirectory) ? Directory.GetFiles(labelDirectory).Select(Path.GetFileName).ToList() : new List<string>();
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveJobData(Job job)
		{
			// A null job is a no-op. Reading JobItems loads the job's items through the
			// association when not loaded yet.
			if (job == null)
			{
				return;
			}
			foreach (JobItem item in job.JobItems)
			{
				RemoveJobItemData(item);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void RemoveJobItemData(JobItem jobItem)
		{
			// Only the item's folder on disk is removed; its database rows stay.
			FileHelper.RemoveDirectory(GetJobItemDirectory(jobItem));
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetUser()
		{
			// SUSER_SNAME gives the login name of this session, a Windows account or a SQL login.
			return ExecuteQuery<string>("SELECT SUSER_SNAME()").FirstOrDefault();
		}

		public bool Locked
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return GetExtendedFlag("Locked");
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Logging runs first inside its own try, so a logging failure is swallowed and the
				// flag is still written.
				try
				{
					Logger.LogVerboseEvent(Utils.NSB("GHGSPxIXGwdQm54hGT9Up3/6IVSPkn/AGQlE09ZVm7ZndkeFtOHfh6jFJ5nqP0USIl+KRXMVr0KszdKBT9vtayRZ0j4F8B1OzqD+OvfPYv0mTIU8Qd3ageh6sLCE"));
					Logger.Log((new StackTrace()).ToString(), Utils.NSB("EDc/GNT+BiO3FdEeukj3IF858Te1BVBb/Oth2k0Xzt4="), LogEntryType.Debug, true, Utils.NSB("034/rYIxG+a2+3qQXgNpZ2aOZiI2W18jYnb3baN1WWu2B/XAtdYzrlITF4M/Z+GJkH/+XTpdO06bjHp+/i+Wn84abeMHfSap5z6eehqXLZrK8ba4ERBSuzQ/gSNiQH0c"));
				}
				catch
				{
				}
				SetExtendedProperty("Locked", value.ToString());
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetWipeScript(string connectionDatabase)
		{
			// Other sessions are put out first, so the database can be dropped.
			return "ALTER DATABASE " + QuoteName(connectionDatabase) + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE " + QuoteName(connectionDatabase);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ValidateSpecialDatabasePermissions(string connectionString)
		{
			// Exceptions that escape UpdateSpecialDatabasePermissions are logged under this
			// method's tag and read as false; otherwise its result is passed on.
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

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool UpdateSpecialDatabasePermissions(string connectionString)
		{
			try
			{
				// Opening the connection or reading the script resource can throw here; those
				// failures reach the outer catch, while a failure of the script itself reaches the
				// inner one. Both log and return false.
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					string script = GetScript(PermissionsUpdateScriptResourcePath);
					try
					{
						// With this set, SQL errors of severity 16 or lower arrive as InfoMessage
						// events instead of exceptions, so the script carries on past them and
						// each message is logged with the database name. The whole script is sent
						// as one command.
						sqlConnection.FireInfoMessageEventOnUserErrors = true;
						sqlConnection.InfoMessage += delegate(object sender, SqlInfoMessageEventArgs e)
						{
							Logger.LogVerboseEvent(((SqlConnection)sender).Database + " -- " + e.Message);
						};
						new SqlCommand(script, sqlConnection).ExecuteNonQuery();
					}
					catch (Exception ex)
					{
						Logger.Log(ex, "UpdateSpecialDatabasePermissions", LogEntryType.Error, false, null);
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Log(ex, "UpdateSpecialDatabasePermissions", LogEntryType.Error, false, null);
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
					// The query's result is discarded. Only an exception whose message contains
					// "Login failed" gives false; any other failure, including a failing query,
					// still returns true.
					new SqlCommand("select name from sysdatabases where sid=SUSER_SID()", sqlConnection).ExecuteScalar();
				}
			}
			catch (Exception ex)
			{
				if (ex.Message.Contains("Login failed"))
				{
					return false;
				}
			}
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TestForServer(string connectionString, out string error)
		{
			error = null;
			try
			{
				// Only opening the connection is tested; no database objects are read, so a
				// missing catalog still passes when the server lets the login connect.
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
		/// message and existsButEmpty marks the missing-table or missing-ID case.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TestConnection(string connectionString, out string error, out bool existsButEmpty)
		{
			error = null;
			existsButEmpty = false;
			try
			{
				// The application name is replaced by the configured one, so the test's session
				// shows under the program's name on the server.
				connectionString = new SqlConnectionStringBuilder(connectionString) { ApplicationName = Settings.Default.ApplicationName }.ConnectionString;
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					new SqlCommand("select top 1 [ID] from [Slab]", sqlConnection).ExecuteScalar();
				}
			}
			catch (Exception ex)
			{
				// These messages are taken to mean the database exists but is empty. The test depends
				// on SQL Server's English error text, so localized server messages would not set
				// the flag.
				if (ex.Message.Contains("Invalid column name 'ID'") || ex.Message.Contains("Invalid object name 'Slab'"))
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
			// A database name cannot be a parameter: it is quoted as an identifier.
			return "CREATE DATABASE " + QuoteName(connectionDatabase);
		}

		private static string QuoteName(string name)
		{
			// A closing bracket is doubled so the name stays one identifier: "a]b" becomes
			// "[a]]b]".
			return "[" + name.Replace("]", "]]") + "]";
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetUseScript(string connectionDatabase)
		{
			// Needed because the setup connection has no catalog: USE switches that session to the
			// new database before the build scripts run.
			return "USE " + QuoteName(connectionDatabase);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetBuildScript()
		{
			return GetScript(BuildScriptResourcePath);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetBuildDataScript()
		{
			return GetScript(BuildDataScriptResourcePath);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool CreateDatabase(DBSetupAndUpgradeParameters dbSetupAndUpgradeParameters, bool justCreateTables)
		{
			// On the server without a database: the database is created unless it stands already,
			// then its tables and first data are built in it, each script as one batch.
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(dbSetupAndUpgradeParameters.ConnectionStringNoCatalog))
				{
					sqlConnection.Open();
					// For an existing but empty database the CREATE is skipped and only the tables
					// and data are built.
					if (!justCreateTables)
					{
						new SqlCommand(GetCreateScript(dbSetupAndUpgradeParameters.ConnectionDatabase), sqlConnection).ExecuteNonQuery();
					}
					new SqlCommand(GetUseScript(dbSetupAndUpgradeParameters.ConnectionDatabase), sqlConnection).ExecuteNonQuery();
					// The order matters: the tables script runs before the data script that fills
					// them. A failure at any step leaves the steps before it done, so a database
					// can remain without its tables.
					new SqlCommand(GetBuildScript(), sqlConnection).ExecuteNonQuery();
					new SqlCommand(GetBuildDataScript(), sqlConnection).ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				GallevanDBUpgrade.SetUpgradeStatus("The database could not be created: " + ex.Message);
				Logger.Log(ex, "CreateDatabase", LogEntryType.Error, false, null);
				return false;
			}
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetDBVersion(string sqlConnection, int currentDBVersion)
		{
			using (SqlConnection connection = new SqlConnection(sqlConnection))
			{
				connection.Open();
				// Both values are written into the SQL text: with version 56 it reads exec
				// dbo.SetExtendedProperty 'DBVersion', 56. The timeout comes from application
				// settings.
				new SqlCommand(string.Format("exec dbo.SetExtendedProperty '{0}', {1}", "DBVersion", currentDBVersion), connection)
				{
					CommandTimeout = Settings.Default.SSLowDBTimeout
				}.ExecuteNonQuery();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool OperatingOnLocalMachine(DBSetupAndUpgradeParameters dbUpgradeParams)
		{
			// The server part of the data source, before any instance name, names this machine.
			string server = new SqlConnectionStringBuilder(dbUpgradeParams.ConnectionString).DataSource.Split('\\')[0].Trim();
			// Examples: "SHOP1\SQLEXPRESS" gives "SHOP1", which matches when that is this
			// machine's name; "(local)\SQL01" gives "(local)". "." and "(local)" are compared
			// case-sensitively, localhost and the machine name ignoring case.
			return server == "." || server == "(local)" || string.Equals(server, "localhost", StringComparison.OrdinalIgnoreCase) || server == "127.0.0.1" || string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static bool UpgradeAsNeeded(DBSetupAndUpgradeParameters dbUpgradeParams)
		{
			// DBVersionHigh also covers a failed version check, since CheckVersion returns it on
			// any exception; that is why the status message names both cases.
			switch (CheckVersion(dbUpgradeParams.ConnectionString))
			{
				case VersionCheck.DBVersionOK:
					return true;
				case VersionCheck.DBVersionTooLow:
					return GallevanDBUpgrade.UpgradeDatabase(dbUpgradeParams);
				default:
					GallevanDBUpgrade.SetUpgradeStatus("The database is newer than this program, or its version could not be read.");
					return false;
			}
		}

		/// <summary>
		/// A database that answers is upgraded as needed; one that is not there, is empty or is to
		/// be made anew is created with its units and the current version first.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static bool SetupDatabase(DBSetupAndUpgradeParameters dbSetupAndUpgradeParameters, bool forceCreate, bool justCreateTables, bool inchUnits)
		{
			// A database that answers is only upgraded unless forceCreate is set. Otherwise, for a
			// server reached but without the Slab table, existsButEmpty is true and the CREATE is
			// skipped; when the database is not there at all, it is created first.
			if (TestConnection(dbSetupAndUpgradeParameters.ConnectionString, out string error, out bool existsButEmpty) && !forceCreate)
			{
				return UpgradeAsNeeded(dbSetupAndUpgradeParameters);
			}
			if (error != null)
			{
				GallevanDBUpgrade.SetUpgradeStatus(error);
			}
			if (!CreateDatabase(dbSetupAndUpgradeParameters, justCreateTables || existsButEmpty))
			{
				return false;
			}
			// Units and version are stamped before UpgradeAsNeeded, so a fresh build reads as
			// version 56 and is reported OK instead of being upgraded from the assumed 50.
			SetSystemUnits(dbSetupAndUpgradeParameters, inchUnits);
			SetDBVersion(dbSetupAndUpgradeParameters.ConnectionString, CurrentDBVersion);
			return UpgradeAsNeeded(dbSetupAndUpgradeParameters);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private static void SetSystemUnits(DBSetupAndUpgradeParameters dbSetupAndUpgradeParameters, bool inchUnits)
		{
			// A temporary context is opened on the new database to write the flag and is disposed
			// at once; inch units store "False".
			using (GallevanDBDataContext database = new GallevanDBDataContext(dbSetupAndUpgradeParameters.ConnectionString))
			{
				database.SystemUnitsMetric = !inchUnits;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public object CompatibleGetExtendedProperty(string property)
		{
			// The same read as the static form, on this context's connection; none stored gives null.
			return ExecuteQuery<string>("Select TOP 1 [Value] from [ExtendedProperties] where [Name] = {0}", property).FirstOrDefault();
		}

		/// <summary>
		/// A flag among the extended properties: "True" or "False"; none stored is false.
		/// </summary>
		private bool GetExtendedFlag(string property)
		{
			// bool.TryParse ignores case, so "true" and "TRUE" count; "yes", "1" or a missing row
			// read false.
			return bool.TryParse(CompatibleGetExtendedProperty(property) as string, out bool flag) && flag;
		}

		/// <summary>
		/// A whole number among the extended properties; none stored gives missing.
		/// </summary>
		private int GetExtendedNumber(string property, int missing)
		{
			string value = CompatibleGetExtendedProperty(property) as string;
			// Example: "3" gives 3 and a missing row gives the fallback, but "" or "abc" makes
			// Convert throw FormatException.
			return value == null ? missing : Convert.ToInt32(value);
		}

		/// <summary>
		/// Writes an extended property through dbo.SetExtendedProperty, as SetDBVersion does.
		/// </summary>
		private void SetExtendedProperty(string property, string value)
		{
			// The name and value go as SQL parameters; the procedure's result is not checked here.
			ExecuteCommand("exec dbo.SetExtendedProperty {0}, {1}", property, value);
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public static object CompatibleGetExtendedProperty(string connectionString, string property)
		{
			object data = default(object);
			try
			{
				using (SqlConnection sqlConnection = new SqlConnection(connectionString))
				{
					sqlConnection.Open();
					string query = "Select TOP 1 [Value] from [ExtendedProperties] where [Name] = @name";
					SqlCommand sqlCommand = new SqlCommand(query, sqlConnection);
					sqlCommand.Parameters.AddWithValue("@name", (object)property ?? DBNull.Value);
					// ExecuteScalar returns null only when no row matches; a row whose Value is
					// NULL gives DBNull, whose ToString is "", so that case returns an empty
					// string. A missing row is logged with the property and database names.
					object value = sqlCommand.ExecuteScalar();
					if (value != null)
					{
						data = value.ToString();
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
				// Any failure, including a missing ExtendedProperties table, is logged here and
				// returns null rather than throwing.
				Logger.Log(ex, "CompatibleGetExtendedProperty", LogEntryType.Error, false, null);
			}
			return data;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetDBVersion(string connectionString)
		{
			int result = default(int);
			try
			{
				object storedVersion = CompatibleGetExtendedProperty(connectionString, "DBVersion");
				// A missing row gives 50. A stored value that is not a whole number, including "",
				// makes Convert throw; result then stays 0 and the error is logged, which
				// CheckVersion reads as too low.
				result = ((storedVersion == null) ? 50 : Convert.ToInt32(storedVersion.ToString()));
			}
			catch (Exception ex)
			{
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
				// Versions below the current one (56) are too low, exactly it is OK and anything
				// above is high. Because GetDBVersion maps a missing DBVersion property or a missing
				// ExtendedProperties table to 50, such a database is reported as too low.
				result = ((dBVersion < CurrentDBVersion) ? VersionCheck.DBVersionTooLow : ((dBVersion == CurrentDBVersion) ? VersionCheck.DBVersionOK : VersionCheck.DBVersionHigh));
			}
			catch (Exception ex)
			{
				Logger.Log(ex, "CheckVersion", LogEntryType.Error, false, null);
				// Any exception is treated as a version too high, which UpgradeAsNeeded reports
				// and refuses to build on.
				result = VersionCheck.DBVersionHigh;
			}
			return result;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool StandardizedSubmitChanges()
		{
			try
			{
				SubmitChanges();
				// Cleared on success so an earlier failure message is not shown for this submit.
				SQLResults = null;
				return true;
			}
			catch (Exception ex)
			{
				// The failure is kept for the caller to show.
				SQLResults = ex.Message;
				Logger.Log(ex, "StandardizedSubmitChanges", LogEntryType.Error, false, null);
				return false;
			}
		}

		public string SQLResults
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sqlResults;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				sqlResults = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void StandardizedSubmitChanges(ref bool success)
		{
			try
			{
				// success is only ever set to false here, so callers must start it at true; a run
				// of calls then reports whether any of them failed. The failure message is shown
				// to the user.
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
				success = false;
				Logger.Log(ex, "StandardizedSubmitChanges", LogEntryType.Error, false, null);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool CreateMutex()
		{
			// Taking the guard is passing its time gap check.
			return ValidateMutex();
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public bool ValidateMutex()
		{
			try
			{
				// The timestamp is moved to now even when the check fails, so calls closer
				// together than the minimum keep failing. Example with a minimum of 500 ms: calls
				// at 0, 300 and 700 ms fail at 300 (300 < 500) and at 700 (400 < 500). If reading
				// or writing the setting throws, the check counts as passed.
				double totalMilliseconds = DateTime.Now.Subtract(Settings.Default.LastModification).TotalMilliseconds;
				if (totalMilliseconds < (double)Settings.Default.cMinimumMutexMillis)
				{
					Settings.Default.LastModification = DateTime.Now;
					return false;
				}
				Settings.Default.LastModification = DateTime.Now;
				return true;
			}
			catch (Exception)
			{
				return true;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public void ReleaseMutex()
		{
			// Stamping the time here starts a new gap: a CreateMutex sooner than the minimum after
			// this returns false.
			Settings.Default.LastModification = DateTime.Now;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void RaisePropertyChanged([CallerMemberName] string propertyName = "")
		{
			// CallerMemberName fills the calling property's name, so a setter can call this with
			// no argument.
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
				return CompatibleGetExtendedProperty("RemnantSeparator") as string;
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("RemnantSeparator", value);
			}
		}

		public RemnantNameStyle RemnantNaming
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Any stored number is cast to the enum without a range check; a missing row gives
				// 0.
				return (RemnantNameStyle)GetExtendedNumber("RemnantNaming", 0);
			}
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				SetExtendedProperty("RemnantNaming", ((int)value).ToString());
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public string GetRemnantID(int remnantIndex)
		{
			// The remnant's number follows the separator, e.g. "-2".
			return RemnantSeparator + remnantIndex;
		}

		[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		static GallevanDBDataContext()
		{
			// Runs once, before the first instance or static member is used, so every context gets
			// a built mapping source.
			mappingSource = new AttributeMappingSource();
		}

		/// <summary>
		/// A saved connection's details kept as plain string properties that XmlSerializer can
		/// store; Connection and ConnectionString are built from them on demand.
		/// </summary>
		public class ConnectionParameters
		{
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public void BuildDefaultConnectionName()
			{
				// Fills a name only when none is set, e.g. "SHOP1 - SQL01".
				if (string.IsNullOrWhiteSpace(ConnectionName))
				{
					ConnectionName = Environment.MachineName + " - " + Server;
				}
			}

			/// <summary>
			/// The public parameterless constructor is what XmlSerializer needs to read saved
			/// connections back.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectionParameters()
			{
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectionParameters(ConnectionParameters cloneFrom, string name = null)
			{
				// An explicit name overrides the copied one.
				ConnectionName = name ?? cloneFrom.ConnectionName;
				Server = cloneFrom.Server;
				Catalog = cloneFrom.Catalog;
				AttachedFile = cloneFrom.AttachedFile;
				Username = cloneFrom.Username;
				Password = cloneFrom.Password;
				SlabDataDir = cloneFrom.SlabDataDir;
				DataDirUsername = cloneFrom.DataDirUsername;
				DataDirPassword = cloneFrom.DataDirPassword;
				LanCacheDir = cloneFrom.LanCacheDir;
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public ConnectionParameters(DbConnection connection)
			{
				// Only the connection string is known: the data folders stay empty.
				Connection = new SqlConnectionStringBuilder(connection.ConnectionString);
				BuildDefaultConnectionName();
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public override string ToString()
			{
				// The attached file, when there is one, else the server.
				return string.IsNullOrEmpty(AttachedFile) ? Server : AttachedFile;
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
				return base.GetHashCode();
			}

			[XmlIgnore]
			public SqlConnectionStringBuilder Connection
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// A fresh builder is returned on each read, so changes made to it do not flow
					// back. The setter copies only server, catalog and login, and AttachedFile and
					// the folder settings keep their values.
					return new SqlConnectionStringBuilder(ConnectionString);
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					Server = value.DataSource;
					Catalog = value.InitialCatalog;
					Username = value.UserID;
					Password = value.Password;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public FileHelper CreateFileHelper()
			{
				// The FileHelper gets the data folder and its own credentials, which are separate
				// from the SQL login.
				return new FileHelper(DataDirUsername, DataDirPassword, SlabDataDir);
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
			/// An attached file, when there is one, is attached to the database on the server.
			/// </summary>
			[XmlIgnore]
			public string ConnectionString
			{
				get
				{
					SqlConnectionStringBuilder connection = new SqlConnectionStringBuilder();
					connection.DataSource = Server;
					// The AttachDBFilename key is written only when a file is set, so a plain
					// server connection string carries no empty file entry.
					if (!string.IsNullOrEmpty(AttachedFile))
						connection.AttachDBFilename = AttachedFile;
					connection.InitialCatalog = Catalog;
					connection.UserID = Username;
					connection.Password = Password;
					return connection.ConnectionString;
				}
			}
		}

		/// <summary>
		/// The state of one setup or upgrade run: the connection string and derived forms, the file
		/// helper and data folder, a continue flag, one shared open connection, and delegate hooks
		/// that the caller sets and this class only stores.
		/// </summary>
		public class DBSetupAndUpgradeParameters : IDisposable
		{
			private readonly string connectionString;
			private readonly GallevanDBUpgrade.UpgradeHierarchy upgradeHierarchy;
			private readonly FileHelper databaseFileHelper;
			private readonly string dataDirectory;
			/// <summary>
			/// Starts true in the constructor; only stored and returned here.
			/// </summary>
			private bool bContinue;
			private SqlConnection sqlConInstance;
			private bool disposed;
			private Action<MessageForm> upgradeQuickSlabToTemplates;
			private Action<MessageForm> upgradeLayoutsToDatabase;
			private Action<MessageForm> upgradeToCompressed;
			private Action<MessageForm, SqlConnection> upgradeSlabNominalArea;
			private Action<MessageForm> upgradeDatabaseCalibrations;
			private Action<MessageForm> fix57SlabtributeDefinitions;

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public DBSetupAndUpgradeParameters(string connectionString, GallevanDBUpgrade.UpgradeHierarchy upgradeHierarchy, FileHelper databaseFileHelper, string dataDirectory)
			{
				this.connectionString = connectionString;
				this.upgradeHierarchy = upgradeHierarchy;
				this.databaseFileHelper = databaseFileHelper;
				this.dataDirectory = dataDirectory;
				bContinue = true;
			}

			public string ConnectionString
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return connectionString;
				}
			}

			public bool BContinue
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return bContinue;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					bContinue = value;
				}
			}

			public string ConnectionStringNoCatalog
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// The same server and login, without a database: for creating or dropping it.
					return new SqlConnectionStringBuilder(connectionString) { InitialCatalog = "" }.ConnectionString;
				}
			}

			public FileHelper DatabaseFileHelper
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return databaseFileHelper;
				}
			}

			public string DataDirectory
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return dataDirectory;
				}
			}

			public SqlConnection SqlConInstance
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// One connection, opened on first use, for every step of the upgrade; Dispose closes it.
					if (sqlConInstance == null)
					{
						sqlConInstance = new SqlConnection(connectionString);
						sqlConInstance.Open();
					}
					return sqlConInstance;
				}
			}

			public string ConnectionDatabase
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// An empty string when the connection string names no catalog.
					return new SqlConnectionStringBuilder(connectionString).InitialCatalog;
				}
			}

			public Action<MessageForm> UpgradeQuickSlabToTemplates
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return upgradeQuickSlabToTemplates;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					upgradeQuickSlabToTemplates = value;
				}
			}

			public Action<MessageForm> UpgradeLayoutsToDatabase
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return upgradeLayoutsToDatabase;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					upgradeLayoutsToDatabase = value;
				}
			}

			public Action<MessageForm> UpgradeToCompressed
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return upgradeToCompressed;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					upgradeToCompressed = value;
				}
			}

			public Action<MessageForm, SqlConnection> UpgradeSlabNominalArea
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return upgradeSlabNominalArea;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					upgradeSlabNominalArea = value;
				}
			}

			public Action<MessageForm> UpgradeDatabaseCalibrations
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return upgradeDatabaseCalibrations;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					upgradeDatabaseCalibrations = value;
				}
			}

			public Action<MessageForm> Fix57SlabtributeDefinitions
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return fix57SlabtributeDefinitions;
				}
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					fix57SlabtributeDefinitions = value;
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
					return upgradeHierarchy;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			public bool Disposed
			{
				[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return disposed;
				}
			}

			[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
			protected void Dispose(bool disposing)
			{
				// disposed is set even when there was no connection to close, so a second Dispose
				// finds it set and does nothing. Dispose(false) leaves the connection alone.
				if (!disposed && disposing && sqlConInstance != null)
				{
					sqlConInstance.Dispose();
					sqlConInstance = null;
				}
				disposed = true;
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
