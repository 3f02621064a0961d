/*
 * Maps rows of the dbo.MachineConfig table to objects for LINQ to SQL. Each public property is
 * tied to a private field by the Storage name in its Column attribute, so the mapper reads and
 * writes the field directly. MachineConfigID is the Guid primary key. ID, DXFConfig and MaxRPM are
 * NOT NULL columns, while Name allows NULL. The class exposes the two property-change events, with
 * protected helpers that raise them.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ServiceContracts
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.MachineConfig")]
	public class MachineConfig : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single static args object with an empty property name is shared by every instance, so
		/// raising PropertyChanging allocates nothing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Id;
		
		/// <summary>
		/// _Id1 backs the separate nvarchar(32) ID column and is distinct from the Guid key held in
		/// _Id.
		/// </summary>
		private string _Id1;
		
		private string _DXFConfig;
		
		private string _Name;
		
		private int _MaxRPM;
		
		public MachineConfig()
		{
		}
		
		/// <summary>
		/// IsPrimaryKey makes this Guid the identity LINQ to SQL uses to track and update the row.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid MachineConfigID
		{
			get
			{
				return this._Id;
			}
			set
			{
				this._Id = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id1", DbType="nvarchar(32) NOT NULL", CanBeNull=false)]
		public string ID
		{
			get
			{
				return this._Id1;
			}
			set
			{
				this._Id1 = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DXFConfig", DbType="nvarchar(max) NOT NULL", CanBeNull=false)]
		public string DXFConfig
		{
			get
			{
				return this._DXFConfig;
			}
			set
			{
				this._DXFConfig = value;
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
				this._Name = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxRPM", DbType="int NOT NULL")]
		public int MaxRPM
		{
			get
			{
				return this._MaxRPM;
			}
			set
			{
				this._MaxRPM = value;
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The null check skips the call when no handler is attached; otherwise the event fires
		/// with the shared empty args.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Unlike the changing helper, this one builds a new args object carrying propertyName on
		/// each call.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
