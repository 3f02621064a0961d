using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// A contour of a job item cut from a slab, as LINQ to SQL maps it; Slab.JobItemContours holds a slab's contours.
	/// </summary>
	[Table(Name="dbo.JobItemContours")]
	public class JobItemContour
	{
		private Guid _JobItemContourID;

		private Guid? _SlabUID;

		private EntityRef<Slab> _Slab;

		[Column(Storage="_JobItemContourID", DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public Guid JobItemContourID
		{
			get
			{
				return this._JobItemContourID;
			}
			set
			{
				this._JobItemContourID = value;
			}
		}

		[Column(Storage="_SlabUID", DbType="uniqueidentifier")]
		public Guid? SlabUID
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
		/// Setting the slab adds this contour to its JobItemContours and copies its SlabID into SlabUID.
		/// </summary>
		[Association(Name="Slab_JobItemContour", Storage="_Slab", ThisKey="SlabUID", OtherKey="SlabID", IsForeignKey=true)]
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
						previousValue.JobItemContours.Remove(this);
					}
					this._Slab.Entity = value;
					if (value != null)
					{
						value.JobItemContours.Add(this);
						this._SlabUID = value.SlabID;
					}
					else
					{
						this._SlabUID = default(Guid?);
					}
				}
			}
		}
	}
}
