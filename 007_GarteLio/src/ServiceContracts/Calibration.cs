using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ServiceContracts
{
	/// <summary>
	/// A camera calibration as LINQ to SQL maps it; Slabs holds the slabs photographed with it.
	/// </summary>
	[Table(Name="dbo.Calibrations")]
	public class Calibration
	{
		private Guid _CalibrationID;

		private EntitySet<Slab> _Slabs;

		public Calibration()
		{
			this._Slabs = new EntitySet<Slab>(new Action<Slab>(this.attach_Slabs), new Action<Slab>(this.detach_Slabs));
		}

		[Column(Storage="_CalibrationID", DbType="uniqueidentifier NOT NULL", IsPrimaryKey=true)]
		public Guid CalibrationID
		{
			get
			{
				return this._CalibrationID;
			}
			set
			{
				this._CalibrationID = value;
			}
		}

		[Association(Name="Calibration_Slab", Storage="_Slabs", ThisKey="CalibrationID", OtherKey="CalibrationUID")]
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

		private void attach_Slabs(Slab entity)
		{
			entity.Calibration = this;
		}

		private void detach_Slabs(Slab entity)
		{
			entity.Calibration = null;
		}
	}
}
