/*
 * Entity Framework 6 context for the slab database: it exposes the table sets, builds SQL Server
 * connections from its ConnectionParameters, resolves the application's working folders and reads
 * and writes named settings. Every save path (SubmitChanges, SetAndSave, SetSetting, AddSlab,
 * RemoveSlab) runs through the overridden SaveChanges. That override first restores constant
 * slabtribute columns on edited slabs, then rethrows update failures with the database's innermost
 * message. Alongside the tracked entities, the context keeps a per-context map of DBSlab wrappers
 * keyed by slab ID, which AddSlab fills and RemoveSlab clears. Several computed properties query
 * only the Local views, so their results depend on which entities have already been loaded.
 */
using Newtonsoft.Json;
using PelleVio;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Prism.Mvvm;
using GarteLio.Properties;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using GarteLio.GallevanDatabase;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure;
using System.ComponentModel;

namespace GarteLio.GallevanDatabase
{
    public partial class GallevanDBDataContext : DbContext
    {
        /// <summary>
        /// Each set maps an entity type to its table. Local on a set holds only the entities
        /// already loaded or added in this context, and the computed properties below read that
        /// view rather than the database.
        /// </summary>
        public virtual DbSet<BackgroundTask> BackgroundTasks { get; set; }
        public virtual DbSet<ServiceContracts.TriggeredProcedure> TriggeredProcedures { get; set; }

        public virtual DbSet<AttachmentJobItem> AttachmentJobItems { get; set; }
        public virtual DbSet<AttachmentJob> AttachmentJobs { get; set; }
        public virtual DbSet<Calibration> Calibrations { get; set; }
        public virtual DbSet<CalibrationData> CalibrationData { get; set; }
        public virtual DbSet<CompanyAddress> CompanyAddresses { get; set; }
        public virtual DbSet<ContactInfo> ContactInfoes { get; set; }
        public virtual DbSet<Customer> Customers { get; set; }
        public virtual DbSet<JobItemContour> JobItemContours { get; set; }
        public virtual DbSet<JobItem> JobItems { get; set; }
        public virtual DbSet<Job> Jobs { get; set; }
        public virtual DbSet<JobSlab> JobSlabs { get; set; }
        public virtual DbSet<LayoutStatusChange> LayoutStatusChanges { get; set; }
        public virtual DbSet<MachineConfig> MachineConfigs { get; set; }
        public virtual DbSet<Photostation> Photostations { get; set; }
        public virtual DbSet<PurchaseOrderLineItem> PurchaseOrderLineItems { get; set; }
        public virtual DbSet<PurchaseOrderLineItemSlab> PurchaseOrderLineItemSlabs { get; set; }
        public virtual DbSet<PurchaseOrder> PurchaseOrders { get; set; }
        public virtual DbSet<Reseller> Resellers { get; set; }
        public virtual DbSet<Slab> Slabs { get; set; }
        public virtual DbSet<SlabtributeChoice> SlabtributeChoices { get; set; }
        public virtual DbSet<SlabtributeDefinition> SlabtributeDefinitions { get; set; }
        public virtual DbSet<SlabtributeViewVisibility> SlabtributeViewVisibilities { get; set; }
        public virtual DbSet<State> States { get; set; }
        public virtual DbSet<UserData> UserDatas { get; set; }
        public virtual DbSet<UserProfile> UserProfiles { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<VendorProduct> VendorProducts { get; set; }
        public virtual DbSet<Vendor> Vendors { get; set; }
        public virtual DbSet<webpages_Membership> webpages_Membership { get; set; }
        public virtual DbSet<webpages_OAuthMembership> webpages_OAuthMembership { get; set; }
        public virtual DbSet<webpages_Roles> webpages_Roles { get; set; }
        public virtual DbSet<Company> Companies { get; set; }
        public virtual DbSet<PropertyConversion> PropertyConversions { get; set; }
        public virtual DbSet<Scans> Scans { get; set; }
        public virtual DbSet<License> Licenses { get; set; }
        public virtual DbSet<QuoteContour> QuoteContours { get; set; }
        public virtual DbSet<Quote> Quotes { get; set; }
        public virtual DbSet<QuoteSlab> QuoteSlabs { get; set; }
        public virtual DbSet<SlabLog> SlabLogs { get; set; }

        /// <summary>
        /// Assigned once by the constructors and read by GetCreateSqlConnection, GetSetting and the
        /// file helper setup; it carries the server, instance, catalog, credentials and slab data
        /// folder.
        /// </summary>
        [NotMapped]
        public ConnectionParameters Connection { get; private set; }


        /// <summary>
        /// Returns a new, unopened connection that the caller must open and dispose. With server
        /// "DB1" and instance "SQLEXPRESS" the data source is "DB1\SQLEXPRESS"; with a blank
        /// instance it is just "DB1". User name and password are set only when integrated security
        /// is off. Null parts become empty strings.
        /// </summary>
        public SqlConnection GetCreateSqlConnection(int timeout = 15)
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            SqlConnection sqlConnection = new SqlConnection();
            if (String.IsNullOrWhiteSpace(this.Connection.InstanceName))
            {
                b.DataSource = this.Connection.Server ?? String.Empty;
            }
            else
            {
                b.DataSource = String.Format(@"{0}\{1}", this.Connection.Server, this.Connection.InstanceName);
            }
            b.InitialCatalog = this.Connection.Databaze ?? String.Empty;
            b.IntegratedSecurity = this.Connection.UseIntegratedSecurity;
            if (!this.Connection.UseIntegratedSecurity)
            {
                b.UserID = this.Connection.UserId ?? String.Empty;
                b.Password = this.Connection.Password ?? String.Empty;
            }
            b.ConnectTimeout = timeout;
            sqlConnection.ConnectionString = b.ConnectionString;
            return sqlConnection;
        }




        [NotMapped]
        public List<SlabtributeDefinition> CustomFields { get; private set; }

        /// <summary>
        /// Reads only loaded definitions that are neither system nor constant. When none match, it
        /// returns the list stored by an earlier call, or null if no earlier call found any.
        /// </summary>
        public List<SlabtributeDefinition> CustomSlabtributes
        {
            get
            {
                if (this.SlabtributeDefinitions.Local.Count( sd => !sd.IsSystem && !sd.IsConstant ) > 0)
                    CustomFields = this.SlabtributeDefinitions.Local.Where(sd => !sd.IsSystem && !sd.IsConstant).ToList();

                return CustomFields;
            }
        }


        public string DefaultView
        {
            get
            {
                // Takes the first loaded attachment job flagged DefaultView and returns its View.
                // If no loaded job is flagged, it returns "Inventory".
                if (AttachmentJobs.Local.Count(c => c.DefaultView == true) >= 1)
                {
                    return
                    this.AttachmentJobs.Local.Where(c => c.DefaultView == true).First().View;
                }
                return "Inventory";
            }
        }

        public string DefaultSlabStatus
        {
            get
            {
                // First throws InvalidOperationException when no loaded Slabstate has Default set,
                // including when the Slabstates set has not been loaded at all.
                return this.Slabstates.Local.Where(c => c.Default == true).First().SlabtributeDefinitionID;
            }
        }

        public string DefaultLayoutStatus
        {
            get
            {
                return this.Slabstates.Local.Where(c => c.Default == true).First().SlabtributeDefinitionID;
            }
        }

        public FileHelper FileHelper
        {
            get
            {
                return this.fileHelper;
            }
        }


        /// <summary>
        /// BuildKnownColumnListForView projects this list to display names and throws
        /// NullReferenceException while it is null.
        /// </summary>
        [NotMapped]
        public List<SlabtributeDefinition> KnownViewFields { get; private set; }

        [NotMapped]
        public bool LocatorAutomationMode { get; set; }

        [NotMapped]
        public string LocatorCutFilesDirectory
        {
            get
            {
                // Each directory property is recomputed on every read, relative to the
                // application's base folder, and the folder is not created here.
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cut Files");
            }
        }

        [NotMapped]
        public string LocatorDXFTemplatesDirectory
        {
            get
            {
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cut Files");
            }
        }


        [NotMapped]
        public string CalibrationDirectory
        {
            get
            {
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Calibrations");
            }
        }


       [NotMapped]
        public string JobDirectory
        {
            get
            {
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Jobs");
            }
        }

        [NotMapped]
        public string JobSheetsDirectory
        {
            get
            {
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Quotes");
            }
        }

        [NotMapped]
        public string FormsDirectory
        {
            get
            {
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Forms");
            }
        }

        [NotMapped]
        public string ReportsDirectory
        {
            get
            {
                return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports");
            }         
        }

        [NotMapped]
        public double SlabPartialResScale { get; set; }

        [NotMapped]
        public string DigitalSignoff { get; set; }


        /// <summary>
        /// SaveConstantSlabTributes must run before base.SaveChanges so that reverted constant
        /// values are part of the write. Only DbUpdateException is rewrapped; other exceptions pass
        /// through unchanged.
        /// </summary>
        public override int SaveChanges()
        {
            try
            {
                SaveConstantSlabTributes();
                return base.SaveChanges();
            }
            catch (DbUpdateException e)
            {
                throw RreasonException(e);
            }
        }

        /// <summary>
        /// Builds a fresh unopened connection with the default 15 second timeout on every read, so
        /// each access needs its own dispose.
        /// </summary>
        public SqlConnection CurrentConnection { get { return GetCreateSqlConnection(); } }
        public List<string> BuildKnownColumnListForView()
        {
            return KnownViewFields.Select(col => col.DisplayName).ToList();
        }

        /// <summary>
        /// Runs on the caller's connection, which must already be open. Returns the affected-row
        /// count from ExecuteNonQuery. Empty or whitespace-only text gives end = -1 and is sent
        /// unchanged.
        /// </summary>
        public static int ExecuteCommand(SqlConnection sqlCon, string commandText)
        {
            SqlCommand c = sqlCon.CreateCommand();
            c.CommandTimeout = 15;
            // Drops a trailing semicolon and any whitespace after it. "DELETE X; " runs as
            // "DELETE X", and "A; B" runs both statements.
            int end = commandText.TrimEnd().Length - 1;
            c.CommandText = end >= 0 && commandText[end] == ';' ? commandText.Substring(0, end) : commandText;
            return c.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads the connection string of a new context built from the saved settings and tries to
        /// open it within the given seconds. It returns true only when TestConnectionStr reports no
        /// error.
        /// </summary>
        public static bool DatabaseServerAvailable(int timeout = 5)
        {
            GallevanDBDataContext sdb = new GallevanDBDataContext();
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(sdb.Database.Connection.ConnectionString);
            string testConnectionStr = TestConnectionStr(b, timeout);
            return testConnectionStr == "";
        }

        /// <summary>
        /// Current UTC time as Unix seconds, cast to int.
        /// </summary>
        public int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        /// <summary>
        /// Candidates are "S" plus the number padded to five digits: total = 3 gives S00001,
        /// S00002, S00003, and 123456 gives S123456 because padding never truncates. Candidates
        /// already used as an InventoryID are dropped. Queryable.Contains runs a database query for
        /// each candidate. A total of 0 returns an empty list; a negative total throws
        /// ArgumentOutOfRangeException from Enumerable.Range.
        /// </summary>
        public List<string> GetInventoryIDs(int total)
        {
            IQueryable<string> ids = Slabs.Select((Slab s) => s.InventoryID);
            List<string> seqs = Enumerable.Range(1, total).Select((int i) => "S" + i.ToString().PadLeft(5, '0')).ToList();
            return (from s in seqs
                    where !ids.Contains(s)
                    select s).ToList();
        }

        #region Slab List Storage and Database
        /// <summary>
        /// Removing first is required because Dictionary.Add throws on a duplicate key; a later
        /// wrapper for the same slab replaces the earlier one.
        /// </summary>
        public void AddDBSlabToMap(DBSlab dBSlab)
        {
            RemoveDBSlabFromMap(dBSlab.SlabID);
            dBSlabMap.Add(dBSlab.SlabID, dBSlab);
        }

        public void RemoveDBSlabFromMap(Guid slabId)
        {
            if (dBSlabMap.ContainsKey(slabId))
            {
                dBSlabMap.Remove(slabId);
            }
        }

        public DBSlab GetDBSlab(Slab slab)
        {
            return GetDBSlab(slab.SlabID);
        }

        public DBSlab GetDBSlab(Guid slabId)
        {
            // Returns null for a slab that has no wrapper in this context's map.
            return dBSlabMap.ContainsKey(slabId) ? dBSlabMap[slabId] : null;
        }
        #endregion Slab List Storage and Database

        public virtual DbSet<Setting> Settings { get; set; }
        public virtual DbSet<StorageLocation> StorageLocations { get; set; }
        public virtual DbSet<Slabstate> Slabstates { get; set; }
        public virtual DbSet<Slabtribute_ManufacturersChoice> Slabtribute_ManufacturersChoices { get; set; }

        /// <summary>
        /// Taken from the connection parameters in each constructor and exposed through the
        /// FileHelper property.
        /// </summary>
        private readonly FileHelper fileHelper;

        [NotMapped]
        public GallevanEventLog GallevanEventLog => new GallevanEventLog(this);
        /// <summary>
        /// Holds one wrapper per slab ID. It lives only as long as this context and is not
        /// persisted.
        /// </summary>
        private readonly Dictionary<Guid, DBSlab> dBSlabMap = new Dictionary<Guid, DBSlab>();

        /// <summary>
        /// Opens the current connection of the saved settings.
        /// </summary>
        public GallevanDBDataContext()
            : this(new ConnectionParameters(PublicSettings.CurrentConnection ?? new ServiceContracts.GallevanDBDataContext.ConnectionParameters()))
        {
        }

        /// <summary>
        /// The database connection string comes from the parameters' own connection, and the same
        /// parameters object is kept as Connection.
        /// </summary>
        public GallevanDBDataContext(ConnectionParameters connection)
            : base(connection.Connection.ConnectionString)
        {
            Connection = connection;
            fileHelper = connection.FileHelper;
        }

        /// <summary>
        /// Database.Connection is available once the base constructor has run, so the connection
        /// parameters are derived from it here.
        /// </summary>
        public GallevanDBDataContext(string connectionString)
            : base(connectionString)
        {
            Connection = new ConnectionParameters(Database.Connection);
            fileHelper = Connection.FileHelper;
        }

        public static GallevanDBDataContext GetDataContext(string connectionString)
        {
            return new GallevanDBDataContext(connectionString);
        }

        /// <summary>
        /// The value of a setting of this database, or null where none is stored; FileLocation
        /// falls back to the slab data folder of the connection.
        /// </summary>
        public string GetSetting(string name)
        {
            // Find checks the entities already tracked before querying by key, so an unsaved
            // SetSetting value is seen here.
            string value = Settings.Find(name)?.Value;
            if (value == null && name == "FileLocation")
            {
                value = Connection?.slabDataDir;
            }
            return value;
        }

        /// <summary>
        /// Saves at once, so any other pending changes in this context are committed in the same
        /// call, and a failure surfaces as the rewrapped DbUpdateException.
        /// </summary>
        public void SetSetting(string name, string value)
        {
            Setting setting = Settings.Find(name);
            if (setting == null)
            {
                Settings.Add(new Setting { Name = name, Value = value });
            }
            else
            {
                setting.Value = value;
            }
            SaveChanges();
        }

        /// <summary>
        /// SubmitChanges and SetAndSave both go through the overridden SaveChanges, including the
        /// constant-column restore and error rewrapping.
        /// </summary>
        public void SubmitChanges()
        {
            SaveChanges();
        }

        /// <summary>
        /// A command on the context's connection, for SQL the model does not cover.
        /// </summary>
        public System.Data.Common.DbCommand CreateCommand()
        {
            return Database.Connection.CreateCommand();
        }

        public void SetAndSave()
        {
            SaveChanges();
        }

        public void LogException(Exception ex)
        {
            ServiceContracts.Logger.LogErr(ex);
        }

        /// <summary>
        /// Drops the unsaved changes: every tracked entity is read again from the database.
        /// </summary>
        public void Load()
        {
            // The snapshot from ToList is needed because changing entry states alters the
            // tracker's collection during the loop. Added entities have no row to read back, so
            // they are detached instead of reloaded.
            foreach (DbEntityEntry entry in ChangeTracker.Entries().ToList())
            {
                if (entry.State == EntityState.Added)
                {
                    entry.State = EntityState.Detached;
                }
                else
                {
                    entry.Reload();
                }
            }
        }

        /// <summary>
        /// Marks the calibration as changed, for the next SubmitChanges.
        /// </summary>
        public void ApplyCalibration(Calibration calibration)
        {
            // Setting Modified attaches a detached calibration and marks every property changed,
            // so the next save writes all of its columns.
            Entry(calibration).State = EntityState.Modified;
        }

        /// <summary>
        /// Inserts the slab and wraps it; null when the insert fails.
        /// </summary>
        public DBSlab AddSlab(Slab slab, string view)
        {
            Slabs.Add(slab);
            try
            {
                // This save also writes any other pending changes in the context.
                SaveChanges();
            }
            catch (Exception ex)
            {
                // Removing an entity that is still in the Added state detaches it, so a later save
                // does not retry the failed insert.
                Slabs.Remove(slab);
                GarteLio.Control.MainWindow.logMessage("Slab insert failed: " + ex.Message);
                return null;
            }
            // The wrapper is created and mapped only after the insert succeeds.
            DBSlab dBSlab = new DBSlab(this, slab) { View = view };
            AddDBSlabToMap(dBSlab);
            return dBSlab;
        }

        /// <summary>
        /// Deletes the slab's row; the number of rows removed.
        /// </summary>
        public int RemoveSlab(DBSlab dBSlab, string view)
        {
            // The wrapper is dropped from the map even when no row is found.
            RemoveDBSlabFromMap(dBSlab.SlabID);
            Slab slab = Slabs.Find(dBSlab.SlabID);
            if (slab == null)
            {
                return 0;
            }
            Slabs.Remove(slab);
            // The count from SaveChanges covers every pending change written, not only this slab's
            // row.
            return SaveChanges();
        }

        /// <summary>
        /// The cutting instructions the database keeps for the slab (procedure SP_GetInstructions).
        /// </summary>
        public System.Threading.Tasks.Task<string> SP_GetInstructions(Guid slabID)
        {
            // The slab ID is passed as a parameter. The task yields null when the procedure
            // returns no row.
            return Database.SqlQuery<string>("EXEC SP_GetInstructions @SlabID", new SqlParameter("@SlabID", slabID)).FirstOrDefaultAsync();
        }

        /// <summary>
        /// The constant (read-only) slabtributes keep the value stored in the database in each slab
        /// that is saved changed.
        /// </summary>
        private void SaveConstantSlabTributes()
        {
            // Only definitions already loaded into Local are considered; if none are loaded,
            // nothing is restored. Added slabs are skipped because only Modified entries are
            // visited, so new slabs keep the values they were given. For example, if a constant
            // slabtribute is edited from 2 to 3, the slab is saved with 2.
            List<string> constants = SlabtributeDefinitions.Local.Where(sd => sd.IsConstant).Select(sd => sd.Name).ToList();
            foreach (DbEntityEntry<Slab> entry in ChangeTracker.Entries<Slab>().Where(e => e.State == EntityState.Modified))
            {
                foreach (string name in constants.Where(n => entry.CurrentValues.PropertyNames.Contains(n)))
                {
                    // Copying the original value back also clears the property's modified flag
                    // when the value matches again.
                    entry.Property(name).CurrentValue = entry.Property(name).OriginalValue;
                }
            }
        }

        /// <summary>
        /// The update error with the reason the database gave (the innermost exception) as its
        /// message.
        /// </summary>
        private static Exception RreasonException(DbUpdateException e)
        {
            // Walks to the end of the chain. For an EF update this typically goes through the
            // UpdateException to the SqlException, whose text becomes the new message. Without an
            // inner exception, e's own message is used.
            Exception reason = e;
            while (reason.InnerException != null)
            {
                reason = reason.InnerException;
            }
            // The original exception is kept as the inner exception, so the full chain stays
            // available.
            return new DbUpdateException(reason.Message, e);
        }

        /// <summary>
        /// Opens and closes a connection with the given timeout in seconds: an empty string when it
        /// connects, else the error.
        /// </summary>
        private static string TestConnectionStr(SqlConnectionStringBuilder builder, int timeout)
        {
            // Overwrites the timeout on the caller's builder itself.
            builder.ConnectTimeout = timeout;
            try
            {
                using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
                {
                    // The using block closes and disposes the connection as soon as it opens, so
                    // only reachability is tested.
                    connection.Open();
                }
                return "";
            }
            catch (Exception ex)
            {
                // Any exception becomes its message, so a non-empty string means the connection
                // failed.
                return ex.Message;
            }
        }
    }

    /// <summary>
    /// The table verbs of LINQ to SQL on the sets of the EF context: changes wait for the next
    /// SubmitChanges.
    /// </summary>
    public static class DbSetSubmitExtensions
    {
        /// <summary>
        /// Add only marks the entity Added; nothing is written until SaveChanges.
        /// </summary>
        public static void InsertOnSubmit<T>(this DbSet<T> set, T entity) where T : class
        {
            set.Add(entity);
        }

        /// <summary>
        /// EF6 throws InvalidOperationException when the entity is not tracked by the context
        /// behind this set.
        /// </summary>
        public static void DeleteOnSubmit<T>(this DbSet<T> set, T entity) where T : class
        {
            set.Remove(entity);
        }

        public static void RemoveWhere<T>(this DbSet<T> set, System.Linq.Expressions.Expression<Func<T, bool>> predicate) where T : class
        {
            // Enumerating the predicate query loads every matching row into the context and marks
            // each one Deleted; the rows are removed only on the next SaveChanges.
            set.RemoveRange(set.Where(predicate));
        }
    }
}
