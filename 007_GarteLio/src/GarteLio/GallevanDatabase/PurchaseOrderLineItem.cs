/*
 * Maps one purchase order line to dbo.PurchaseOrderLineItems, for both LINQ to SQL and Entity
 * Framework. Length and width are stored as single-precision columns but are meant to be read and
 * written as Meter values through LengthMeter and WidthMeter, which convert with Meter.Feet in
 * both directions. The NotMapped members at the end carry working state for the line that is never
 * saved.
 */
using GarviZo.Unit;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Linq.Table(Name = "dbo.PurchaseOrderLineItems")]
    public class PurchaseOrderLineItem
    {
		private Guid _PurchaseOrderLineItemID;
		private Guid _PurchaseOrderUID;
		private System.Guid? _ProductUID;
		private System.Single _Length;
		private System.Single _Width;
		private System.Decimal _LineTotal;
		private System.Int32 _Quantity;
		private GarteLio.GallevanDatabase.PurchaseOrder _PurchaseOrder;
		private System.Int32 _LineIndex;
		private System.String _UnitCost;
		private System.Collections.Generic.ICollection<GarteLio.GallevanDatabase.PurchaseOrderLineItemSlab> _PurchaseOrderLineItemSlabs;

		[Linq.Column(IsPrimaryKey = true)]
		public Guid PurchaseOrderLineItemID
		{ get => this._PurchaseOrderLineItemID; set => this._PurchaseOrderLineItemID = value; }
		[Linq.Column]
		public Guid PurchaseOrderUID
		{ get => this._PurchaseOrderUID; set => this._PurchaseOrderUID = value; }
		[Linq.Column]
		public System.Guid? ProductUID
		{ get => this._ProductUID; set => this._ProductUID = value; }

		/// <summary>
		/// Obsolete turns direct use into a compile-time warning. The property stays public because
		/// the mappers need a settable member for the column.
		/// </summary>
		[Obsolete("Length should not be directly accessed; it is only for EF serialization. Use LengthMeter instead.")]
		[Linq.Column]
		public System.Single Length
		{ get => this._Length; set => this._Length = value; }

		[Obsolete("Width should not be directly accessed; it is only for EF serialization. Use WidthMeter instead.")]
		[Linq.Column]
		public System.Single Width
		{ get => this._Width; set => this._Width = value; }

		/// <summary>
		/// Entity Framework skips this member because of NotMapped, and LINQ to SQL skips it
		/// because it has no Linq.Column, so only Length reaches the database. Both share _Length,
		/// so a write here shows through Length at once.
		/// </summary>
		[NotMapped]
		public Meter LengthMeter { get => Meter.Feet(this._Length); set => this._Length = Meter.Feet(value); }

		[NotMapped]
		public Meter WidthMeter { get => Meter.Feet(this._Width); set => this._Width = Meter.Feet(value); }

		[Column(TypeName = "money")]
		[Linq.Column]
		public System.Decimal LineTotal
		{ get => this._LineTotal; set => this._LineTotal = value; }
		[Linq.Column]
		public System.Int32 Quantity { get => this._Quantity; set => this._Quantity = value; }

		[ForeignKey("PurchaseOrderUID")]
		public virtual GarteLio.GallevanDatabase.PurchaseOrder PurchaseOrder
		{ get => this._PurchaseOrder; set => this._PurchaseOrder = value; }

		/// <summary>
		/// This navigation has no backing field and no Linq.Column, so only Entity Framework fills
		/// it, through the nullable ProductUID. A null ProductUID leaves it empty.
		/// </summary>
		[ForeignKey("ProductUID")]
		public virtual GarteLio.GallevanDatabase.VendorProduct VendorProduct { get; set; }
		[Linq.Column]
		public System.Int32 LineIndex { get => this._LineIndex; set => this._LineIndex = value; }
		[Linq.Column]
		public System.String UnitCost { get => this._UnitCost; set => this._UnitCost = value; }

		public virtual System.Collections.Generic.ICollection<GarteLio.GallevanDatabase.PurchaseOrderLineItemSlab> PurchaseOrderLineItemSlabs
		{ get => this._PurchaseOrderLineItemSlabs; set => this._PurchaseOrderLineItemSlabs = value; }

		/// <summary>
		/// The inventory receiver's grouping and cutting review state of the line; the order tables
		/// have no columns for them, so they hold only in memory. renderings holds the IsComplete
		/// state of each of the line's renderings.
		/// </summary>
		[NotMapped]
		public System.String ItemGroup { get; set; }
		[NotMapped]
		public System.Int32 ItemGroupId { get; set; }
		[NotMapped]
		public System.String CuttingReviewSerialNumber { get; set; }
		/// <summary>
		/// Starts as an empty list, so callers can add to it without a null check unless it is
		/// later set to null.
		/// </summary>
		[NotMapped]
		public List<System.Boolean?> renderings { get; set; } = new List<System.Boolean?>();
	}
}
