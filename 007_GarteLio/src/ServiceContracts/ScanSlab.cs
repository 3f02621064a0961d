/*
 * Maps one row of the Inventory.ScanSlab table for LINQ to SQL, recording a scan with its time,
 * user, location, initial location, applied flag and an optional link to a Slab. Column setters
 * skip unchanged values and otherwise call the partial Changing hook, raise PropertyChanging,
 * store the value, raise PropertyChanged and call the Changed hook. Raising PropertyChanging
 * before the store lets the DataContext track the change. The Slab setter keeps the SlabUID key
 * and the slab's ScanSlabs collection consistent with the association.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Data.SqlClient;


namespace ServiceContracts
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Inventory.ScanSlab")]
	public partial class ScanSlab : global::System.ComponentModel.INotifyPropertyChanging, global::System.ComponentModel.INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared instance with an empty property name is used for every PropertyChanging
		/// event, so handlers learn that the object is changing but not which property.
		/// </summary>
		private static global::System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new global::System.ComponentModel.PropertyChangingEventArgs(String.Empty);
		
		private global::System.Guid _ScanSlabID;
		
		private global::System.Nullable<global::System.Guid> _SlabUID;
		
		private System.DateTime _Timestamp;
		
		private string _Username;
		
		private string _Location;
		
		private bool _Applied;
		
		private string _InitialLocation;
		
		private string _Scan;
		
		/// <summary>
		/// Holds the associated Slab and whether it has been loaded or assigned; both SlabUID and
		/// Slab consult it.
		/// </summary>
		private EntityRef<Slab> _Slab;

		/// <summary>
		/// These are partial hooks that another part of this partial class may implement; under C#
		/// partial method rules, calls to any hook without a body have no effect.
		/// </summary>
		partial void OnScanSlabIDChanging(global::System.Guid value);
		partial void OnScanSlabIDChanged();
		partial void OnSlabUIDChanging(global::System.Nullable<global::System.Guid> value);
		partial void OnSlabUIDChanged();
		partial void OnTimestampChanging(System.DateTime value);
		partial void OnTimestampChanged();
		partial void OnUsernameChanging(string value);
		partial void OnUsernameChanged();
		partial void OnLocationChanging(string value);
		partial void OnLocationChanged();
		partial void OnAppliedChanging(bool value);
		partial void OnAppliedChanged();
		partial void OnInitialLocationChanging(string value);
		partial void OnInitialLocationChanged();
		partial void OnScanChanging(string value);
		partial void OnScanChanged();

		public ScanSlab()
		{
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ScanSlabID", DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public global::System.Guid ScanSlabID
		{
			get
			{
				return this._ScanSlabID;
			}
			set
			{
				if ((this._ScanSlabID != value))
				{
					if ((this._ScanSlabID != value))
					{
                        this.OnScanSlabIDChanging(value);
                        this.SendPropertyChanging();
						this._ScanSlabID = value;
						this.SendPropertyChanged("ScanSlabID");
                        this.OnScanSlabIDChanged();
					}
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SlabUID", DbType="uniqueidentifier")]
		public global::System.Nullable<global::System.Guid> SlabUID
		{
			get
			{
				return this._SlabUID;
			}
			set
			{
				if ((this._SlabUID != value))
				{
					// Once the Slab association has been loaded or assigned, setting the key
					// directly throws; assign the Slab property instead, which writes _SlabUID
					// itself.
					if (this._Slab.HasLoadedOrAssignedValue)
					{
						throw new global::System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSlabUIDChanging(value);
                    this.SendPropertyChanging();
					this._SlabUID = value;
					this.SendPropertyChanged("SlabUID");
					this.OnSlabUIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Timestamp is a reserved word in SQL Server, so the column name is bracketed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="[Timestamp]", Storage="_Timestamp", DbType="datetime NOT NULL")]
		public System.DateTime Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				if ((this._Timestamp != value))
				{
					this.OnTimestampChanging(value);
					this.SendPropertyChanging();
					this._Timestamp = value;
					this.SendPropertyChanged("Timestamp");
					this.OnTimestampChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the column as not null for LINQ to SQL, but the setter itself
		/// accepts null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Username", DbType="nvarchar(64) NOT NULL", CanBeNull=false)]
		public string Username
		{
			get
			{
				return this._Username;
			}
			set
			{
				if ((this._Username != value))
				{
					this.OnUsernameChanging(value);
					this.SendPropertyChanging();
					this._Username = value;
					this.SendPropertyChanged("Username");
					this.OnUsernameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Location", DbType="nvarchar(64) NOT NULL", CanBeNull=false)]
		public string Location
		{
			get
			{
				return this._Location;
			}
			set
			{
				if ((this._Location != value))
				{
					this.OnLocationChanging(value);
					this.SendPropertyChanging();
					this._Location = value;
					this.SendPropertyChanged("Location");
					this.OnLocationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Applied", DbType="bit NOT NULL")]
		public bool Applied
		{
			get
			{
				return this._Applied;
			}
			set
			{
				if ((this._Applied != value))
				{
					this.OnAppliedChanging(value);
					this.SendPropertyChanging();
					this._Applied = value;
					this.SendPropertyChanged("Applied");
					this.OnAppliedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InitialLocation", DbType="nvarchar(32) NOT NULL", CanBeNull=false)]
		public string InitialLocation
		{
			get
			{
				return this._InitialLocation;
			}
			set
			{
				if ((this._InitialLocation != value))
				{
					this.OnInitialLocationChanging(value);
					this.SendPropertyChanging();
					this._InitialLocation = value;
					this.SendPropertyChanged("InitialLocation");
					this.OnInitialLocationChanged();
				}
			}
		}
		
		/// <summary>
		/// The table column is named scan in lower case, while the property is named Scan.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="scan", Storage="_Scan", DbType="nvarchar(64) NOT NULL", CanBeNull=false)]
		public string Scan
		{
			get
			{
				return this._Scan;
			}
			set
			{
				if ((this._Scan != value))
				{
					this.OnScanChanging(value);
					this.SendPropertyChanging();
					this._Scan = value;
					this.SendPropertyChanged("Scan");
					this.OnScanChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_ScanSlab", Storage="_Slab", ThisKey="SlabUID", OtherKey="SlabID", IsForeignKey=true, DeleteRule="CASCADE")]
		public Slab Slab
		{
			get
			{
				return this._Slab.Entity;
			}
			set
			{
				Slab previousValue = this._Slab.Entity;
				// The block also runs when the association was never loaded or assigned, so
				// assigning null to a fresh entity still marks the reference as assigned.
				if (((previousValue != value) 
							|| (this._Slab.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this scan is removed from the old slab's
						// ScanSlabs, so during that removal the scan no longer points at the old
						// slab.
						this._Slab.Entity = null;
						previousValue.ScanSlabs.Remove(this);
					}
					this._Slab.Entity = value;
					if ((value != null))
					{
						value.ScanSlabs.Add(this);
						// The key is written to the field rather than through SlabUID, which would
						// throw now that the association holds a value. Example: moving from slab
						// A to slab B removes the scan from A.ScanSlabs, adds it to B.ScanSlabs
						// and sets SlabUID to B.SlabID; assigning null sets SlabUID to null.
						this._SlabUID = value.SlabID;
					}
					else
					{
						this._SlabUID = default(global::System.Nullable<global::System.Guid>);
					}
					this.SendPropertyChanged("Slab");
				}
			}
		}
		
		public event global::System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Each call creates new PropertyChangedEventArgs that carry the property name, unlike the
		/// shared changing args, and nothing is raised when no handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
