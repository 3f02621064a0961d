using Microsoft.EntityFrameworkCore;
using GalleVan.Data.Entities;
using GalleVan.Data.Purchasing.Entities;

namespace GalleVan.Data.Infrastructure;

/// <summary>
/// EF Core context over the GalleVan SQL Server database: Slabtribute schema tables, user data
/// and the Purchasing schema. Created per operation by ConnectionManager.CreateContext().
/// </summary>
public class GalleVanDbContext : DbContext
{
    private readonly string _connectionString;

    public GalleVanDbContext(string connectionString)
    {
        _connectionString = connectionString;
    }

    public DbSet<SlabtributeDefinition> SlabtributeDefinitions => Set<SlabtributeDefinition>();
    public DbSet<SlabtributeChoice> SlabtributeChoices => Set<SlabtributeChoice>();
    public DbSet<SlabtributeViewVisibility> SlabtributeViewVisibilities => Set<SlabtributeViewVisibility>();
    public DbSet<UserData> UserData => Set<UserData>();

    public DbSet<PurchaseDistributor> PurchaseDistributors => Set<PurchaseDistributor>();
    public DbSet<PurchaseCompany> PurchaseCompanies => Set<PurchaseCompany>();
    public DbSet<PurchaseShipToAddress> PurchaseShipToAddresses => Set<PurchaseShipToAddress>();
    public DbSet<PurchaseReferenceData> PurchaseReferenceData => Set<PurchaseReferenceData>();
    public DbSet<PurchaseProduct> PurchaseProducts => Set<PurchaseProduct>();
    public DbSet<PurchaseMaterialCombination> PurchaseMaterialCombinations => Set<PurchaseMaterialCombination>();
    public DbSet<PurchaseOrder> PurchaseOrders => Set<PurchaseOrder>();
    public DbSet<PurchaseOrderLineItem> PurchaseOrderLineItems => Set<PurchaseOrderLineItem>();
    public DbSet<PurchaseOrderSlab> PurchaseOrderSlabs => Set<PurchaseOrderSlab>();
    public DbSet<PurchaseOrderHistory> PurchaseOrderHistories => Set<PurchaseOrderHistory>();
    public DbSet<PurchaseUser> PurchaseUsers => Set<PurchaseUser>();

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseSqlServer(_connectionString);
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // One visibility row per definition and view.
        modelBuilder.Entity<SlabtributeViewVisibility>()
            .HasKey(v => new { v.SlabtributeDefinitionUid, v.ViewName });
        // A choice's parent is a choice, so children are deleted before their parent.
        modelBuilder.Entity<SlabtributeChoice>()
            .HasOne<SlabtributeChoice>().WithMany().HasForeignKey(c => c.ParentChoiceId);
    }
}
