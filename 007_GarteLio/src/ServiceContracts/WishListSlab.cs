/*
 * Maps rows of Jobs.WishListSlabs for LINQ to SQL, each row linking a wish list to one slab by
 * Guid keys. Uid reads the WishListSlabUID column as the primary key. SlabUID is the foreign key
 * behind the Slab association, whose related object is held in an EntityRef field. The class
 * exposes the two property-change events through protected helpers.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Linq.Expressions;
using System.ComponentModel;

namespace ServiceContracts
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Jobs.WishListSlabs")]
	public class WishListSlab : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Uid;
		
		private System.Guid _WishListUID;
		
		private System.Guid _SlabUID;
		
		/// <summary>
		/// EntityRef&lt;Slab&gt; is a struct, so a new instance starts with no entity assigned. The
		/// Slab property reads and writes its Entity.
		/// </summary>
		private EntityRef<Slab> _Slab;
		
		public WishListSlab()
		{
		}
		
		/// <summary>
		/// The attribute's Name maps property Uid to the WishListSlabUID column, which is the
		/// table's primary key.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="WishListSlabUID", Storage="_Uid", DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Uid
		{
			get
			{
				return this._Uid;
			}
			set
			{
				this._Uid = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WishListUID", DbType="uniqueidentifier NOT NULL")]
		public System.Guid WishListUID
		{
			get
			{
				return this._WishListUID;
			}
			set
			{
				this._WishListUID = value;
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SlabUID", DbType="uniqueidentifier NOT NULL")]
		public System.Guid SlabUID
		{
			get
			{
				return this._SlabUID;
			}
			set
			{
				this._SlabUID = value;
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey join this row's SlabUID to SlabID on Slab. IsForeignKey marks this
		/// side as the one holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Slab_WishListSlab", Storage="_Slab", ThisKey="SlabUID", OtherKey="SlabID", IsForeignKey=true)]
		public Slab Slab
		{
			get
			{
				return this._Slab.Entity;
			}
			set
			{
				this._Slab.Entity = value;
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
