/*
 * Declares the asynchronous data contract for purchasing: most entity groups get a full-list read,
 * create, update and delete, and some add keyed lookups, purchase-order workflow calls, choice
 * activation or a stock query. Lookups return a nullable entity; writes return ServiceResult,
 * whose Success and Error report the outcome; creates return ServiceResult<T>, where Ok puts the
 * entity in Value and Fail leaves Value default. Every method accepts an optional
 * CancellationToken.
 */
using GalleVan.Data.Common;
using GalleVan.Data.Purchasing.Entities;

namespace GalleVan.Data.Purchasing;

/// <summary>
/// CRUD operations for the Gallevan purchasing module — distributors,
/// companies, ship-to addresses, products, purchase orders, and reference data.
/// </summary>
public interface IPurchasingService
{
    // ---- Distributors --------------------------------------------------------
    Task<IReadOnlyList<PurchaseDistributor>> GetAllDistributorsAsync(CancellationToken ct = default);
    /// <summary>
    /// The nullable return type is how a lookup signals no match; unlike the write methods it
    /// carries no Error text.
    /// </summary>
    Task<PurchaseDistributor?> GetDistributorByIdAsync(int distributorId, CancellationToken ct = default);
    /// <summary>
    /// A second lookup key, a string unique id, separate from the int key that delete uses.
    /// </summary>
    Task<PurchaseDistributor?> GetDistributorByUniqueIdAsync(string uniqueId, CancellationToken ct = default);
    /// <summary>
    /// When built with Ok, Value holds the distributor; when built with Fail, Value stays default
    /// and Error holds the message, so check Success before reading Value.
    /// </summary>
    Task<ServiceResult<PurchaseDistributor>> CreateDistributorAsync(PurchaseDistributor distributor, CancellationToken ct = default);
    /// <summary>
    /// Takes the whole entity, so the row's key travels inside the object; the result has only
    /// Success and Error, no Value.
    /// </summary>
    Task<ServiceResult> UpdateDistributorAsync(PurchaseDistributor distributor, CancellationToken ct = default);
    /// <summary>
    /// Deletes by the int key alone, without needing the entity.
    /// </summary>
    Task<ServiceResult> DeleteDistributorAsync(int distributorId, CancellationToken ct = default);

    // ---- Companies -----------------------------------------------------------
    Task<IReadOnlyList<PurchaseCompany>> GetAllCompaniesAsync(CancellationToken ct = default);
    Task<PurchaseCompany?> GetCompanyByIdAsync(int companyId, CancellationToken ct = default);
    Task<ServiceResult<PurchaseCompany>> CreateCompanyAsync(PurchaseCompany company, CancellationToken ct = default);
    Task<ServiceResult> UpdateCompanyAsync(PurchaseCompany company, CancellationToken ct = default);
    Task<ServiceResult> DeleteCompanyAsync(int companyId, CancellationToken ct = default);

    // ---- Ship-To Addresses ---------------------------------------------------
    Task<IReadOnlyList<PurchaseShipToAddress>> GetAllShipToAddressesAsync(CancellationToken ct = default);
    Task<PurchaseShipToAddress?> GetShipToAddressByIdAsync(int shipToAddressId, CancellationToken ct = default);
    Task<ServiceResult<PurchaseShipToAddress>> CreateShipToAddressAsync(PurchaseShipToAddress address, CancellationToken ct = default);
    Task<ServiceResult> UpdateShipToAddressAsync(PurchaseShipToAddress address, CancellationToken ct = default);
    Task<ServiceResult> DeleteShipToAddressAsync(int shipToAddressId, CancellationToken ct = default);

    // ---- Products ------------------------------------------------------------
    Task<IReadOnlyList<PurchaseProduct>> GetAllProductsAsync(CancellationToken ct = default);
    Task<PurchaseProduct?> GetProductByIdAsync(int productId, CancellationToken ct = default);
    /// <summary>
    /// SKU is a second, string lookup key beside the int product id.
    /// </summary>
    Task<PurchaseProduct?> GetProductBySkuAsync(string sku, CancellationToken ct = default);
    Task<ServiceResult<PurchaseProduct>> CreateProductAsync(PurchaseProduct product, CancellationToken ct = default);
    Task<ServiceResult> UpdateProductAsync(PurchaseProduct product, CancellationToken ct = default);
    Task<ServiceResult> DeleteProductAsync(int productId, CancellationToken ct = default);

    // ---- Purchase Orders -----------------------------------------------------
    Task<IReadOnlyList<PurchaseOrder>> GetAllPurchaseOrdersAsync(CancellationToken ct = default);
    Task<PurchaseOrder?> GetPurchaseOrderByIdAsync(int purchaseOrderId, CancellationToken ct = default);
    /// <summary>
    /// Orders can also be found by their string number, the same type that
    /// GenerateNextPONumberAsync returns.
    /// </summary>
    Task<PurchaseOrder?> GetPurchaseOrderByNumberAsync(string poNumber, CancellationToken ct = default);
    Task<ServiceResult<PurchaseOrder>> CreatePurchaseOrderAsync(PurchaseOrder order, CancellationToken ct = default);
    Task<ServiceResult> UpdatePurchaseOrderAsync(PurchaseOrder order, CancellationToken ct = default);
    Task<ServiceResult> DeletePurchaseOrderAsync(int purchaseOrderId, CancellationToken ct = default);
    /// <summary>
    /// Returns a bare string rather than a ServiceResult, so there is no Success or Error pair to
    /// inspect.
    /// </summary>
    Task<string> GenerateNextPONumberAsync(CancellationToken ct = default);
    /// <summary>
    /// viewContext is passed as in ISlabService, where it names the view used to project slab
    /// properties; the order itself is chosen by its int id.
    /// </summary>
    Task<ServiceResult> SendPurchaseOrderAsync(int purchaseOrderId, string viewContext, CancellationToken ct = default);
    /// <summary>
    /// Acts on one purchase-order slab row by its own int id; status is a plain int, and both
    /// rejection strings are nullable so they can be left out.
    /// </summary>
    Task<ServiceResult> UpdateSlabStatusAsync(int purchaseOrderSlabId, int status, string? rejectionReason, string? rejectionComment, CancellationToken ct = default);
    /// <summary>
    /// History is read per order and comes back as a list.
    /// </summary>
    Task<IReadOnlyList<PurchaseOrderHistory>> GetPurchaseOrderHistoryAsync(int purchaseOrderId, CancellationToken ct = default);
    /// <summary>
    /// Adds a history entry but, unlike the Create methods, returns no Value.
    /// </summary>
    Task<ServiceResult> AddPurchaseOrderHistoryAsync(PurchaseOrderHistory entry, CancellationToken ct = default);

    // ---- Reference Data ------------------------------------------------------
    Task<IReadOnlyList<PurchaseReferenceData>> GetReferenceDataByCategoryAsync(string category, CancellationToken ct = default);
    /// <summary>
    /// Returns reference data across all categories, unlike the per-category query above it.
    /// </summary>
    Task<IReadOnlyList<PurchaseReferenceData>> GetAllReferenceDataAsync(CancellationToken ct = default);
    Task<ServiceResult<PurchaseReferenceData>> CreateReferenceDataAsync(PurchaseReferenceData item, CancellationToken ct = default);
    Task<ServiceResult> UpdateReferenceDataAsync(PurchaseReferenceData item, CancellationToken ct = default);
    Task<ServiceResult> DeleteReferenceDataAsync(int referenceDataId, CancellationToken ct = default);

    // ---- Material Combinations -----------------------------------------------
    Task<IReadOnlyList<PurchaseMaterialCombination>> GetAllMaterialCombinationsAsync(CancellationToken ct = default);
    /// <summary>
    /// No single-item lookup exists for material combinations; the only read offered is the full
    /// list.
    /// </summary>
    Task<ServiceResult<PurchaseMaterialCombination>> CreateMaterialCombinationAsync(PurchaseMaterialCombination combo, CancellationToken ct = default);
    Task<ServiceResult> UpdateMaterialCombinationAsync(PurchaseMaterialCombination combo, CancellationToken ct = default);
    Task<ServiceResult> DeleteMaterialCombinationAsync(int materialCombinationId, CancellationToken ct = default);

    // ---- Deactivated Choices -------------------------------------------------
    Task<HashSet<Guid>> GetDeactivatedChoiceIdsAsync(CancellationToken ct = default);
    /// <summary>
    /// Takes the same Guid key type as SlabtributeChoice.ChoiceId; GetDeactivatedChoiceIdsAsync
    /// returns these ids as a HashSet for membership checks.
    /// </summary>
    Task<ServiceResult> DeactivateChoiceAsync(Guid choiceId, CancellationToken ct = default);
    /// <summary>
    /// Reverses DeactivateChoiceAsync for the same Guid id.
    /// </summary>
    Task<ServiceResult> ActivateChoiceAsync(Guid choiceId, CancellationToken ct = default);

    // ---- Users ---------------------------------------------------------------
    Task<IReadOnlyList<PurchaseUser>> GetAllUsersAsync(CancellationToken ct = default);
    /// <summary>
    /// Users likewise have only a full-list read, with the int key used for delete.
    /// </summary>
    Task<ServiceResult<PurchaseUser>> CreateUserAsync(PurchaseUser user, CancellationToken ct = default);
    Task<ServiceResult> UpdateUserAsync(PurchaseUser user, CancellationToken ct = default);
    Task<ServiceResult> DeleteUserAsync(int userId, CancellationToken ct = default);

    // ---- Stock & Distribution -----------------------------------------------
    Task<Dictionary<string, int>> GetQtyOnHandAsync(CancellationToken ct = default);
}
