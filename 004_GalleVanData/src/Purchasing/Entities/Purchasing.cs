/*
 * Maps the purchasing tables to entity classes through data annotations, with each class tied to
 * one table in the Purchasing schema. Orders point to master data (distributors, our companies,
 * ship-to addresses and catalog products) through nullable integer keys, so every such link is
 * optional. An order owns its line items and history rows, and each line item owns one row per
 * slab. Each child points back through a non-nullable integer key paired with a navigation
 * property. Money columns share the decimal(18,4) type, and status fields are plain integers.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GalleVan.Data.Purchasing.Entities;

// =====================================================
// REFERENCE / MASTER DATA ENTITIES
// =====================================================

/// <summary>
/// Manufacturer/Distributor contact preferences (email, phone), preferred payment, categories supplied.
/// </summary>
[Table("Distributors", Schema = "Purchasing")]
public class PurchaseDistributor
{
    /// <summary>
    /// The integer key identifies rows inside the database. UniqueID is a separate required string
    /// of at most 50 characters, and the two cannot be used in place of each other.
    /// </summary>
    [Key]
    public int DistributorId { get; set; }

    /// <summary>
    /// Required with an "" default means the property is never null on a new object.
    /// DataAnnotations validation still rejects the empty string, so callers must fill it in before
    /// validating.
    /// </summary>
    [Required]
    [MaxLength(50)]
    public string UniqueID { get; set; } = "";

    [Required]
    [MaxLength(200)]
    public string CompanyName { get; set; } = "";

    [MaxLength(200)]
    public string? ContactName { get; set; }

    [MaxLength(50)]
    public string? Phone { get; set; }

    [MaxLength(200)]
    public string? Email { get; set; }

    /// <summary>
    /// Address has no MaxLength, so, like Notes, it maps to an unbounded text column.
    /// </summary>
    public string? Address { get; set; }

    [MaxLength(100)]
    public string? PaymentTerms { get; set; }

    /// <summary>
    /// A bool with no initializer starts false, so a new distributor is inactive until IsActive is
    /// set. PurchaseUser differs by defaulting to true.
    /// </summary>
    public bool IsActive { get; set; }
    public int SortOrder { get; set; }
    public string? Notes { get; set; }

    /// <summary>
    /// Neither date has an initializer, so both hold default(DateTime) until the caller sets them.
    /// </summary>
    public DateTime DateAdded { get; set; }
    public DateTime LastUpdated { get; set; }
}

/// <summary>
/// Our company information for the PO (address, phone, email, logo path, default terms)
/// </summary>
[Table("Companies", Schema = "Purchasing")]
public class PurchaseCompany
{
    [Key]
    public int CompanyId { get; set; }

    [Required]
    [MaxLength(50)]
    public string UniqueID { get; set; } = "";

    [Required]
    [MaxLength(200)]
    public string CompanyName { get; set; } = "";

    [MaxLength(200)]
    public string? ContactName { get; set; }

    [MaxLength(50)]
    public string? Phone { get; set; }

    [MaxLength(200)]
    public string? Email { get; set; }

    public string? Address { get; set; }

    [MaxLength(500)]
    public string? LogoPath { get; set; }

    public bool IsActive { get; set; }
    /// <summary>
    /// IsDefault is a per-row flag, and this class sets no limit on how many companies carry it.
    /// </summary>
    public bool IsDefault { get; set; }
    public int SortOrder { get; set; }
    public string? Notes { get; set; }

    public DateTime DateAdded { get; set; }
    public DateTime LastUpdated { get; set; }
}

/// <summary>
/// Where materials arrive (address, delivery instructions - e.g., "Call before delivery")
/// </summary>
[Table("ShipToAddresses", Schema = "Purchasing")]
public class PurchaseShipToAddress
{
    [Key]
    public int ShipToAddressId { get; set; }

    [Required]
    [MaxLength(50)]
    public string UniqueID { get; set; } = "";

    [Required]
    [MaxLength(200)]
    public string AddressName { get; set; } = "";

    [MaxLength(200)]
    public string? ContactName { get; set; }

    [MaxLength(50)]
    public string? Phone { get; set; }

    [MaxLength(200)]
    public string? Email { get; set; }

    public string? Address { get; set; }

    public bool IsActive { get; set; }
    /// <summary>
    /// Same per-row IsDefault flag as PurchaseCompany, with no limit in this class on how many
    /// addresses set it.
    /// </summary>
    public bool IsDefault { get; set; }
    public int SortOrder { get; set; }
    public string? Notes { get; set; }

    public DateTime DateAdded { get; set; }
    public DateTime LastUpdated { get; set; }
}

/// <summary>
/// Reference data for purchasing dropdowns (miscellaneous sites, distributors, delivery methods, packaging)
/// </summary>
[Table("ReferenceData", Schema = "Purchasing")]
public class PurchaseReferenceData
{
    [Key]
    public int ReferenceDataId { get; set; }

    [Required]
    [MaxLength(50)]
    public string Category { get; set; } = ""; // "MiscSite", "Distributor", "DeliveryMethod", "Packaging"

    [Required]
    [MaxLength(200)]
    public string Value { get; set; } = "";

    public int SortOrder { get; set; }
    public bool IsActive { get; set; }
}

/// <summary>
/// Product catalog/SKU list with prices (distributor, cost/area, cost/slab, shipping cost) - the catalog, not POs
/// </summary>
[Table("Products", Schema = "Purchasing")]
public class PurchaseProduct
{
    [Key]
    public int ProductId { get; set; }

    /// <summary>
    /// SKU is the only required text field, but ProductId remains the key that line items
    /// reference.
    /// </summary>
    [Required]
    [MaxLength(50)]
    public string SKU { get; set; } = "";

    /// <summary>
    /// Nullable, so a product can exist without a distributor; Distributor is then null.
    /// </summary>
    public int? DistributorId { get; set; }

    [MaxLength(100)]
    public string? Material { get; set; }

    [MaxLength(100)]
    public string? Manufacturer { get; set; }

    [MaxLength(100)]
    public string? Product { get; set; }

    [MaxLength(200)]
    public string? Name { get; set; }

    [MaxLength(100)]
    public string? Finish { get; set; }

    [MaxLength(50)]
    public string? Thickness { get; set; }

    [MaxLength(50)]
    public string? Grade { get; set; }

    public bool Consignment { get; set; }

    [MaxLength(50)]
    public string? CDuration { get; set; }

    [MaxLength(50)]
    public string? NominalArea { get; set; }

    /// <summary>
    /// decimal(18,4) allows 14 digits before the point and 4 after. A cost such as 12.34567 cannot
    /// keep its fifth decimal place in this column.
    /// </summary>
    [Column(TypeName = "decimal(18,4)")]
    public decimal CostArea { get; set; }

    [Column(TypeName = "decimal(18,4)")]
    public decimal CostSlab { get; set; }

    [Column(TypeName = "decimal(18,4)")]
    public decimal ShippingCost { get; set; }

    [Column(TypeName = "decimal(18,4)")]
    public decimal PriceArea { get; set; }

    [Column(TypeName = "decimal(18,4)")]
    public decimal PriceSlab { get; set; }

    [MaxLength(500)]
    public string? ImagePath { get; set; }
    public bool UseGlobalImage { get; set; }

    [MaxLength(200)]
    public string? CustomWatermarkText { get; set; }

    /// <summary>
    /// ReorderQuantity and LeadTimeDays are nullable, so a missing value stays distinct from zero.
    /// </summary>
    public int? ReorderQuantity { get; set; }
    public string? Notes { get; set; }

    [MaxLength(100)]
    public string? SupplierPartNumber { get; set; }
    public int? LeadTimeDays { get; set; }
    [MaxLength(200)]
    public string? OurMaterialName { get; set; }
    public bool IsActive { get; set; }
    public DateTime Updated { get; set; }

    // Navigation
    [ForeignKey("DistributorId")]
    public PurchaseDistributor? Distributor { get; set; }
}

/// <summary>
/// Material-to-material matching that determines if slabs can be bundled together
/// </summary>
[Table("MaterialCombinations", Schema = "Purchasing")]
public class PurchaseMaterialCombination
{
    [Key]
    public int MaterialCombinationId { get; set; }

    /// <summary>
    /// Apart from its key and flags, this class carries only ChoiceId, and it declares no
    /// navigation or foreign key.
    /// </summary>
    public Guid ChoiceId { get; set; }
    public bool IsActive { get; set; }
    public DateTime DateAdded { get; set; }
}

// =====================================================
// PURCHASE ORDER ENTITIES
// =====================================================

/// <summary>
/// Purchase orders (PONumber, dates, status, totals)
/// </summary>
[Table("PurchaseOrders", Schema = "Purchasing")]
public class PurchaseOrder
{
    [Key]
    public int PurchaseOrderId { get; set; }

    /// <summary>
    /// PONumber is required and limited to 20 characters.
    /// </summary>
    [Required]
    [MaxLength(20)]
    public string PONumber { get; set; } = "";

    public DateTime CreatedDate { get; set; }
    public DateTime? SentDate { get; set; }
    public DateTime? ReceivedDate { get; set; }
    public DateTime LastModifiedDate { get; set; }

    [MaxLength(100)]
    public string? CreatedBy { get; set; }

    /// <summary>
    /// All three links are optional, so an order can be saved before a distributor, ship-to address
    /// or company is chosen. The matching navigation properties are null while their key is null.
    /// </summary>
    public int? DistributorId { get; set; }
    public int? ShipToAddressId { get; set; }
    public int? CompanyId { get; set; }

    public DateTime? DeliveryDate { get; set; } // Can be Missed Out
    [MaxLength(100)]
    public string? Terms { get; set; }
    public string? Notes { get; set; }

    /// <summary>
    /// TotalAmount and ShippingCost are stored columns. Nothing in this class derives the total
    /// from the line items or their ExtendedCost.
    /// </summary>
    [Column(TypeName = "decimal(18,4)")]
    public decimal TotalAmount { get; set; }

    [Column(TypeName = "decimal(18,4)")]
    public decimal ShippingCost { get; set; }

    /// <summary>
    /// Stored as a plain integer, so the database accepts any value. Converting to and from the
    /// enum is left to the code that reads and writes it.
    /// </summary>
    public int Status { get; set; } // Enum casted

    [MaxLength(500)]
    public string? PDFFilePath { get; set; }

    // Navigation
    [ForeignKey("DistributorId")]
    public PurchaseDistributor? Distributor { get; set; }

    [ForeignKey("ShipToAddressId")]
    public PurchaseShipToAddress? ShipToAddress { get; set; }

    [ForeignKey("CompanyId")]
    public PurchaseCompany? Company { get; set; }

    /// <summary>
    /// Both child collections start as empty lists, so a new order can be filled without null
    /// checks.
    /// </summary>
    public ICollection<PurchaseOrderLineItem> LineItems { get; set; } = new List<PurchaseOrderLineItem>();
    public ICollection<PurchaseOrderHistory> History { get; set; } = new List<PurchaseOrderHistory>();
}

/// <summary>
/// Lines within a PO (SKU, description, slab count, size, pricing)
/// </summary>
[Table("PurchaseOrderLineItems", Schema = "Purchasing")]
public class PurchaseOrderLineItem
{
    [Key]
    public int LineItemId { get; set; }

    /// <summary>
    /// Not nullable, so every line item must belong to an order. LineItemNumber is a separate plain
    /// integer.
    /// </summary>
    public int PurchaseOrderId { get; set; }
    public int LineItemNumber { get; set; }

    // Product reference
    public int? ProductId { get; set; }

    /// <summary>
    /// SKU and Description live on the line itself, so a line carries them even when ProductId is
    /// null.
    /// </summary>
    [MaxLength(50)]
    public string? SKU { get; set; }

    [MaxLength(500)]
    public string? Description { get; set; }

    [MaxLength(100)]
    public string? DistributorMaterialId { get; set; }

    // Quantity
    public int SlabCount { get; set; }

    // Dimensions (from catalog or specified)
    [MaxLength(50)]
    public string? Size { get; set; }

    /// <summary>
    /// AreaPerSlab, CostPerArea, CostPerSlab and ExtendedCost are independent stored columns, and
    /// no relationship among them is enforced here.
    /// </summary>
    [Column(TypeName = "decimal(18,4)")]
    public decimal AreaPerSlab { get; set; }

    // Pricing (at time of order - snapshots from Product catalog)
    [Column(TypeName = "decimal(18,4)")]
    public decimal CostPerArea { get; set; }

    [Column(TypeName = "decimal(18,4)")]
    public decimal CostPerSlab { get; set; }

    [Column(TypeName = "decimal(18,4)")]
    public decimal ExtendedCost { get; set; }

    // Bundling
    [MaxLength(100)]
    public string? BundleId { get; set; }

    // Consignment
    [MaxLength(200)]
    public string? ConsignmentTerms { get; set; }

    // Navigation
    [ForeignKey("PurchaseOrderId")]
    public PurchaseOrder? PurchaseOrder { get; set; }

    [ForeignKey("ProductId")]
    public PurchaseProduct? Product { get; set; }

    /// <summary>
    /// Slabs start as an empty list, and nothing in this class ties their count to SlabCount.
    /// </summary>
    public ICollection<PurchaseOrderSlab> Slabs { get; set; } = new List<PurchaseOrderSlab>();
}

/// <summary>
/// Tracks individual slab entries within a PO line item, including their status (Pending, Received, Rejected)
/// </summary>
[Table("PurchaseOrderSlabs", Schema = "Purchasing")]
public class PurchaseOrderSlab
{
    [Key]
    public int PurchaseOrderSlabId { get; set; }

    /// <summary>
    /// A non-nullable key to the owning line item. SlabId is nullable, so a slab row can exist
    /// without one.
    /// </summary>
    public int LineItemId { get; set; }

    // Slab identity
    public Guid? SlabId { get; set; }
    public int LocalSlabIndex { get; set; } // Position within slab count (1, 2, 3...)

    // Bundling
    [MaxLength(100)]
    public string? BundleId { get; set; }

    // Receipt tracking
    public int Status { get; set; } // Enum casted
    /// <summary>
    /// ReceivedDate and the rejection fields are nullable, and this class does not tie them to any
    /// Status value.
    /// </summary>
    public DateTime? ReceivedDate { get; set; }

    // Rejection details
    [MaxLength(200)]
    public string? RejectionReason { get; set; }
    public string? RejectionComment { get; set; }

    public DateTime CreatedDate { get; set; }

    // Navigation
    [ForeignKey("LineItemId")]
    public PurchaseOrderLineItem? LineItem { get; set; }
}

/// <summary>
/// PO change history and action logging (Sent, Receipt, etc.)
/// </summary>
[Table("PurchaseOrderHistory", Schema = "Purchasing")]
public class PurchaseOrderHistory
{
    [Key]
    public int HistoryId { get; set; }

    /// <summary>
    /// Every history row must point to an order. ModifiedDate has no default, so the caller sets
    /// it.
    /// </summary>
    public int PurchaseOrderId { get; set; }

    [Required]
    [MaxLength(100)]
    public string Action { get; set; } = "";

    public string? Details { get; set; }

    [MaxLength(100)]
    public string? ModifiedBy { get; set; }

    public DateTime ModifiedDate { get; set; }

    // Navigation
    [ForeignKey("PurchaseOrderId")]
    public PurchaseOrder? PurchaseOrder { get; set; }
}

// =====================================================
// PURCHASING USER ENTITIES
// =====================================================

/// <summary>
/// Available purchasing personnel for PO creator dropdown
/// </summary>
[Table("Users", Schema = "Purchasing")]
public class PurchaseUser
{
    [Key]
    [Column("UserId")]
    public int UserId { get; set; }

    [Required]
    [MaxLength(200)]
    public string Name { get; set; } = "";

    /// <summary>
    /// Defaults to true, unlike the other entities here, whose IsActive starts false, so a new user
    /// is active unless switched off.
    /// </summary>
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// DateTime.Now is local time, while ConnectionProfile.LastUsed is recorded in UTC, so
    /// comparing the two needs a conversion.
    /// </summary>
    public DateTime DateAdded { get; set; } = DateTime.Now;

    public int SortOrder { get; set; }
}
