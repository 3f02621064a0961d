/*
 * Provides the purchasing data operations behind IPurchasingService: lookup, create, update and
 * delete for distributors, companies, ship-to addresses, products, reference data, material
 * combinations and users, plus the purchase order lifecycle. Most methods open their own Entity
 * Framework context from the connection manager and dispose it on return. Returned entities are
 * therefore no longer tracked, and updates reload the row by key before copying fields onto it.
 * Sending an order turns each ordered unit into a slab through the slab service, using an
 * inventory id from the database utility, and records the link and a history entry. Later slab
 * status changes are mirrored back to the slab service. Order numbers and on-hand counts are read
 * with plain SQL commands on the connection string rather than through the context.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using GalleVan.Data.Purchasing.Entities;
using GalleVan.Data.Infrastructure;
using GalleVan.Data.Slab;
using GalleVan.Data.Common;
using DistributorEntity = GalleVan.Data.Purchasing.Entities.PurchaseDistributor;
using CompanyEntity = GalleVan.Data.Purchasing.Entities.PurchaseCompany;
using ShipToAddressEntity = GalleVan.Data.Purchasing.Entities.PurchaseShipToAddress;
using ProductEntity = GalleVan.Data.Purchasing.Entities.PurchaseProduct;
using PurchaseOrderEntity = GalleVan.Data.Purchasing.Entities.PurchaseOrder;
using PurchaseOrderLineItemEntity = GalleVan.Data.Purchasing.Entities.PurchaseOrderLineItem;
using PurchaseOrderSlabEntity = GalleVan.Data.Purchasing.Entities.PurchaseOrderSlab;
using PurchaseOrderHistoryEntity = GalleVan.Data.Purchasing.Entities.PurchaseOrderHistory;
using ReferenceDataEntity = GalleVan.Data.Purchasing.Entities.PurchaseReferenceData;
using MaterialCombinationEntity = GalleVan.Data.Purchasing.Entities.PurchaseMaterialCombination;

namespace GalleVan.Data.Purchasing
{
    /// <summary>
    /// The only instance state is the three injected collaborators. Each call works on a context or
    /// connection it creates itself, so no tracked entities carry over from one call to the next.
    /// </summary>
    public class PurchasingService : IPurchasingService
    {
        /// <summary>
        /// Supplies both the contexts created per call and the raw connection string used by the
        /// order-number and on-hand queries.
        /// </summary>
        private readonly ConnectionManager _connectionManager;
        /// <summary>
        /// Used when an order is sent, to create its slabs, and when a purchase order slab changes
        /// to a mirrored status, to update the linked slab.
        /// </summary>
        private readonly ISlabService _slabService;
        /// <summary>
        /// Provides a new inventory id for each slab created while sending an order.
        /// </summary>
        private readonly IGallevanDatabaseUtility _dbUtility;

        /// <summary>
        /// Rejects a null collaborator at construction, so later calls can use the fields without
        /// checking them.
        /// </summary>
        public PurchasingService(ConnectionManager connectionManager, ISlabService slabService, IGallevanDatabaseUtility dbUtility)
        {
            _connectionManager = connectionManager ?? throw new ArgumentNullException(nameof(connectionManager));
            _slabService = slabService ?? throw new ArgumentNullException(nameof(slabService));
            _dbUtility = dbUtility ?? throw new ArgumentNullException(nameof(dbUtility));
        }

        #region Distributors

        /// <summary>
        /// Sorts by SortOrder, with CompanyName breaking ties, so distributors that share a sort
        /// order are listed alphabetically.
        /// </summary>
        public async Task<IReadOnlyList<DistributorEntity>> GetAllDistributorsAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseDistributors
                .OrderBy(d => d.SortOrder)
                .ThenBy(d => d.CompanyName)
                .ToListAsync(ct);
        }

        /// <summary>
        /// Returns null rather than a failure result when no row has this id.
        /// </summary>
        public async Task<DistributorEntity?> GetDistributorByIdAsync(int distributorId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseDistributors
                .FirstOrDefaultAsync(d => d.DistributorId == distributorId, ct);
        }

        /// <summary>
        /// The UniqueID comparison runs in the database query. The method returns null when nothing
        /// matches.
        /// </summary>
        public async Task<DistributorEntity?> GetDistributorByUniqueIdAsync(string uniqueId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseDistributors
                .FirstOrDefaultAsync(d => d.UniqueID == uniqueId, ct);
        }

        /// <summary>
        /// Validates, then inserts. A null, empty or whitespace UniqueID fails before any database
        /// access. An existing UniqueID fails after one existence query. Only otherwise is the row
        /// added and saved. The caller's own instance is returned, carrying any key the save
        /// generated.
        /// </summary>
        public async Task<ServiceResult<DistributorEntity>> CreateDistributorAsync(DistributorEntity distributor, CancellationToken ct = default)
        {
            if (string.IsNullOrWhiteSpace(distributor.UniqueID))
                return ServiceResult<DistributorEntity>.Fail("UniqueID is required.");

            using var context = _connectionManager.CreateContext();

            var exists = await context.PurchaseDistributors
                .AnyAsync(d => d.UniqueID == distributor.UniqueID, ct);

            if (exists)
                return ServiceResult<DistributorEntity>.Fail($"Distributor with UniqueID '{distributor.UniqueID}' already exists.");

            context.PurchaseDistributors.Add(distributor);
            await context.SaveChangesAsync(ct);

            return ServiceResult<DistributorEntity>.Ok(distributor);
        }

        /// <summary>
        /// Reloads the row by DistributorId and copies each editable field across. Fields not
        /// assigned here, such as the key, keep their stored values. LastUpdated is stamped with
        /// local time whatever the caller sent in it.
        /// </summary>
        public async Task<ServiceResult> UpdateDistributorAsync(DistributorEntity distributor, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var existing = await context.PurchaseDistributors
                .FirstOrDefaultAsync(d => d.DistributorId == distributor.DistributorId, ct);

            if (existing == null)
                return ServiceResult.Fail("Distributor not found.");

            existing.UniqueID = distributor.UniqueID;
            existing.CompanyName = distributor.CompanyName;
            existing.ContactName = distributor.ContactName;
            existing.Phone = distributor.Phone;
            existing.Email = distributor.Email;
            existing.Address = distributor.Address;
            existing.PaymentTerms = distributor.PaymentTerms;
            existing.IsActive = distributor.IsActive;
            existing.SortOrder = distributor.SortOrder;
            existing.Notes = distributor.Notes;
            existing.LastUpdated = DateTime.Now;

            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        /// <summary>
        /// Looks the row up first, so a missing id reports a failure result instead of reaching the
        /// save.
        /// </summary>
        public async Task<ServiceResult> DeleteDistributorAsync(int distributorId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var distributor = await context.PurchaseDistributors
                .FirstOrDefaultAsync(d => d.DistributorId == distributorId, ct);

            if (distributor == null)
                return ServiceResult.Fail("Distributor not found.");

            context.PurchaseDistributors.Remove(distributor);
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        #endregion

        #region Companies

        /// <summary>
        /// Uses the same ordering rule as distributors: SortOrder first, then CompanyName.
        /// </summary>
        public async Task<IReadOnlyList<CompanyEntity>> GetAllCompaniesAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseCompanies
                .OrderBy(c => c.SortOrder)
                .ThenBy(c => c.CompanyName)
                .ToListAsync(ct);
        }

        /// <summary>
        /// Returns null when no company has this id.
        /// </summary>
        public async Task<CompanyEntity?> GetCompanyByIdAsync(int companyId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseCompanies
                .FirstOrDefaultAsync(c => c.CompanyId == companyId, ct);
        }

        /// <summary>
        /// Follows the same validate, duplicate-check, insert sequence as distributors, keyed on
        /// the company's UniqueID, and returns the caller's instance after the save.
        /// </summary>
        public async Task<ServiceResult<CompanyEntity>> CreateCompanyAsync(CompanyEntity company, CancellationToken ct = default)
        {
            if (string.IsNullOrWhiteSpace(company.UniqueID))
                return ServiceResult<CompanyEntity>.Fail("UniqueID is required.");

            using var context = _connectionManager.CreateContext();

            var exists = await context.PurchaseCompanies
                .AnyAsync(c => c.UniqueID == company.UniqueID, ct);

            if (exists)
                return ServiceResult<CompanyEntity>.Fail($"Company with UniqueID '{company.UniqueID}' already exists.");

            context.PurchaseCompanies.Add(company);
            await context.SaveChangesAsync(ct);

            return ServiceResult<CompanyEntity>.Ok(company);
        }

        /// <summary>
        /// Copies the company fields, including IsDefault, onto the stored row. Only this row's
        /// IsDefault is written; other companies are not changed by this call. LastUpdated takes
        /// the local clock.
        /// </summary>
        public async Task<ServiceResult> UpdateCompanyAsync(CompanyEntity company, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var existing = await context.PurchaseCompanies
                .FirstOrDefaultAsync(c => c.CompanyId == company.CompanyId, ct);

            if (existing == null)
                return ServiceResult.Fail("Company not found.");

            existing.UniqueID = company.UniqueID;
            existing.CompanyName = company.CompanyName;
            existing.ContactName = company.ContactName;
            existing.Phone = company.Phone;
            existing.Email = company.Email;
            existing.Address = company.Address;
            existing.LogoPath = company.LogoPath;
            existing.IsActive = company.IsActive;
            existing.IsDefault = company.IsDefault;
            existing.SortOrder = company.SortOrder;
            existing.Notes = company.Notes;
            existing.LastUpdated = DateTime.Now;

            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        /// <summary>
        /// A missing id gives a failure result; otherwise the row is removed and the removal saved.
        /// </summary>
        public async Task<ServiceResult> DeleteCompanyAsync(int companyId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var company = await context.PurchaseCompanies
                .FirstOrDefaultAsync(c => c.CompanyId == companyId, ct);

            if (company == null)
                return ServiceResult.Fail("Company not found.");

            context.PurchaseCompanies.Remove(company);
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        #endregion

        #region Ship-To Addresses

        /// <summary>
        /// Ordered by SortOrder, then AddressName.
        /// </summary>
        public async Task<IReadOnlyList<ShipToAddressEntity>> GetAllShipToAddressesAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseShipToAddresses
                .OrderBy(a => a.SortOrder)
                .ThenBy(a => a.AddressName)
                .ToListAsync(ct);
        }

        /// <summary>
        /// Returns null when no ship-to address has this id.
        /// </summary>
        public async Task<ShipToAddressEntity?> GetShipToAddressByIdAsync(int shipToAddressId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseShipToAddresses
                .FirstOrDefaultAsync(a => a.ShipToAddressId == shipToAddressId, ct);
        }

        /// <summary>
        /// UniqueID is required and must not match an existing ship-to address. Both checks return
        /// failure results before anything is inserted.
        /// </summary>
        public async Task<ServiceResult<ShipToAddressEntity>> CreateShipToAddressAsync(ShipToAddressEntity address, CancellationToken ct = default)
        {
            if (string.IsNullOrWhiteSpace(address.UniqueID))
                return ServiceResult<ShipToAddressEntity>.Fail("UniqueID is required.");

            using var context = _connectionManager.CreateContext();

            var exists = await context.PurchaseShipToAddresses
                .AnyAsync(a => a.UniqueID == address.UniqueID, ct);

            if (exists)
                return ServiceResult<ShipToAddressEntity>.Fail($"Ship-to address with UniqueID '{address.UniqueID}' already exists.");

            context.PurchaseShipToAddresses.Add(address);
            await context.SaveChangesAsync(ct);

            return ServiceResult<ShipToAddressEntity>.Ok(address);
        }

        /// <summary>
        /// Uses the same reload-and-copy update as the other entities, keyed on ShipToAddressId.
        /// IsDefault is written for this row alone, and LastUpdated is set from the local clock.
        /// </summary>
        public async Task<ServiceResult> UpdateShipToAddressAsync(ShipToAddressEntity address, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var existing = await context.PurchaseShipToAddresses
                .FirstOrDefaultAsync(a => a.ShipToAddressId == address.ShipToAddressId, ct);

            if (existing == null)
                return ServiceResult.Fail("Ship-to address not found.");

            existing.UniqueID = address.UniqueID;
            existing.AddressName = address.AddressName;
            existing.ContactName = address.ContactName;
            existing.Phone = address.Phone;
            existing.Email = address.Email;
            existing.Address = address.Address;
            existing.IsActive = address.IsActive;
            existing.IsDefault = address.IsDefault;
            existing.SortOrder = address.SortOrder;
            existing.Notes = address.Notes;
            existing.LastUpdated = DateTime.Now;

            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        /// <summary>
        /// Reports a failure result for an unknown id; otherwise removes the row and saves.
        /// </summary>
        public async Task<ServiceResult> DeleteShipToAddressAsync(int shipToAddressId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var address = await context.PurchaseShipToAddresses
                .FirstOrDefaultAsync(a => a.ShipToAddressId == shipToAddressId, ct);

            if (address == null)
                return ServiceResult.Fail("Ship-to address not found.");

            context.PurchaseShipToAddresses.Remove(address);
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        #endregion

        #region Products

        /// <summary>
        /// Ordered by SKU alone, with no secondary key.
        /// </summary>
        public async Task<IReadOnlyList<ProductEntity>> GetAllProductsAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseProducts
                .OrderBy(p => p.SKU)
                .ToListAsync(ct);
        }

        public async Task<ProductEntity?> GetProductByIdAsync(int productId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseProducts
                .FirstOrDefaultAsync(p => p.ProductId == productId, ct);
        }

        /// <summary>
        /// Looks a product up by SKU, the field CreateProductAsync requires and checks for
        /// duplicates. Returns null when no product has that SKU.
        /// </summary>
        public async Task<ProductEntity?> GetProductBySkuAsync(string sku, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseProducts
                .FirstOrDefaultAsync(p => p.SKU == sku, ct);
        }

        /// <summary>
        /// SKU plays the role UniqueID plays for the other entities. It must be non-blank and must
        /// not match an existing product before the insert runs.
        /// </summary>
        public async Task<ServiceResult<ProductEntity>> CreateProductAsync(ProductEntity product, CancellationToken ct = default)
        {
            if (string.IsNullOrWhiteSpace(product.SKU))
                return ServiceResult<ProductEntity>.Fail("SKU is required.");

            using var context = _connectionManager.CreateContext();

            var exists = await context.PurchaseProducts
                .AnyAsync(p => p.SKU == product.SKU, ct);

            if (exists)
                return ServiceResult<ProductEntity>.Fail($"Product with SKU '{product.SKU}' already exists.");

            context.PurchaseProducts.Add(product);
            await context.SaveChangesAsync(ct);

            return ServiceResult<ProductEntity>.Ok(product);
        }

        /// <summary>
        /// Copies every editable product field, including DistributorId and the cost and price
        /// fields. On products the timestamp field is Updated rather than LastUpdated, and it takes
        /// the local clock.
        /// </summary>
        public async Task<ServiceResult> UpdateProductAsync(ProductEntity product, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var existing = await context.PurchaseProducts
                .FirstOrDefaultAsync(p => p.ProductId == product.ProductId, ct);

            if (existing == null)
                return ServiceResult.Fail("Product not found.");

            existing.SKU = product.SKU;
            existing.DistributorId = product.DistributorId;
            existing.Material = product.Material;
            existing.Manufacturer = product.Manufacturer;
            existing.Product = product.Product;
            existing.Name = product.Name;
            existing.Finish = product.Finish;
            existing.Thickness = product.Thickness;
            existing.Grade = product.Grade;
            existing.Consignment = product.Consignment;
            existing.CDuration = product.CDuration;
            existing.NominalArea = product.NominalArea;
            existing.CostArea = product.CostArea;
            existing.CostSlab = product.CostSlab;
            existing.ShippingCost = product.ShippingCost;
            existing.PriceArea = product.PriceArea;
            existing.PriceSlab = product.PriceSlab;
            existing.ImagePath = product.ImagePath;
            existing.UseGlobalImage = product.UseGlobalImage;
            existing.CustomWatermarkText = product.CustomWatermarkText;
            existing.ReorderQuantity = product.ReorderQuantity;
            existing.Notes = product.Notes;
            existing.SupplierPartNumber = product.SupplierPartNumber;
            existing.LeadTimeDays = product.LeadTimeDays;
            existing.OurMaterialName = product.OurMaterialName;
            existing.IsActive = product.IsActive;
            existing.Updated = DateTime.Now;

            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        /// <summary>
        /// Loads the product by id so that a missing one yields a failure result rather than an
        /// error on save.
        /// </summary>
        public async Task<ServiceResult> DeleteProductAsync(int productId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var product = await context.PurchaseProducts
                .FirstOrDefaultAsync(p => p.ProductId == productId, ct);

            if (product == null)
                return ServiceResult.Fail("Product not found.");

            context.PurchaseProducts.Remove(product);
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        #endregion

        #region Purchase Orders

        /// <summary>
        /// Loads the graph used by listings: distributor, ship-to address, company, and line items
        /// with their slabs, newest first by CreatedDate. Line item products are not included, so
        /// Product on each item stays unloaded here.
        /// </summary>
        public async Task<IReadOnlyList<PurchaseOrderEntity>> GetAllPurchaseOrdersAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseOrders
                .Include(po => po.Distributor)
                .Include(po => po.ShipToAddress)
                .Include(po => po.Company)
                .Include(po => po.LineItems)
                    .ThenInclude(li => li.Slabs)
                .OrderByDescending(po => po.CreatedDate)
                .ToListAsync(ct);
        }

        /// <summary>
        /// This is the fullest load. It adds each line item's Product and the order's History to
        /// the list query's includes. LineItems is included twice because each ThenInclude follows
        /// a single path from it.
        /// </summary>
        public async Task<PurchaseOrderEntity?> GetPurchaseOrderByIdAsync(int purchaseOrderId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseOrders
                .Include(po => po.Distributor)
                .Include(po => po.ShipToAddress)
                .Include(po => po.Company)
                .Include(po => po.LineItems)
                    .ThenInclude(li => li.Product)
                .Include(po => po.LineItems)
                    .ThenInclude(li => li.Slabs)
                .Include(po => po.History)
                .FirstOrDefaultAsync(po => po.PurchaseOrderId == purchaseOrderId, ct);
        }

        /// <summary>
        /// Matches on PONumber with the same includes as the list query. Returns null when no order
        /// has that number.
        /// </summary>
        public async Task<PurchaseOrderEntity?> GetPurchaseOrderByNumberAsync(string poNumber, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseOrders
                .Include(po => po.Distributor)
                .Include(po => po.ShipToAddress)
                .Include(po => po.Company)
                .Include(po => po.LineItems)
                    .ThenInclude(li => li.Slabs)
                .FirstOrDefaultAsync(po => po.PONumber == poNumber, ct);
        }

        /// <summary>
        /// Fills a blank or whitespace PONumber from the database sequence, then adds the order.
        /// Add tracks the order and any untracked entities reachable from it as new rows, so line
        /// items attached to the incoming order are inserted with it.
        /// </summary>
        public async Task<ServiceResult<PurchaseOrderEntity>> CreatePurchaseOrderAsync(PurchaseOrderEntity order, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            if (string.IsNullOrWhiteSpace(order.PONumber))
            {
                // The number is drawn on its own connection, separate from this context and its
                // later save.
                order.PONumber = await GenerateNextPONumberAsync(ct);
            }

            context.PurchaseOrders.Add(order);
            await context.SaveChangesAsync(ct);

            return ServiceResult<PurchaseOrderEntity>.Ok(order);
        }

        /// <summary>
        /// Copies the header fields and stamps LastModifiedDate, then replaces the line items when
        /// the resulting status is 0. The order is loaded with its line items and their slabs so
        /// the removal below has the stored rows in the context.
        /// </summary>
        public async Task<ServiceResult> UpdatePurchaseOrderAsync(PurchaseOrderEntity order, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var existing = await context.PurchaseOrders
                .Include(po => po.LineItems)
                    .ThenInclude(li => li.Slabs)
                .FirstOrDefaultAsync(po => po.PurchaseOrderId == order.PurchaseOrderId, ct);

            if (existing == null)
                return ServiceResult.Fail("Purchase order not found.");

            existing.DistributorId = order.DistributorId;
            existing.ShipToAddressId = order.ShipToAddressId;
            existing.CompanyId = order.CompanyId;
            existing.DeliveryDate = order.DeliveryDate;
            existing.Terms = order.Terms;
            existing.Notes = order.Notes;
            existing.TotalAmount = order.TotalAmount;
            existing.ShippingCost = order.ShippingCost;
            // Status is overwritten before the line-item check below, so that check tests the
            // caller's status. An update carrying status 0 gets its items replaced, and one
            // carrying any other status keeps the stored items.
            existing.Status = order.Status;
            existing.SentDate = order.SentDate;
            existing.ReceivedDate = order.ReceivedDate;
            existing.PDFFilePath = order.PDFFilePath;
            existing.LastModifiedDate = DateTime.Now;

            // Update line items (only if still in Draft status)
            if (existing.Status == 0)
            {
                // While the status is 0, line items are replaced wholesale. Stored items and their
                // loaded slabs are removed and the incoming items are added as new rows of this
                // order under new keys; only the items themselves are inserted, not the order,
                // product or slabs they still point to. When the status is not 0, line items are
                // left as stored.
                context.PurchaseOrderLineItems.RemoveRange(existing.LineItems);

                // Each incoming item is rebound to this order's id, whichever order it was
                // attached to before.
                foreach (var lineItem in order.LineItems)
                {
                    lineItem.LineItemId = 0;
                    lineItem.PurchaseOrderId = existing.PurchaseOrderId;
                    // Setting State through Entry affects only this one entity and does not walk
                    // its navigations as Add would. That is how the objects the item points to
                    // stay out of the insert.
                    context.Entry(lineItem).State = EntityState.Added;
                }
            }

            // One save commits the header changes, the removals and the inserts together.
            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        /// <summary>
        /// Loads the order without its children and removes it, returning a failure result if the
        /// id is unknown.
        /// </summary>
        public async Task<ServiceResult> DeletePurchaseOrderAsync(int purchaseOrderId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var order = await context.PurchaseOrders
                .FirstOrDefaultAsync(po => po.PurchaseOrderId == purchaseOrderId, ct);

            if (order == null)
                return ServiceResult.Fail("Purchase order not found.");

            context.PurchaseOrders.Remove(order);
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        /// <summary>
        /// Reads the next value of the Purchasing.PONumberSeq sequence and prefixes it; for
        /// example, a value of 1042 gives "PO-1042". Each call consumes a value whether or not the
        /// number is used, so stored numbers can have gaps.
        /// </summary>
        public async Task<string> GenerateNextPONumberAsync(CancellationToken ct = default)
        {
            using var connection = new SqlConnection(_connectionManager.ConnectionString);
            await connection.OpenAsync(ct);

            using var command = new SqlCommand(
                "SELECT NEXT VALUE FOR Purchasing.PONumberSeq",
                connection);

            // ExecuteScalarAsync returns the single value as an object, and the interpolation
            // formats it with its default string form.
            var result = await command.ExecuteScalarAsync(ct);
            return $"PO-{result}";
        }

        /// <summary>
        /// Turns a status-0 order into a sent one. For each line item it drops any stored slab
        /// links, creates SlabCount new slabs through the slab service and links each one. It then
        /// sets status 1, stamps the dates and adds a "Sent" history row. viewContext is passed
        /// unchanged to the slab service, and all context changes go into the single save at the
        /// end.
        /// </summary>
        public async Task<ServiceResult> SendPurchaseOrderAsync(int purchaseOrderId, string viewContext, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            // Slabs are loaded so stale links can be removed, and Product is loaded so the new
            // slabs can copy its attributes.
            var order = await context.PurchaseOrders
                .Include(po => po.LineItems)
                    .ThenInclude(li => li.Slabs)
                .Include(po => po.LineItems)
                    .ThenInclude(li => li.Product)
                .FirstOrDefaultAsync(po => po.PurchaseOrderId == purchaseOrderId, ct);

            if (order == null)
                return ServiceResult.Fail("Purchase order not found.");

            // Any status other than 0 is refused, and Send itself sets 1, so a sent order cannot
            // be sent again through this method.
            if (order.Status != 0)
                return ServiceResult.Fail("Only Draft purchase orders can be sent.");

            // Create a slab for every ordered unit and link it to the line item
            foreach (var lineItem in order.LineItems)
            {
                // Removing the old links first means an item never ends up holding both old and
                // new links. The removal is persisted only by the final save.
                context.PurchaseOrderSlabs.RemoveRange(lineItem.Slabs);

                // Creates one slab per unit. A SlabCount of 3 gives LocalSlabIndex values 0, 1 and
                // 2. A SlabCount of 0 or less creates none, though the old links above are still
                // removed.
                for (int i = 0; i < lineItem.SlabCount; i++)
                {
                    // Fetches a fresh inventory id for each slab, before that slab is created.
                    var inventoryId = await _dbUtility.CreateInventoryIdAsync(ct);

                    // Every slab starts with a new Guid, its inventory id and the Ordered status.
                    // Product attributes are added below only when they have values.
                    var properties = new Dictionary<string, object>
                    {
                        ["SlabID"] = Guid.NewGuid(),
                        ["InventoryID"] = inventoryId,
                        ["Status"] = "Ordered"
                    };

                    // The cost keys also sit inside this check. A line item whose Product did not
                    // load therefore yields a slab with just the three base properties.
                    if (lineItem.Product != null)
                    {
                        // Null or empty product strings are skipped rather than written as blanks,
                        // so those keys are absent on the slab.
                        if (!string.IsNullOrEmpty(lineItem.Product.Material))
                            properties["Material"] = lineItem.Product.Material;
                        if (!string.IsNullOrEmpty(lineItem.Product.Manufacturer))
                            properties["Manufacturer"] = lineItem.Product.Manufacturer;
                        if (!string.IsNullOrEmpty(lineItem.Product.Product))
                            properties["Product"] = lineItem.Product.Product;
                        if (!string.IsNullOrEmpty(lineItem.Product.Name))
                            properties["Name"] = lineItem.Product.Name;
                        if (!string.IsNullOrEmpty(lineItem.Product.Finish))
                            properties["Finish"] = lineItem.Product.Finish;
                        if (!string.IsNullOrEmpty(lineItem.Product.Thickness))
                            properties["Thickness$Nominal"] = lineItem.Product.Thickness;
                        // Consignment is written only when true; false leaves the key out
                        // entirely.
                        if (lineItem.Product.Consignment)
                            properties["Consignment"] = true;
                        // Zero costs count as unset and are left out. Note that CostPerSlab is
                        // written under the Price/Slab key.
                        if (lineItem.CostPerArea != 0m)
                            properties["Cost/Area"] = lineItem.CostPerArea;
                        if (lineItem.CostPerSlab != 0m)
                            properties["Price/Slab"] = lineItem.CostPerSlab;
                    }

                    var request = new SlabWriteRequest { Properties = properties };
                    var createResult = await _slabService.CreateSlabAsync(request, viewContext, ct);

                    // The first failed creation returns before the final save, so none of this
                    // context's pending changes for the order are stored.
                    if (!createResult.Success)
                        return ServiceResult.Fail($"Failed to create slab: {createResult.Error}");

                    // SlabId holds the key returned by the slab service, LocalSlabIndex the unit's
                    // position within its line item, and BundleId is copied from the item. Each
                    // new link starts at status 1.
                    var poSlab = new PurchaseOrderSlabEntity
                    {
                        LineItemId = lineItem.LineItemId,
                        SlabId = createResult.Value,
                        LocalSlabIndex = i,
                        BundleId = lineItem.BundleId,
                        Status = 1,
                        CreatedDate = DateTime.Now
                    };

                    context.PurchaseOrderSlabs.Add(poSlab);
                }
            }

            // Update PO status
            order.Status = 1;
            order.SentDate = DateTime.Now;
            order.LastModifiedDate = DateTime.Now;

            // Log history
            context.PurchaseOrderHistories.Add(new PurchaseOrderHistoryEntity
            {
                PurchaseOrderId = purchaseOrderId,
                Action = "Sent",
                Details = $"Purchase order sent with {order.LineItems.Sum(li => li.SlabCount)} slabs",
                ModifiedDate = DateTime.Now
            });

            // Commits the link removals, new links, status change and history row together. The
            // history detail sums SlabCount over all items; for example, items of 2 and 3 units
            // give "sent with 5 slabs".
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        /// <summary>
        /// Sets a purchase order slab's status and rejection fields, then mirrors statuses 2, 3 and
        /// 4 to the linked slab as Received, Rejected or Unavailable. The rejection reason and
        /// comment are overwritten on every call, so passing null clears them.
        /// </summary>
        public async Task<ServiceResult> UpdateSlabStatusAsync(int purchaseOrderSlabId, int status, string? rejectionReason, string? rejectionComment, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var slab = await context.PurchaseOrderSlabs
                .FirstOrDefaultAsync(s => s.PurchaseOrderSlabId == purchaseOrderSlabId, ct);

            if (slab == null)
                return ServiceResult.Fail("Purchase order slab not found.");

            slab.Status = status;
            slab.RejectionReason = rejectionReason;
            slab.RejectionComment = rejectionComment;

            // Only status 2 stamps ReceivedDate. Other statuses leave any earlier date in place.
            if (status == 2)
            {
                slab.ReceivedDate = DateTime.Now;
            }

            // Without a linked SlabId there is nothing to mirror, and only the local row changes.
            if (slab.SlabId.HasValue)
            {
                var properties = new Dictionary<string, object>();

                switch (status)
                {
                    case 2:
                        properties["Status"] = "Received";
                        break;
                    case 3:
                        properties["Status"] = "Rejected";
                        break;
                    case 4:
                        properties["Status"] = "Unavailable";
                        break;
                }

                // Any other status, such as the initial 1, leaves the dictionary empty and skips
                // the slab service call.
                if (properties.Count > 0)
                {
                    var request = new SlabWriteRequest { Properties = properties };
                    // Uses the fixed context "Purchasing" and runs before the local save below.
                    await _slabService.UpdateSlabAsync(slab.SlabId.Value, request, "Purchasing", ct);
                }
            }

            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        #endregion

        #region Purchase Order History

        /// <summary>
        /// Returns newest entries first by ModifiedDate, or an empty list when the order has none.
        /// </summary>
        public async Task<IReadOnlyList<PurchaseOrderHistoryEntity>> GetPurchaseOrderHistoryAsync(int purchaseOrderId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseOrderHistories
                .Where(h => h.PurchaseOrderId == purchaseOrderId)
                .OrderByDescending(h => h.ModifiedDate)
                .ToListAsync(ct);
        }

        /// <summary>
        /// Inserts the entry as given and reports success once it is saved.
        /// </summary>
        public async Task<ServiceResult> AddPurchaseOrderHistoryAsync(PurchaseOrderHistoryEntity entry, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            context.PurchaseOrderHistories.Add(entry);
            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        #endregion

        #region Reference Data

        /// <summary>
        /// Returns only active items in the category, ordered by SortOrder and then Value.
        /// </summary>
        public async Task<IReadOnlyList<ReferenceDataEntity>> GetReferenceDataByCategoryAsync(string category, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseReferenceData
                .Where(r => r.Category == category && r.IsActive)
                .OrderBy(r => r.SortOrder)
                .ThenBy(r => r.Value)
                .ToListAsync(ct);
        }

        /// <summary>
        /// Unlike the category query, this one includes inactive items, grouped by Category first
        /// and then ordered by SortOrder and Value.
        /// </summary>
        public async Task<IReadOnlyList<ReferenceDataEntity>> GetAllReferenceDataAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseReferenceData
                .OrderBy(r => r.Category)
                .ThenBy(r => r.SortOrder)
                .ThenBy(r => r.Value)
                .ToListAsync(ct);
        }

        /// <summary>
        /// Inserts the item as given and returns the same instance after the save.
        /// </summary>
        public async Task<ServiceResult<ReferenceDataEntity>> CreateReferenceDataAsync(ReferenceDataEntity item, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            context.PurchaseReferenceData.Add(item);
            await context.SaveChangesAsync(ct);
            return ServiceResult<ReferenceDataEntity>.Ok(item);
        }

        /// <summary>
        /// Reference data has no timestamp field, so only the four editable fields change on the
        /// stored row.
        /// </summary>
        public async Task<ServiceResult> UpdateReferenceDataAsync(ReferenceDataEntity item, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var existing = await context.PurchaseReferenceData
                .FirstOrDefaultAsync(r => r.ReferenceDataId == item.ReferenceDataId, ct);

            if (existing == null)
                return ServiceResult.Fail("Reference data item not found.");

            existing.Category = item.Category;
            existing.Value = item.Value;
            existing.SortOrder = item.SortOrder;
            existing.IsActive = item.IsActive;

            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        /// <summary>
        /// An unknown id yields a failure result; otherwise the item is removed and the removal
        /// saved.
        /// </summary>
        public async Task<ServiceResult> DeleteReferenceDataAsync(int referenceDataId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var item = await context.PurchaseReferenceData
                .FirstOrDefaultAsync(r => r.ReferenceDataId == referenceDataId, ct);

            if (item == null)
                return ServiceResult.Fail("Reference data item not found.");

            context.PurchaseReferenceData.Remove(item);
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        #endregion

        #region Material Combinations

        /// <summary>
        /// Ordered by MaterialCombinationId, with inactive rows included.
        /// </summary>
        public async Task<IReadOnlyList<MaterialCombinationEntity>> GetAllMaterialCombinationsAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseMaterialCombinations
                .OrderBy(mc => mc.MaterialCombinationId)
                .ToListAsync(ct);
        }

        /// <summary>
        /// Inserts the combination as given and returns the caller's instance.
        /// </summary>
        public async Task<ServiceResult<MaterialCombinationEntity>> CreateMaterialCombinationAsync(MaterialCombinationEntity combo, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            context.PurchaseMaterialCombinations.Add(combo);
            await context.SaveChangesAsync(ct);
            return ServiceResult<MaterialCombinationEntity>.Ok(combo);
        }

        /// <summary>
        /// Only IsActive is copied; ChoiceId and the other fields keep their stored values.
        /// </summary>
        public async Task<ServiceResult> UpdateMaterialCombinationAsync(MaterialCombinationEntity combo, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var existing = await context.PurchaseMaterialCombinations
                .FirstOrDefaultAsync(mc => mc.MaterialCombinationId == combo.MaterialCombinationId, ct);

            if (existing == null)
                return ServiceResult.Fail("Material combination not found.");

            existing.IsActive = combo.IsActive;

            await context.SaveChangesAsync(ct);
            return ServiceResult.Ok();
        }

        /// <summary>
        /// Deletes the row by id, reporting failure when none exists.
        /// </summary>
        public async Task<ServiceResult> DeleteMaterialCombinationAsync(int materialCombinationId, CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();

            var combo = await context.PurchaseMaterialCombinations
                .FirstOrDefaultAsync(mc => mc.MaterialCombinationId == materialCombinationId, ct);

            if (combo == null)
                return ServiceResult.Fail("Material combination not found.");

            context.PurchaseMaterialCombinations.Remove(combo);
            await context.SaveChangesAsync(ct);

            return ServiceResult.Ok();
        }

        #endregion

        #region Users

        /// <summary>
        /// Ordered by SortOrder only.
        /// </summary>
        public async Task<IReadOnlyList<PurchaseUser>> GetAllUsersAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            return await context.PurchaseUsers.OrderBy(u => u.SortOrder).ToListAsync(ct);
        }

        /// <summary>
        /// Unlike most other entity methods here, the user methods catch any exception, including
        /// cancellation, and return its message as a failed result.
        /// </summary>
        public async Task<ServiceResult<PurchaseUser>> CreateUserAsync(PurchaseUser user, CancellationToken ct = default)
        {
            try
            {
                using var context = _connectionManager.CreateContext();
                context.PurchaseUsers.Add(user);
                await context.SaveChangesAsync(ct);
                return ServiceResult<PurchaseUser>.Ok(user);
            }
            catch (Exception ex)
            {
                return ServiceResult<PurchaseUser>.Fail(ex.Message);
            }
        }

        public async Task<ServiceResult> UpdateUserAsync(PurchaseUser user, CancellationToken ct = default)
        {
            try
            {
                using var context = _connectionManager.CreateContext();
                // Update attaches the given user as modified by its key, so every property is
                // written, not only the changed ones. If no row has that key the save throws, and
                // that exception becomes a failed result.
                context.PurchaseUsers.Update(user);
                await context.SaveChangesAsync(ct);
                return ServiceResult.Ok();
            }
            catch (Exception ex)
            {
                return ServiceResult.Fail(ex.Message);
            }
        }

        public async Task<ServiceResult> DeleteUserAsync(int userId, CancellationToken ct = default)
        {
            try
            {
                using var context = _connectionManager.CreateContext();
                // FindAsync looks the user up by primary key, with the key values passed as an
                // object array alongside the token.
                var user = await context.PurchaseUsers.FindAsync(new object[] { userId }, ct);
                if (user == null)
                    return ServiceResult.Fail("User not found.");
                context.PurchaseUsers.Remove(user);
                await context.SaveChangesAsync(ct);
                return ServiceResult.Ok();
            }
            catch (Exception ex)
            {
                return ServiceResult.Fail(ex.Message);
            }
        }

        #endregion

        #region Qty on Hand

        /// <summary>
        /// Counts purchase order slabs in status 2, the status UpdateSlabStatusAsync mirrors as
        /// Received, per line-item SKU. For example, three received slabs spread over two line
        /// items with the same SKU give that SKU a count of 3. SKUs with no received slab are
        /// absent from the dictionary rather than zero.
        /// </summary>
        public async Task<Dictionary<string, int>> GetQtyOnHandAsync(CancellationToken ct = default)
        {
            using var connection = new SqlConnection(_connectionManager.ConnectionString);
            await connection.OpenAsync(ct);

            const string sql = @"
SELECT li.SKU, COUNT(*) AS Qty
FROM Purchasing.PurchaseOrderSlabs pos
INNER JOIN Purchasing.PurchaseOrderLineItems li ON pos.LineItemId = li.LineItemId
WHERE pos.Status = 2
  AND li.SKU IS NOT NULL
GROUP BY li.SKU";

            using var command = new SqlCommand(sql, connection);
            var result = new Dictionary<string, int>();
            using var reader = await command.ExecuteReaderAsync(ct);
            while (await reader.ReadAsync(ct))
            {
                // The query excludes null SKUs, so column 0 always holds a string here.
                var sku = reader.GetString(0);
                var qty = reader.GetInt32(1);
                // GROUP BY returns each SKU once, so the indexer does not overwrite an earlier
                // count.
                result[sku] = qty;
            }
            return result;
        }

        #endregion

        #region Material Combination Availability

        /// <summary>
        /// A choice counts as deactivated when it has a material combination row with IsActive
        /// false. Choices with no row, or with a row still active, are not in the set.
        /// </summary>
        public async Task<HashSet<Guid>> GetDeactivatedChoiceIdsAsync(CancellationToken ct = default)
        {
            using var context = _connectionManager.CreateContext();
            var ids = await context.PurchaseMaterialCombinations
                .Where(mc => !mc.IsActive)
                .Select(mc => mc.ChoiceId)
                .ToListAsync(ct);
            // The collection expression builds a HashSet, so a ChoiceId that appears on several
            // inactive rows collapses to one entry.
            return [.. ids];
        }

        /// <summary>
        /// Upserts an inactive row for the choice. It flips an existing row to inactive, or adds a
        /// new inactive row with the local time as DateAdded. A second call finds the row and
        /// leaves it inactive, and any exception becomes a failed result.
        /// </summary>
        public async Task<ServiceResult> DeactivateChoiceAsync(Guid choiceId, CancellationToken ct = default)
        {
            try
            {
                using var context = _connectionManager.CreateContext();

                var existing = await context.PurchaseMaterialCombinations
                    .FirstOrDefaultAsync(mc => mc.ChoiceId == choiceId, ct);

                if (existing != null)
                {
                    existing.IsActive = false;
                }
                else
                {
                    context.PurchaseMaterialCombinations.Add(new PurchaseMaterialCombination
                    {
                        ChoiceId = choiceId,
                        IsActive = false,
                        DateAdded = DateTime.Now,
                    });
                }

                await context.SaveChangesAsync(ct);
                return ServiceResult.Ok();
            }
            catch (Exception ex)
            {
                return ServiceResult.Fail($"Failed to deactivate choice: {ex.Message}");
            }
        }

        /// <summary>
        /// Activation deletes the choice's row rather than setting IsActive, which takes the choice
        /// out of the deactivated set. When no row exists the call succeeds after the lookup alone,
        /// without saving anything.
        /// </summary>
        public async Task<ServiceResult> ActivateChoiceAsync(Guid choiceId, CancellationToken ct = default)
        {
            try
            {
                using var context = _connectionManager.CreateContext();

                var existing = await context.PurchaseMaterialCombinations
                    .FirstOrDefaultAsync(mc => mc.ChoiceId == choiceId, ct);

                if (existing != null)
                {
                    context.PurchaseMaterialCombinations.Remove(existing);
                    await context.SaveChangesAsync(ct);
                }

                return ServiceResult.Ok();
            }
            catch (Exception ex)
            {
                return ServiceResult.Fail($"Failed to activate choice: {ex.Message}");
            }
        }

        #endregion
    }
}
