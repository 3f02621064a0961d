/*
 * Maps rows of dbo.Templates to objects for LINQ to SQL. Each property pairs a private field with
 * a Column attribute whose Storage names that field. Where the attribute also has a Name, that
 * gives the real column name, such as Area$Usable or Job Type$InJob. SlabID is the Guid primary
 * key. Columns declared NOT NULL use plain bool, int or Guid fields, and nullable columns use
 * Nullable<T> or string. Every accessor is marked NoInlining, so the JIT keeps each get and set as
 * its own call.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.CompilerServices;
namespace ServiceContracts
{
	[Table(Name="dbo.Templates")]
	public partial class Template
	{
		/// <summary>
		/// As a Guid, the key defaults to Guid.Empty on a new Template until it is set.
		/// </summary>
		private Guid _SlabID;

		/// <summary>
		/// The Nullable&lt;double&gt; fields map Float columns that allow NULL, so a missing value
		/// stays null rather than becoming 0.
		/// </summary>
		private System.Nullable<double> _UsableC;

		private System.Nullable<double> _UsableD;

		private System.Nullable<double> _UsableRotation;

		private System.Nullable<double> _AreaUsable;

		/// <summary>
		/// String fields can hold null, which maps to NULL. The length in each DbType, here
		/// nvarchar(32), is enforced by the database and not by this class.
		/// </summary>
		private string _SourceID;

		/// <summary>
		/// _InJob and _Consignment are plain bool because their columns are bit NOT NULL, so a new
		/// Template starts with false in both.
		/// </summary>
		private bool _InJob;

		private System.Nullable<System.DateTime> _HoldDate;

		private bool _Consignment;

		private System.Nullable<double> _UsableX;

		private System.Nullable<double> _UsableY;

		private System.Nullable<double> _UsableA;

		private System.Nullable<double> _UsableB;

		private System.Nullable<int> _Brand;

		private System.Nullable<long> _AuthenticDigitalSlab;

		private string _Version;

		private System.Nullable<System.DateTime> _CreationDate;

		private string _Status;

		private string _Material;

		private string _Manufacturer;

		private string _Product;

		private string _ThicknessNominal;

		private System.Nullable<double> _ThicknessActual;

		private System.Nullable<System.Guid> _CalibrationUID;

		private System.Nullable<double> _PixelScale;

		private System.Nullable<double> _PartialResolutionPixelScale;

		private System.Nullable<double> _WidthActual;

		private string _LengthNominal;

		private string _WidthNominal;

		private string _Lot;

		private string _Name;

		private string _Origin;

		private System.Nullable<System.Guid> _ParentSlabUID;

		/// <summary>
		/// The field and property carry a trailing 1 because C# does not let a member share the
		/// name of its enclosing type, Template.
		/// </summary>
		private int _Template1;

		private System.Nullable<double> _AreaActual;

		private string _Type;

		private string _InventoryID;

		private System.Nullable<double> _LengthActual;

		/// <summary>
		/// _Enhanced is declared last, but its property sits after Consignment. Mapping follows the
		/// attributes, so declaration order has no effect on columns.
		/// </summary>
		private bool _Enhanced;

		/// <summary>
		/// LINQ to SQL creates instances through this parameterless constructor and then fills the
		/// fields named by Storage. Fields not filled keep their defaults: null, false, 0 or
		/// Guid.Empty.
		/// </summary>
		public Template()
		{
		}
		
		/// <summary>
		/// IsPrimaryKey makes SlabID the identity LINQ to SQL uses to track the row and to build
		/// the WHERE clause of updates and deletes.
		/// </summary>
		[Column(Storage="_SlabID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid SlabID
		{
			// NoInlining keeps even this trivial field read as a real method call. Every getter
			// and setter in the class carries the same attribute.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._SlabID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._SlabID = value;
			}
		}
		
		[Column(Storage="_UsableC", DbType="Float")]
		public System.Nullable<double> UsableC
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._UsableC;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._UsableC = value;
			}
		}
		
		[Column(Storage="_UsableD", DbType="Float")]
		public System.Nullable<double> UsableD
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._UsableD;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._UsableD = value;
			}
		}
		
		[Column(Storage="_UsableRotation", DbType="Float")]
		public System.Nullable<double> UsableRotation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._UsableRotation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._UsableRotation = value;
			}
		}
		
		/// <summary>
		/// The $ in the column name cannot appear in a C# identifier, so Name supplies the real
		/// column while the property is just AreaUsable.
		/// </summary>
		[Column(Name="Area$Usable", Storage="_AreaUsable", DbType="Float")]
		public System.Nullable<double> AreaUsable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._AreaUsable;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._AreaUsable = value;
			}
		}
		
		[Column(Storage="_SourceID", DbType="nvarchar(32)")]
		public string SourceID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._SourceID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._SourceID = value;
			}
		}
		
		/// <summary>
		/// The mapped column name holds a space and a $, neither allowed in an identifier, so the
		/// attribute names it and the property is simply InJob.
		/// </summary>
		[Column(Name="Job Type$InJob", Storage="_InJob", DbType="bit NOT NULL")]
		public bool InJob
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._InJob;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._InJob = value;
			}
		}
		
		/// <summary>
		/// HoldDate belongs to the same Job Type$ column group as InJob. It is nullable, so a row
		/// with no hold date reads back as null.
		/// </summary>
		[Column(Name="Job Type$HoldDate", Storage="_HoldDate", DbType="datetime")]
		public System.Nullable<System.DateTime> HoldDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._HoldDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._HoldDate = value;
			}
		}
		
		[Column(Storage="_Consignment", DbType="Bit NOT NULL")]
		public bool Consignment
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Consignment;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Consignment = value;
			}
		}
		
		/// <summary>
		/// Enhanced maps a Bit NOT NULL column like Consignment, so it uses a non-nullable bool.
		/// </summary>
		[Column(Storage="_Enhanced", DbType="Bit NOT NULL")]
		public bool Enhanced
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Enhanced;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Enhanced = value;
			}
		}
		
		[Column(Storage="_UsableX", DbType="Float")]
		public System.Nullable<double> UsableX
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._UsableX;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._UsableX = value;
			}
		}
		
		[Column(Storage="_UsableY", DbType="Float")]
		public System.Nullable<double> UsableY
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._UsableY;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._UsableY = value;
			}
		}
		
		[Column(Storage="_UsableA", DbType="Float")]
		public System.Nullable<double> UsableA
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._UsableA;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._UsableA = value;
			}
		}
		
		[Column(Storage="_UsableB", DbType="Float")]
		public System.Nullable<double> UsableB
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._UsableB;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._UsableB = value;
			}
		}
		
		/// <summary>
		/// Brand maps a nullable Int column and holds the raw number as stored.
		/// </summary>
		[Column(Storage="_Brand", DbType="Int")]
		public System.Nullable<int> Brand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Brand;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Brand = value;
			}
		}
		
		/// <summary>
		/// BigInt maps to a 64-bit long, wrapped in Nullable because the column allows NULL.
		/// </summary>
		[Column(Storage="_AuthenticDigitalSlab", DbType="BigInt")]
		public System.Nullable<long> AuthenticDigitalSlab
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._AuthenticDigitalSlab;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._AuthenticDigitalSlab = value;
			}
		}
		
		/// <summary>
		/// Version is limited to 8 characters by the NVarChar(8) column type.
		/// </summary>
		[Column(Storage="_Version", DbType="NVarChar(8)")]
		public string Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Version;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Version = value;
			}
		}
		
		[Column(Storage="_CreationDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> CreationDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._CreationDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._CreationDate = value;
			}
		}
		
		[Column(Storage="_Status", DbType="NVarChar(32)")]
		public string Status
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Status;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Status = value;
			}
		}
		
		[Column(Storage="_Material", DbType="NVarChar(32)")]
		public string Material
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Material;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Material = value;
			}
		}
		
		[Column(Storage="_Manufacturer", DbType="NVarChar(32)")]
		public string Manufacturer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Manufacturer;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Manufacturer = value;
			}
		}
		
		[Column(Storage="_Product", DbType="NVarChar(32)")]
		public string Product
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Product;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Product = value;
			}
		}
		
		/// <summary>
		/// Nominal thickness is stored as text (nvarchar(32)) while ThicknessActual is a float.
		/// Comparing the two requires parsing the nominal string first.
		/// </summary>
		[Column(Name="Thickness$Nominal", Storage="_ThicknessNominal", DbType="nvarchar(32)")]
		public string ThicknessNominal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ThicknessNominal;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ThicknessNominal = value;
			}
		}
		
		[Column(Name="Thickness$Actual", Storage="_ThicknessActual", DbType="float")]
		public System.Nullable<double> ThicknessActual
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ThicknessActual;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ThicknessActual = value;
			}
		}
		
		/// <summary>
		/// CalibrationUID is a nullable Guid column, so a row with no calibration reads back as
		/// null rather than Guid.Empty.
		/// </summary>
		[Column(Storage="_CalibrationUID", DbType="UniqueIdentifier")]
		public System.Nullable<Guid> CalibrationUID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._CalibrationUID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._CalibrationUID = value;
			}
		}
		
		[Column(Storage="_PixelScale", DbType="Float")]
		public System.Nullable<double> PixelScale
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._PixelScale;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._PixelScale = value;
			}
		}
		
		/// <summary>
		/// PartialResolutionPixelScale is a separate nullable Float column from PixelScale, and
		/// each is read and written on its own.
		/// </summary>
		[Column(Storage="_PartialResolutionPixelScale", DbType="Float")]
		public System.Nullable<double> PartialResolutionPixelScale
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._PartialResolutionPixelScale;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._PartialResolutionPixelScale = value;
			}
		}
		
		[Column(Name="Width$Actual", Storage="_WidthActual", DbType="float")]
		public System.Nullable<double> WidthActual
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._WidthActual;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._WidthActual = value;
			}
		}
		
		/// <summary>
		/// As with thickness, the nominal length and width are strings, while LengthActual and
		/// WidthActual are floats.
		/// </summary>
		[Column(Name="Length$Nominal", Storage="_LengthNominal", DbType="nvarchar(32)")]
		public string LengthNominal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._LengthNominal;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._LengthNominal = value;
			}
		}
		
		[Column(Name="Width$Nominal", Storage="_WidthNominal", DbType="nvarchar(32)")]
		public string WidthNominal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._WidthNominal;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._WidthNominal = value;
			}
		}
		
		[Column(Storage="_Lot", DbType="NVarChar(32)")]
		public string Lot
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Lot;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Lot = value;
			}
		}
		
		[Column(Storage="_Name", DbType="NVarChar(64)")]
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Name = value;
			}
		}
		
		[Column(Storage="_Origin", DbType="NVarChar(32)")]
		public string Origin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Origin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Origin = value;
			}
		}
		
		/// <summary>
		/// ParentSlabUID has only a Column attribute and no Association. LINQ to SQL therefore
		/// treats it as a plain nullable Guid value and loads no related entity through it.
		/// </summary>
		[Column(Storage="_ParentSlabUID", DbType="UniqueIdentifier")]
		public System.Nullable<Guid> ParentSlabUID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._ParentSlabUID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._ParentSlabUID = value;
			}
		}
		
		/// <summary>
		/// Name="Template" maps this property to the column called Template. Since that column is
		/// Int NOT NULL, a new object holds 0 until it is set.
		/// </summary>
		[Column(Name="Template", Storage="_Template1", DbType="Int NOT NULL")]
		public int Template1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Template1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Template1 = value;
			}
		}
		
		/// <summary>
		/// AreaActual maps the Area$Actual column and sits beside AreaUsable, which comes from
		/// Area$Usable.
		/// </summary>
		[Column(Name="Area$Actual", Storage="_AreaActual", DbType="Float")]
		public System.Nullable<double> AreaActual
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._AreaActual;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._AreaActual = value;
			}
		}
		
		[Column(Storage="_Type", DbType="NVarChar(32)")]
		public string Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._Type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._Type = value;
			}
		}
		
		[Column(Storage="_InventoryID", DbType="NVarChar(32)")]
		public string InventoryID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._InventoryID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._InventoryID = value;
			}
		}
		
		/// <summary>
		/// LengthActual maps the Length$Actual float column and is the numeric counterpart of the
		/// LengthNominal string.
		/// </summary>
		[Column(Name="Length$Actual", Storage="_LengthActual", DbType="float")]
		public System.Nullable<double> LengthActual
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._LengthActual;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._LengthActual = value;
			}
		}
	}
}
