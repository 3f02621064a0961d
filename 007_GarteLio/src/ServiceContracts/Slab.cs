/*
 * Maps one row of the dbo.Slabs table to an object that LINQ to SQL can query, track and save,
 * with each column as a property and each relation as an EntitySet or EntityRef. Every column
 * setter follows one sequence: stop if the value is equal, run the Changing hook, raise
 * PropertyChanging, write the field, raise PropertyChanged, run the Changed hook. The two ends of
 * each relation stay in step: adding to a collection runs an attach callback that sets the child's
 * reference, and setting a reference updates the other side's collection and copies the key.
 * ParentSlabUID and CalibrationUID refuse direct writes once their reference is loaded or
 * assigned.
 */
#pragma warning disable 1591

namespace ServiceContracts
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Slabs")]
	public partial class Slab : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging raise,
		/// so no allocation happens per set, and a PropertyChanging listener cannot tell from the
		/// args which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(System.String.Empty);
		
		/// <summary>
		/// Backing field for the primary key. The column attribute names it as Storage, so LINQ to
		/// SQL fills it directly when reading rows, without going through the setter and its
		/// events.
		/// </summary>
		private System.Guid _SlabID;
		
		/// <summary>
		/// Key of the parent slab. It is written by the ParentSlabUID setter and also directly by
		/// the Slab1 setter, which keeps it equal to the referenced slab's SlabID or null.
		/// </summary>
		private System.Nullable<System.Guid> _ParentSlabUID;
		
		private int _Template;
		
		private System.Nullable<double> _AreaActual;
		
		private string _Type;
		
		private string _InventoryID;
		
		private bool _InJob;
		
		private System.Nullable<System.DateTime> _HoldDate;
		
		private System.Nullable<double> _UsableB;
		
		private System.Nullable<double> _UsableC;
		
		private System.Nullable<double> _UsableD;
		
		private System.Nullable<double> _UsableRotation;
		
		/// <summary>
		/// Filled from the database after inserts and updates, because its column is marked as
		/// generated with AutoSync.Always.
		/// </summary>
		private System.Nullable<double> _AreaUsable;
		
		private string _SourceID;
		
		private string _Status;
		
		private bool _Consignment;
		
		private System.Nullable<double> _UsableX;
		
		private System.Nullable<double> _UsableY;
		
		private System.Nullable<double> _UsableA;
		
		private System.Nullable<double> _PartialResolutionPixelScale;
		
		private System.Nullable<int> _Brand;
		
		private System.Nullable<long> _AuthenticDigitalSlab;
		
		private string _Version;
		
		private System.Nullable<System.DateTime> _CreationDate;
		
		private string _Origin;
		
		private string _Material;
		
		private string _ThicknessNominal;
		
		private System.Nullable<double> _ThicknessActual;
		
		/// <summary>
		/// Kept equal to Calibration.CalibrationID by the Calibration setter, and null when no
		/// calibration is referenced.
		/// </summary>
		private System.Nullable<System.Guid> _CalibrationUID;
		
		private System.Nullable<double> _PixelScale;
		
		private System.Nullable<double> _LengthActual;
		
		private System.Nullable<double> _WidthActual;
		
		private string _LengthNominal;
		
		private string _WidthNominal;
		
		private string _Lot;
		
		private string _Manufacturer;
		
		private string _Product;
		
		private string _Name;
		
		private bool _Enhanced;
		
		/// <summary>
		/// Children in the Slab_Slab relation, meaning slabs whose ParentSlabUID equals this
		/// SlabID; its attach and detach callbacks set or clear each child's Slab1.
		/// </summary>
		private EntitySet<Slab> _Slabs;

		/// <summary>
		/// These child collections match rows whose SlabUID column equals this SlabID; the
		/// constructor wires their attach and detach callbacks.
		/// </summary>
		private EntitySet<JobSlab> _JobSlabs;

		private EntitySet<JobItemContour> _JobItemContours;

		private EntitySet<WishListSlab> _WishListSlabs;

		private EntitySet<ScanSlab> _ScanSlabs;

		/// <summary>
		/// Parent end of the Slab_Slab relation, the counterpart of another slab's Slabs
		/// collection. Left at its default, so HasLoadedOrAssignedValue stays false until LINQ to
		/// SQL loads it or code assigns Slab1.
		/// </summary>
		private EntityRef<Slab> _Slab1;

		/// <summary>
		/// Reference to the Calibration row named by CalibrationUID, starting in the same unloaded
		/// state as _Slab1.
		/// </summary>
		private EntityRef<Calibration> _Calibration;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// A second part of this partial class may implement these hooks; calling one that has no
		/// implementation does nothing, and its argument is not evaluated. Each Changing hook
		/// receives the new value while the field still holds the old one, and each Changed hook
		/// runs after the write and the PropertyChanged event.
		/// </summary>
		partial void OnCreated();
		partial void OnSlabIDChanging(System.Guid value);
		partial void OnSlabIDChanged();
		partial void OnParentSlabUIDChanging(System.Nullable<System.Guid> value);
		partial void OnParentSlabUIDChanged();
		partial void OnTemplateChanging(int value);
		partial void OnTemplateChanged();
		partial void OnAreaActualChanging(System.Nullable<double> value);
		partial void OnAreaActualChanged();
		partial void OnTypeChanging(string value);
		partial void OnTypeChanged();
		partial void OnInventoryIDChanging(string value);
		partial void OnInventoryIDChanged();
		partial void OnInJobChanging(bool value);
		partial void OnInJobChanged();
		partial void OnHoldDateChanging(System.Nullable<System.DateTime> value);
		partial void OnHoldDateChanged();
		partial void OnUsableBChanging(System.Nullable<double> value);
		partial void OnUsableBChanged();
		partial void OnUsableCChanging(System.Nullable<double> value);
		partial void OnUsableCChanged();
		partial void OnUsableDChanging(System.Nullable<double> value);
		partial void OnUsableDChanged();
		partial void OnUsableRotationChanging(System.Nullable<double> value);
		partial void OnUsableRotationChanged();
		partial void OnAreaUsableChanging(System.Nullable<double> value);
		partial void OnAreaUsableChanged();
		partial void OnSourceIDChanging(string value);
		partial void OnSourceIDChanged();
		partial void OnStatusChanging(string value);
		partial void OnStatusChanged();
		partial void OnConsignmentChanging(bool value);
		partial void OnConsignmentChanged();
		partial void OnEnhancedChanging(bool value);
		partial void OnEnhancedChanged();
		partial void OnUsableXChanging(System.Nullable<double> value);
		partial void OnUsableXChanged();
		partial void OnUsableYChanging(System.Nullable<double> value);
		partial void OnUsableYChanged();
		partial void OnUsableAChanging(System.Nullable<double> value);
		partial void OnUsableAChanged();
		partial void OnPartialResolutionPixelScaleChanging(System.Nullable<double> value);
		partial void OnPartialResolutionPixelScaleChanged();
		partial void OnBrandChanging(System.Nullable<int> value);
		partial void OnBrandChanged();
		partial void OnAuthenticDigitalSlabChanging(System.Nullable<long> value);
		partial void OnAuthenticDigitalSlabChanged();
		partial void OnVersionChanging(string value);
		partial void OnVersionChanged();
		partial void OnCreationDateChanging(System.Nullable<System.DateTime> value);
		partial void OnCreationDateChanged();
		partial void OnOriginChanging(string value);
		partial void OnOriginChanged();
		partial void OnMaterialChanging(string value);
		partial void OnMaterialChanged();
		partial void OnManufacturerChanging(string value);
		partial void OnManufacturerChanged();
		partial void OnProductChanging(string value);
		partial void OnProductChanged();
		partial void OnThicknessNominalChanging(string value);
		partial void OnThicknessNominalChanged();
		partial void OnThicknessActualChanging(System.Nullable<double> value);
		partial void OnThicknessActualChanged();
		partial void OnCalibrationUIDChanging(System.Nullable<System.Guid> value);
		partial void OnCalibrationUIDChanged();
		partial void OnPixelScaleChanging(System.Nullable<double> value);
		partial void OnPixelScaleChanged();
		partial void OnLengthActualChanging(System.Nullable<double> value);
		partial void OnLengthActualChanged();
		partial void OnWidthActualChanging(System.Nullable<double> value);
		partial void OnWidthActualChanged();
		partial void OnLengthNominalChanging(string value);
		partial void OnLengthNominalChanged();
		partial void OnWidthNominalChanging(string value);
		partial void OnWidthNominalChanged();
		partial void OnLotChanging(string value);
		partial void OnLotChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		#endregion

		/// <summary>
		/// Raised before a column or reference changes, always with the shared empty-name args;
		/// LINQ to SQL's change tracking listens to this to copy original values before the first
		/// edit.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Raised after a change and carries the property name, for example "HoldDate" or "Slab1".
		/// It is not raised when a setter receives a value equal to the current one.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Creates the five child collections with their callbacks and leaves both references
		/// unloaded. OnCreated is called last so that a hook implementation sees every collection
		/// ready. LINQ to SQL also uses this constructor when it materializes rows, so OnCreated
		/// runs for loaded slabs too.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public Slab()
		{
			// Adding a slab to Slabs runs attach_Slabs and removing one runs detach_Slabs, so
			// membership here and the child's Slab1 move together.
			this._Slabs = new EntitySet<Slab>(new Action<Slab>(this.attach_Slabs), new Action<Slab>(this.detach_Slabs));
			this._JobSlabs = new EntitySet<JobSlab>(new Action<JobSlab>(this.attach_JobSlabs), new Action<JobSlab>(this.detach_JobSlabs));
			this._JobItemContours = new EntitySet<JobItemContour>(new Action<JobItemContour>(this.attach_JobItemContours), new Action<JobItemContour>(this.detach_JobItemContours));
			this._WishListSlabs = new EntitySet<WishListSlab>(new Action<WishListSlab>(this.attach_WishListSlabs), new Action<WishListSlab>(this.detach_WishListSlabs));
			this._ScanSlabs = new EntitySet<ScanSlab>(new Action<ScanSlab>(this.attach_ScanSlabs), new Action<ScanSlab>(this.detach_ScanSlabs));
			// A default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false,
			// which is what lets ParentSlabUID and CalibrationUID be set directly on a new slab.
			this._Slab1 = default(EntityRef<Slab>);
			this._Calibration = default(EntityRef<Calibration>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key, not marked as database generated, so the Guid held here when the row is
		/// inserted is the key stored. It is also ThisKey for Slabs and the other child
		/// collections, so children are matched against it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SlabID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid SlabID
		{
			get
			{
				return this._SlabID;
			}
			set
			{
				// An equal value ends the setter early, with no hook, no events and no edit for
				// the change tracker to see; for example, setting SlabID to its current Guid does
				// nothing.
				if ((this._SlabID != value))
				{
					// PropertyChanging must fire while the field still holds the old value so that
					// a tracker can copy it, and PropertyChanged fires after the write.
					this.OnSlabIDChanging(value);
					this.SendPropertyChanging();
					this._SlabID = value;
					this.SendPropertyChanged("SlabID");
					this.OnSlabIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentSlabUID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentSlabUID
		{
			get
			{
				return this._ParentSlabUID;
			}
			set
			{
				// For Nullable<Guid>, != is false when both sides are null and true when only one
				// is null, so clearing a key that is already null does nothing.
				if ((this._ParentSlabUID != value))
				{
					// Once Slab1 has been loaded or assigned, this key may change only through
					// Slab1. Writing it here could leave the key naming one parent while Slab1
					// holds another, so the setter throws instead.
					if (this._Slab1.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnParentSlabUIDChanging(value);
					this.SendPropertyChanging();
					this._ParentSlabUID = value;
					this.SendPropertyChanged("ParentSlabUID");
					this.OnParentSlabUIDChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL int column, so a new slab inserts whatever this holds, 0 unless set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Template", DbType="Int NOT NULL")]
		public int Template
		{
			get
			{
				return this._Template;
			}
			set
			{
				if ((this._Template != value))
				{
					this.OnTemplateChanging(value);
					this.SendPropertyChanging();
					this._Template = value;
					this.SendPropertyChanged("Template");
					this.OnTemplateChanged();
				}
			}
		}
		
		/// <summary>
		/// Name maps the property to the column Area$Actual, so queries written against AreaActual
		/// are translated to that column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Area$Actual", Storage="_AreaActual", DbType="float")]
		public System.Nullable<double> AreaActual
		{
			get
			{
				return this._AreaActual;
			}
			set
			{
				// This is a lifted comparison on double?. Two nulls count as equal, but NaN
				// differs from itself, so assigning NaN when the field already holds NaN still
				// runs the hooks and raises both events.
				if ((this._AreaActual != value))
				{
					this.OnAreaActualChanging(value);
					this.SendPropertyChanging();
					this._AreaActual = value;
					this.SendPropertyChanged("AreaActual");
					this.OnAreaActualChanged();
				}
			}
		}
		
		/// <summary>
		/// The column is nvarchar(32), and the setter applies no length check against that size.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="nvarchar(32)")]
		public string Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				// String != compares contents, so an equal string from another source is no
				// change. Null and an empty string count as different values.
				if ((this._Type != value))
				{
					this.OnTypeChanging(value);
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
					this.OnTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InventoryID", DbType="nvarchar(32)")]
		public string InventoryID
		{
			get
			{
				return this._InventoryID;
			}
			set
			{
				if ((this._InventoryID != value))
				{
					this.OnInventoryIDChanging(value);
					this.SendPropertyChanging();
					this._InventoryID = value;
					this.SendPropertyChanged("InventoryID");
					this.OnInventoryIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The attribute maps InJob to the column named "Job Type$InJob", so code and queries use
		/// the plain property name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Job Type$InJob", Storage="_InJob", DbType="bit NOT NULL")]
		public bool InJob
		{
			get
			{
				return this._InJob;
			}
			set
			{
				if ((this._InJob != value))
				{
					this.OnInJobChanging(value);
					this.SendPropertyChanging();
					this._InJob = value;
					this.SendPropertyChanged("InJob");
					this.OnInJobChanged();
				}
			}
		}
		
		/// <summary>
		/// Maps to the column "Job Type$HoldDate"; null stores no date.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Job Type$HoldDate", Storage="_HoldDate", DbType="datetime")]
		public System.Nullable<System.DateTime> HoldDate
		{
			get
			{
				return this._HoldDate;
			}
			set
			{
				if ((this._HoldDate != value))
				{
					this.OnHoldDateChanging(value);
					this.SendPropertyChanging();
					this._HoldDate = value;
					this.SendPropertyChanged("HoldDate");
					this.OnHoldDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsableB", DbType="float")]
		public System.Nullable<double> UsableB
		{
			get
			{
				return this._UsableB;
			}
			set
			{
				if ((this._UsableB != value))
				{
					this.OnUsableBChanging(value);
					this.SendPropertyChanging();
					this._UsableB = value;
					this.SendPropertyChanged("UsableB");
					this.OnUsableBChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsableC", DbType="float")]
		public System.Nullable<double> UsableC
		{
			get
			{
				return this._UsableC;
			}
			set
			{
				if ((this._UsableC != value))
				{
					this.OnUsableCChanging(value);
					this.SendPropertyChanging();
					this._UsableC = value;
					this.SendPropertyChanged("UsableC");
					this.OnUsableCChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsableD", DbType="float")]
		public System.Nullable<double> UsableD
		{
			get
			{
				return this._UsableD;
			}
			set
			{
				if ((this._UsableD != value))
				{
					this.OnUsableDChanging(value);
					this.SendPropertyChanging();
					this._UsableD = value;
					this.SendPropertyChanged("UsableD");
					this.OnUsableDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsableRotation", DbType="float")]
		public System.Nullable<double> UsableRotation
		{
			get
			{
				return this._UsableRotation;
			}
			set
			{
				if ((this._UsableRotation != value))
				{
					this.OnUsableRotationChanging(value);
					this.SendPropertyChanging();
					this._UsableRotation = value;
					this.SendPropertyChanged("UsableRotation");
					this.OnUsableRotationChanged();
				}
			}
		}
		
		/// <summary>
		/// IsDbGenerated marks the value as produced by the database, and AutoSync.Always makes
		/// LINQ to SQL read it back after every insert and update, so after SubmitChanges the field
		/// holds the database's value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Area$Usable", Storage="_AreaUsable", AutoSync=AutoSync.Always, DbType="float", IsDbGenerated=true)]
		public System.Nullable<double> AreaUsable
		{
			get
			{
				return this._AreaUsable;
			}
			set
			{
				if ((this._AreaUsable != value))
				{
					this.OnAreaUsableChanging(value);
					this.SendPropertyChanging();
					this._AreaUsable = value;
					this.SendPropertyChanged("AreaUsable");
					this.OnAreaUsableChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SourceID", DbType="nvarchar(32)")]
		public string SourceID
		{
			get
			{
				return this._SourceID;
			}
			set
			{
				if ((this._SourceID != value))
				{
					this.OnSourceIDChanging(value);
					this.SendPropertyChanging();
					this._SourceID = value;
					this.SendPropertyChanged("SourceID");
					this.OnSourceIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="nvarchar(32)")]
		public string Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this.OnStatusChanging(value);
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
					this.OnStatusChanged();
				}
			}
		}
		
		/// <summary>
		/// bit NOT NULL maps to a plain bool, so a new slab saves false unless this is set;
		/// Enhanced below follows the same rule.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Consignment", DbType="bit NOT NULL")]
		public bool Consignment
		{
			get
			{
				return this._Consignment;
			}
			set
			{
				if ((this._Consignment != value))
				{
					this.OnConsignmentChanging(value);
					this.SendPropertyChanging();
					this._Consignment = value;
					this.SendPropertyChanged("Consignment");
					this.OnConsignmentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Enhanced", DbType="bit NOT NULL")]
		public bool Enhanced
		{
			get
			{
				return this._Enhanced;
			}
			set
			{
				if ((this._Enhanced != value))
				{
					this.OnEnhancedChanging(value);
					this.SendPropertyChanging();
					this._Enhanced = value;
					this.SendPropertyChanged("Enhanced");
					this.OnEnhancedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsableX", DbType="float")]
		public System.Nullable<double> UsableX
		{
			get
			{
				return this._UsableX;
			}
			set
			{
				if ((this._UsableX != value))
				{
					this.OnUsableXChanging(value);
					this.SendPropertyChanging();
					this._UsableX = value;
					this.SendPropertyChanged("UsableX");
					this.OnUsableXChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsableY", DbType="float")]
		public System.Nullable<double> UsableY
		{
			get
			{
				return this._UsableY;
			}
			set
			{
				if ((this._UsableY != value))
				{
					this.OnUsableYChanging(value);
					this.SendPropertyChanging();
					this._UsableY = value;
					this.SendPropertyChanged("UsableY");
					this.OnUsableYChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UsableA", DbType="float")]
		public System.Nullable<double> UsableA
		{
			get
			{
				return this._UsableA;
			}
			set
			{
				if ((this._UsableA != value))
				{
					this.OnUsableAChanging(value);
					this.SendPropertyChanging();
					this._UsableA = value;
					this.SendPropertyChanged("UsableA");
					this.OnUsableAChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PartialResolutionPixelScale", DbType="float")]
		public System.Nullable<double> PartialResolutionPixelScale
		{
			get
			{
				return this._PartialResolutionPixelScale;
			}
			set
			{
				if ((this._PartialResolutionPixelScale != value))
				{
					this.OnPartialResolutionPixelScaleChanging(value);
					this.SendPropertyChanging();
					this._PartialResolutionPixelScale = value;
					this.SendPropertyChanged("PartialResolutionPixelScale");
					this.OnPartialResolutionPixelScaleChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable int column. The equality check treats null and 0 as different, so changing one
		/// to the other raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Brand", DbType="int")]
		public System.Nullable<int> Brand
		{
			get
			{
				return this._Brand;
			}
			set
			{
				if ((this._Brand != value))
				{
					this.OnBrandChanging(value);
					this.SendPropertyChanging();
					this._Brand = value;
					this.SendPropertyChanged("Brand");
					this.OnBrandChanged();
				}
			}
		}

		/// <summary>
		/// bigint column, carried as a nullable long.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuthenticDigitalSlab", DbType="bigint")]
		public System.Nullable<long> AuthenticDigitalSlab
		{
			get
			{
				return this._AuthenticDigitalSlab;
			}
			set
			{
				if ((this._AuthenticDigitalSlab != value))
				{
					this.OnAuthenticDigitalSlabChanging(value);
					this.SendPropertyChanging();
					this._AuthenticDigitalSlab = value;
					this.SendPropertyChanged("AuthenticDigitalSlab");
					this.OnAuthenticDigitalSlabChanged();
				}
			}
		}
		
		/// <summary>
		/// nvarchar(8) column, the narrowest string column on this table.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Version", DbType="nvarchar(8)")]
		public string Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				if ((this._Version != value))
				{
					this.OnVersionChanging(value);
					this.SendPropertyChanging();
					this._Version = value;
					this.SendPropertyChanged("Version");
					this.OnVersionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreationDate", DbType="datetime")]
		public System.Nullable<System.DateTime> CreationDate
		{
			get
			{
				return this._CreationDate;
			}
			set
			{
				if ((this._CreationDate != value))
				{
					this.OnCreationDateChanging(value);
					this.SendPropertyChanging();
					this._CreationDate = value;
					this.SendPropertyChanged("CreationDate");
					this.OnCreationDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Origin", DbType="nvarchar(32)")]
		public string Origin
		{
			get
			{
				return this._Origin;
			}
			set
			{
				if ((this._Origin != value))
				{
					this.OnOriginChanging(value);
					this.SendPropertyChanging();
					this._Origin = value;
					this.SendPropertyChanged("Origin");
					this.OnOriginChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Material", DbType="nvarchar(32)")]
		public string Material
		{
			get
			{
				return this._Material;
			}
			set
			{
				if ((this._Material != value))
				{
					this.OnMaterialChanging(value);
					this.SendPropertyChanging();
					this._Material = value;
					this.SendPropertyChanged("Material");
					this.OnMaterialChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Manufacturer", DbType="nvarchar(32)")]
		public string Manufacturer
		{
			get
			{
				return this._Manufacturer;
			}
			set
			{
				if ((this._Manufacturer != value))
				{
					this.OnManufacturerChanging(value);
					this.SendPropertyChanging();
					this._Manufacturer = value;
					this.SendPropertyChanged("Manufacturer");
					this.OnManufacturerChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Product", DbType="nvarchar(32)")]
		public string Product
		{
			get
			{
				return this._Product;
			}
			set
			{
				if ((this._Product != value))
				{
					this.OnProductChanging(value);
					this.SendPropertyChanging();
					this._Product = value;
					this.SendPropertyChanged("Product");
					this.OnProductChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Thickness$Nominal", Storage="_ThicknessNominal", DbType="nvarchar(32)")]
		public string ThicknessNominal
		{
			get
			{
				return this._ThicknessNominal;
			}
			set
			{
				if ((this._ThicknessNominal != value))
				{
					this.OnThicknessNominalChanging(value);
					this.SendPropertyChanging();
					this._ThicknessNominal = value;
					this.SendPropertyChanged("ThicknessNominal");
					this.OnThicknessNominalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Thickness$Actual", Storage="_ThicknessActual", DbType="float")]
		public System.Nullable<double> ThicknessActual
		{
			get
			{
				return this._ThicknessActual;
			}
			set
			{
				if ((this._ThicknessActual != value))
				{
					this.OnThicknessActualChanging(value);
					this.SendPropertyChanging();
					this._ThicknessActual = value;
					this.SendPropertyChanged("ThicknessActual");
					this.OnThicknessActualChanged();
				}
			}
		}
		
		/// <summary>
		/// Foreign key to Calibration.CalibrationID, guarded in the same way as ParentSlabUID.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CalibrationUID", DbType="uniqueidentifier")]
		public System.Nullable<System.Guid> CalibrationUID
		{
			get
			{
				return this._CalibrationUID;
			}
			set
			{
				if ((this._CalibrationUID != value))
				{
					// After Calibration has been loaded or assigned, only the Calibration setter
					// may move this key, which keeps the key and the reference pointing at the
					// same row.
					if (this._Calibration.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCalibrationUIDChanging(value);
					this.SendPropertyChanging();
					this._CalibrationUID = value;
					this.SendPropertyChanged("CalibrationUID");
					this.OnCalibrationUIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PixelScale", DbType="float")]
		public System.Nullable<double> PixelScale
		{
			get
			{
				return this._PixelScale;
			}
			set
			{
				if ((this._PixelScale != value))
				{
					this.OnPixelScaleChanging(value);
					this.SendPropertyChanging();
					this._PixelScale = value;
					this.SendPropertyChanged("PixelScale");
					this.OnPixelScaleChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Length$Actual", Storage="_LengthActual", DbType="float")]
		public System.Nullable<double> LengthActual
		{
			get
			{
				return this._LengthActual;
			}
			set
			{
				if ((this._LengthActual != value))
				{
					this.OnLengthActualChanging(value);
					this.SendPropertyChanging();
					this._LengthActual = value;
					this.SendPropertyChanged("LengthActual");
					this.OnLengthActualChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Width$Actual", Storage="_WidthActual", DbType="float")]
		public System.Nullable<double> WidthActual
		{
			get
			{
				return this._WidthActual;
			}
			set
			{
				if ((this._WidthActual != value))
				{
					this.OnWidthActualChanging(value);
					this.SendPropertyChanging();
					this._WidthActual = value;
					this.SendPropertyChanged("WidthActual");
					this.OnWidthActualChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Length$Nominal", Storage="_LengthNominal", DbType="nvarchar(32)")]
		public string LengthNominal
		{
			get
			{
				return this._LengthNominal;
			}
			set
			{
				if ((this._LengthNominal != value))
				{
					this.OnLengthNominalChanging(value);
					this.SendPropertyChanging();
					this._LengthNominal = value;
					this.SendPropertyChanged("LengthNominal");
					this.OnLengthNominalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="Width$Nominal", Storage="_WidthNominal", DbType="nvarchar(32)")]
		public string WidthNominal
		{
			get
			{
				return this._WidthNominal;
			}
			set
			{
				if ((this._WidthNominal != value))
				{
					this.OnWidthNominalChanging(value);
					this.SendPropertyChanging();
					this._WidthNominal = value;
					this.SendPropertyChanged("WidthNominal");
					this.OnWidthNominalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Lot", DbType="nvarchar(32)")]
		public string Lot
		{
			get
			{
				return this._Lot;
			}
			set
			{
				if ((this._Lot != value))
				{
					this.OnLotChanging(value);
					this.SendPropertyChanging();
					this._Lot = value;
					this.SendPropertyChanged("Lot");
					this.OnLotChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="nvarchar(64)")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Children are slabs whose ParentSlabUID equals this SlabID. The setter passes the new
		/// entities to the existing EntitySet through Assign instead of replacing the field, so the
		/// callbacks wired in the constructor stay in place.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_Slab", Storage="_Slabs", ThisKey="SlabID", OtherKey="ParentSlabUID")]
		public EntitySet<Slab> Slabs
		{
			get
			{
				return this._Slabs;
			}
			set
			{
				this._Slabs.Assign(value);
			}
		}
		
		/// <summary>
		/// JobSlab rows whose SlabUID equals this SlabID; attach and detach set or clear each
		/// JobSlab's Slab reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_JobSlab", Storage="_JobSlabs", ThisKey="SlabID", OtherKey="SlabUID")]
		public EntitySet<JobSlab> JobSlabs
		{
			get
			{
				return this._JobSlabs;
			}
			set
			{
				this._JobSlabs.Assign(value);
			}
		}
		
		/// <summary>
		/// JobItemContour rows whose SlabUID equals this SlabID, kept in step through their Slab
		/// reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_JobItemContour", Storage="_JobItemContours", ThisKey="SlabID", OtherKey="SlabUID")]
		public EntitySet<JobItemContour> JobItemContours
		{
			get
			{
				return this._JobItemContours;
			}
			set
			{
				this._JobItemContours.Assign(value);
			}
		}
		
		/// <summary>
		/// WishListSlab rows whose SlabUID equals this SlabID, kept in step through their Slab
		/// reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_WishListSlab", Storage="_WishListSlabs", ThisKey="SlabID", OtherKey="SlabUID")]
		public EntitySet<WishListSlab> WishListSlabs
		{
			get
			{
				return this._WishListSlabs;
			}
			set
			{
				this._WishListSlabs.Assign(value);
			}
		}
		
		/// <summary>
		/// ScanSlab rows whose SlabUID equals this SlabID, kept in step through their Slab
		/// reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_ScanSlab", Storage="_ScanSlabs", ThisKey="SlabID", OtherKey="SlabUID")]
		public EntitySet<ScanSlab> ScanSlabs
		{
			get
			{
				return this._ScanSlabs;
			}
			set
			{
				this._ScanSlabs.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign-key end of Slab_Slab, where ParentSlabUID names the parent's SlabID. Reading
		/// Entity on an unloaded reference may trigger a deferred load when the slab belongs to a
		/// DataContext that has deferred loading on.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_Slab", Storage="_Slab1", ThisKey="ParentSlabUID", OtherKey="SlabID", IsForeignKey=true)]
		public Slab Slab1
		{
			get
			{
				return this._Slab1.Entity;
			}
			set
			{
				// The check also passes when the value is unchanged but the reference was never
				// loaded or assigned, so assigning null to a new slab still marks the reference as
				// assigned and clears ParentSlabUID.
				Slab previousValue = this._Slab1.Entity;
				if (((previousValue != value) 
							|| (this._Slab1.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before Remove to stop a loop. Remove runs the old
						// parent's detach_Slabs, which sets this.Slab1 to null; by then Entity is
						// null and the reference counts as assigned, so that nested call fails the
						// check and returns.
						this._Slab1.Entity = null;
						previousValue.Slabs.Remove(this);
					}
					// Entity is set before Add for the same reason. Add can run attach_Slabs,
					// which sets this.Slab1 to value again, and that nested call sees the same
					// value already assigned and returns.
					this._Slab1.Entity = value;
					if ((value != null))
					{
						value.Slabs.Add(this);
						// The key field is written directly, which skips the ParentSlabUID setter,
						// its throw and its hooks, so listeners get a Slab1 notification but none
						// named ParentSlabUID. For example, assigning a parent whose SlabID is G
						// sets ParentSlabUID to G.
						this._ParentSlabUID = value.SlabID;
					}
					else
					{
						// With no parent the key becomes null, so the row is saved without a
						// parent slab.
						this._ParentSlabUID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("Slab1");
				}
			}
		}
		
		/// <summary>
		/// Uses the same two-way logic as Slab1, paired with Calibration.Slabs, and copies the
		/// calibration's CalibrationID into CalibrationUID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Calibration_Slab", Storage="_Calibration", ThisKey="CalibrationUID", OtherKey="CalibrationID", IsForeignKey=true)]
		public Calibration Calibration
		{
			get
			{
				return this._Calibration.Entity;
			}
			set
			{
				Calibration previousValue = this._Calibration.Entity;
				if (((previousValue != value) 
							|| (this._Calibration.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before removal from the old calibration's Slabs. If
						// that removal leads back into this setter with null, the nested call
						// finds null already assigned and exits at the check.
						this._Calibration.Entity = null;
						previousValue.Slabs.Remove(this);
					}
					this._Calibration.Entity = value;
					if ((value != null))
					{
						value.Slabs.Add(this);
						// Written directly, without CalibrationUID's hooks or events, so only
						// "Calibration" is announced.
						this._CalibrationUID = value.CalibrationID;
					}
					else
					{
						this._CalibrationUID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("Calibration");
				}
			}
		}

		/// <summary>
		/// Protected and virtual so that a subclass can change how notifications go out. It does
		/// nothing when there are no subscribers.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		
		/// <summary>
		/// Each call allocates new args carrying the property name, unlike the shared instance used
		/// for PropertyChanging.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a slab is added to this Slabs collection. It raises PropertyChanging on this
		/// parent, then the child's Slab1 setter points the child here and copies this SlabID into
		/// its ParentSlabUID. For example, adding C to P.Slabs leaves C.Slab1 equal to P and
		/// C.ParentSlabUID equal to P.SlabID.
		/// </summary>
		private void attach_Slabs(Slab entity)
		{
			this.SendPropertyChanging();
			entity.Slab1 = this;
		}
		
		/// <summary>
		/// Runs when a slab leaves Slabs. Setting its Slab1 to null also sets its ParentSlabUID to
		/// null.
		/// </summary>
		private void detach_Slabs(Slab entity)
		{
			this.SendPropertyChanging();
			entity.Slab1 = null;
		}

		/// <summary>
		/// Runs when a JobSlab is added to JobSlabs. It raises PropertyChanging on this slab, then
		/// points the JobSlab's Slab reference at it.
		/// </summary>
		private void attach_JobSlabs(JobSlab entity)
		{
			this.SendPropertyChanging();
			entity.Slab = this;
		}
		
		/// <summary>
		/// Runs when a JobSlab is removed and clears its Slab reference.
		/// </summary>
		private void detach_JobSlabs(JobSlab entity)
		{
			this.SendPropertyChanging();
			entity.Slab = null;
		}
		
		/// <summary>
		/// Works the same way for JobItemContours, pointing the added contour's Slab at this slab.
		/// </summary>
		private void attach_JobItemContours(JobItemContour entity)
		{
			this.SendPropertyChanging();
			entity.Slab = this;
		}
		
		/// <summary>
		/// Clears the Slab reference of a contour removed from JobItemContours.
		/// </summary>
		private void detach_JobItemContours(JobItemContour entity)
		{
			this.SendPropertyChanging();
			entity.Slab = null;
		}
		
		/// <summary>
		/// Points a WishListSlab added to WishListSlabs at this slab, after raising
		/// PropertyChanging here.
		/// </summary>
		private void attach_WishListSlabs(WishListSlab entity)
		{
			this.SendPropertyChanging();
			entity.Slab = this;
		}
		
		/// <summary>
		/// Clears the Slab reference of a WishListSlab removed from the collection.
		/// </summary>
		private void detach_WishListSlabs(WishListSlab entity)
		{
			this.SendPropertyChanging();
			entity.Slab = null;
		}
		
		/// <summary>
		/// Points a ScanSlab added to ScanSlabs at this slab, after raising PropertyChanging here.
		/// </summary>
		private void attach_ScanSlabs(ScanSlab entity)
		{
			this.SendPropertyChanging();
			entity.Slab = this;
		}
		
		/// <summary>
		/// Clears the Slab reference of a ScanSlab removed from ScanSlabs.
		/// </summary>
		private void detach_ScanSlabs(ScanSlab entity)
		{
			this.SendPropertyChanging();
			entity.Slab = null;
		}
	}
}
#pragma warning restore 1591
