/*
 * Maps one row of dbo.PurchaseOrders for two data layers at once: the Linq.Column attributes serve
 * LINQ to SQL, while StringLength, Column(TypeName), ForeignKey and InverseProperty serve Entity
 * Framework. Every property simply reads or writes a private field, with no validation or change
 * notification. An order links to its vendor, to a bill-to and a ship-to address, and to its line
 * items, which hold the order's key in PurchaseOrderUID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// LINQ to SQL maps only members that carry Linq.Column, so it never sees the navigation
    /// properties below; only Entity Framework fills them.
    /// </summary>
    [Linq.Table(Name = "dbo.PurchaseOrders")]
    public class PurchaseOrder
    {
		private Guid _PurchaseOrderID;
		private Guid _VendorUID;
		private System.String _Number;
		private System.String _ShippingMethod;
		private System.String _Terms;
		private System.Guid? _ShipTo;
		private System.Guid? _BillTo;
		private System.Decimal _Subtotal;
		private System.Double _Tax;
		private System.Decimal _Total;
		private System.DateTime? _Date;
		private System.DateTime? _DeliverBy;
		private System.Boolean _Complete;
		private GarteLio.GallevanDatabase.CompanyAddress _CompanyAddressBillTo;
		private GarteLio.GallevanDatabase.CompanyAddress _CompanyAddressShipTo;
		private System.Collections.Generic.ICollection<GarteLio.GallevanDatabase.PurchaseOrderLineItem> _PurchaseOrderLineItems;
		private GarteLio.GallevanDatabase.Vendor _Vendor;
		private System.String _Note;

		[Linq.Column(IsPrimaryKey = true)]
		public Guid PurchaseOrderID
		{ get => this._PurchaseOrderID; set => this._PurchaseOrderID = value; }
		[Linq.Column]
		public Guid VendorUID
		{ get => this._VendorUID; set => this._VendorUID = value; }
		[StringLength(16)]
		[Linq.Column]
		public System.String Number
		{ get => this._Number; set => this._Number = value; }
		[StringLength(10)]
		[Linq.Column]
		public System.String ShippingMethod
		{ get => this._ShippingMethod; set => this._ShippingMethod = value; }
		[StringLength(10)]
		[Linq.Column]
		public System.String Terms
		{ get => this._Terms; set => this._Terms = value; }
		[Linq.Column]
		public System.Guid? ShipTo
		{ get => this._ShipTo; set => this._ShipTo = value; }
		[Linq.Column]
		public System.Guid? BillTo
		{ get => this._BillTo; set => this._BillTo = value; }
		/// <summary>
		/// Subtotal and Total use the SQL Server money type, which keeps four decimal places, while
		/// Tax is a double with no money typing.
		/// </summary>
		[Column(TypeName = "money")]
		[Linq.Column]
		public System.Decimal Subtotal
		{ get => this._Subtotal; set => this._Subtotal = value; }
		[Linq.Column]
		public System.Double Tax
		{ get => this._Tax; set => this._Tax = value; }
		[Column(TypeName = "money")]
		[Linq.Column]
		public System.Decimal Total
		{ get => this._Total; set => this._Total = value; }
		/// <summary>
		/// The SQL date type stores no time of day, so a time set here does not survive a save and
		/// reload through Entity Framework.
		/// </summary>
		[Column(TypeName = "date")]
		[Linq.Column]
		public System.DateTime? Date
		{ get => this._Date; set => this._Date = value; }
		[Column(TypeName = "date")]
		[Linq.Column]
		public System.DateTime? DeliverBy
		{ get => this._DeliverBy; set => this._DeliverBy = value; }
		[Linq.Column]
		public System.Boolean Complete { get => this._Complete; set => this._Complete = value; }

		/// <summary>
		/// Both address navigations target CompanyAddress. Convention alone cannot tell two
		/// relationships to one type apart, so InverseProperty names the address collection that
		/// pairs with each foreign key.
		/// </summary>
		[ForeignKey("BillTo"), InverseProperty("PurchaseOrders")]
		public virtual GarteLio.GallevanDatabase.CompanyAddress CompanyAddressBillTo
		{ get => this._CompanyAddressBillTo; set => this._CompanyAddressBillTo = value; }

		[ForeignKey("ShipTo"), InverseProperty("PurchaseOrders1")]
		public virtual GarteLio.GallevanDatabase.CompanyAddress CompanyAddressShipTo
		{ get => this._CompanyAddressShipTo; set => this._CompanyAddressShipTo = value; }

		/// <summary>
		/// The field has no initializer, so this collection is null on a new object until a caller
		/// or Entity Framework assigns it.
		/// </summary>
		public virtual System.Collections.Generic.ICollection<GarteLio.GallevanDatabase.PurchaseOrderLineItem> PurchaseOrderLineItems
		{ get => this._PurchaseOrderLineItems; set => this._PurchaseOrderLineItems = value; }

		public virtual GarteLio.GallevanDatabase.Vendor Vendor
		{ get => this._Vendor; set => this._Vendor = value; }
		[Linq.Column]
		public System.String Note { get => this._Note; set => this._Note = value; }
	}
}
