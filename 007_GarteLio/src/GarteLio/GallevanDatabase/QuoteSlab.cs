/*
 * Declares three plain data classes that map rows to database tables: links between quotes and
 * slabs, resellers, and slab scans. DataAnnotations set keys, string lengths and required columns.
 * Reseller also carries LINQ to SQL mapping attributes through the Linq alias. The classes hold no
 * logic: every property is an auto-property, and related rows are reached through virtual
 * navigation properties that the data context fills.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

using Linq = System.Data.Linq.Mapping;


namespace GarteLio.GallevanDatabase
{
	public class QuoteSlab
	{
		/// <summary>
		/// Marked as a database-generated identity, so the store supplies this key when the row is
		/// inserted, not the caller.
		/// </summary>
		[Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public Guid QuoteSlabID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public Guid QuoteUID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public Guid SlabUID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string Location
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string Color
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Nullable, so a missing quantity (null) stays distinct from a recorded zero; the same
		/// holds for Reserved and Waste below.
		/// </summary>
		public double? Utilized
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double? Reserved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public double? Waste
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Navigation to the related quote; being virtual lets Entity Framework substitute a proxy
		/// that can load it on first access.
		/// </summary>
		public virtual Quote Quote
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QuoteSlab()
		{
		}
	}
	/// <summary>
	/// LINQ to SQL maps this class to dbo.Resellers and reads or writes only members marked
	/// Linq.Column, so ContactInfo and Jobs1 are not columns for that mapper.
	/// </summary>
	[Linq.Table(Name = "dbo.Resellers")]
	public class Reseller
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Reseller()
		{
		}

		/// <summary>
		/// Key serves DataAnnotations consumers and IsPrimaryKey serves LINQ to SQL, so both must
		/// move together if the key changes.
		/// </summary>
		[Key]
		[Linq.Column(IsPrimaryKey = true)]
		public Guid ResellerID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[Linq.Column]
		public Guid ContactInfoUID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Caps ID at 32 characters for validation and schema generation; Type below has the same
		/// limit.
		/// </summary>
		[StringLength(32)]
		[Linq.Column]
		public string ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[StringLength(32)]
		[Linq.Column]
		public string Type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public virtual ContactInfo ContactInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public virtual ICollection<Job> Jobs1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
	/// <summary>
	/// Places the entity in the Inventory schema under the name Scans, overriding the name
	/// convention would derive.
	/// </summary>
	[Table("Inventory.Scans")]
	public class Scans
	{
		[Key, DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public Guid ScanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Nullable, so a scan can be stored with no matched slab.
		/// </summary>
		public Guid? SlabUID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public DateTime? Timestamp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[StringLength(64)]
		public string Username
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[StringLength(50)]
		public string Barcode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[StringLength(64)]
		public string NewLocation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[StringLength(32)]
		public string NewStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[StringLength(50)]
		public string Classification
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Required rejects null or empty text, and StringLength caps the value at 64 characters.
		/// </summary>
		[Required]
		[StringLength(64)]
		public string WorkingView
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[Required]
		public bool Applied
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public DateTime? SlabValidFrom
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Binds this navigation to SlabUID; because that key is nullable, the relationship is
		/// optional.
		/// </summary>
		[ForeignKey("SlabUID")]
		public virtual Slab Slab
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Scans()
		{
		}
	}
}
