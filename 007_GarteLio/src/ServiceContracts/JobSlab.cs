using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// The LINQ to SQL row that places a slab in a job item; Slab.JobSlabs holds a slab's rows.
	/// </summary>
	[Table(Name="dbo.JobSlabs")]
	public class JobSlab
	{
		private Guid _JobSlabID;

		private Guid _SlabUID;

		private EntityRef<Slab> _Slab;

		[Column(Storage="_JobSlabID", DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public Guid JobSlabID
		{
			get
			{
				return this._JobSlabID;
			}
			set
			{
				this._JobSlabID = value;
			}
		}

		[Column(Storage="_SlabUID", DbType="uniqueidentifier NOT NULL")]
		public Guid SlabUID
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
		/// Setting the slab adds this row to its JobSlabs and copies its SlabID into SlabUID.
		/// </summary>
		[Association(Name="Slab_JobSlab", Storage="_Slab", ThisKey="SlabUID", OtherKey="SlabID", IsForeignKey=true)]
		public Slab Slab
		{
			get
			{
				return this._Slab.Entity;
			}
			set
			{
				Slab previousValue = this._Slab.Entity;
				if (previousValue != value || this._Slab.HasLoadedOrAssignedValue == false)
				{
					if (previousValue != null)
					{
						this._Slab.Entity = null;
						previousValue.JobSlabs.Remove(this);
					}
					this._Slab.Entity = value;
					if (value != null)
					{
						value.JobSlabs.Add(this);
						this._SlabUID = value.SlabID;
					}
					else
					{
						this._SlabUID = default(Guid);
					}
				}
			}
		}
	}
}
