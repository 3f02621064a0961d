#pragma warning disable 1591

namespace GarteLio.GallevanDatabase
{
	using System;

	[global::System.ComponentModel.DataAnnotations.Schema.TableAttribute("Inventory.ScanSlab")]
	public class ScanSlab
	{
		private System.Guid _ScanSlabID;
		
		private System.Guid _SlabUID;
		
		private System.DateTime _Timestamp;
		
		private string _Username;
		
		private string _Location;
		
		private bool _Applied;
		
		private string _InitialLocation;
		
		private string _Scan;
		
		private string _Classification;
		
		public System.Guid ScanSlabID
		{
			get
			{
				return this._ScanSlabID;
			}
			set
			{
				this._ScanSlabID = value;
			}
		}
		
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
		
		public System.DateTime Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				this._Timestamp = value;
			}
		}
		
		[global::System.ComponentModel.DataAnnotations.StringLengthAttribute(64)]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute]
		public string Username
		{
			get
			{
				return this._Username;
			}
			set
			{
				this._Username = value;
			}
		}
		
		[global::System.ComponentModel.DataAnnotations.StringLengthAttribute(64)]
		[global::System.ComponentModel.DataAnnotations.RequiredAttribute]
		public string Location
		{
			get
			{
				return this._Location;
			}
			set
			{
				this._Location = value;
			}
		}
		
		public bool Applied
		{
			get
			{
				return this._Applied;
			}
			set
			{
				this._Applied = value;
			}
		}
		
		[global::System.ComponentModel.DataAnnotations.StringLengthAttribute(50)]
		public string InitialLocation
		{
			get
			{
				return this._InitialLocation;
			}
			set
			{
				this._InitialLocation = value;
			}
		}
		
		[global::System.ComponentModel.DataAnnotations.StringLengthAttribute(50)]
		public string Scan
		{
			get
			{
				return this._Scan;
			}
			set
			{
				this._Scan = value;
			}
		}
		
		[global::System.ComponentModel.DataAnnotations.StringLengthAttribute(20)]
		public string Classification
		{
			get
			{
				return this._Classification;
			}
			set
			{
				this._Classification = value;
			}
		}
		
		public virtual Slab Slab { get; set; }
		
		public ScanSlab()
		{
		}
	}
}
#pragma warning restore 1591
