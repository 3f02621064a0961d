/*
 * Maps one row of dbo.VendorProducts for LINQ to SQL and adds unmapped state: a storage ID,
 * thumbnails and "slabtributes" dictionaries. Dynamic reads and writes go through TryGetMember and
 * TrySetMember. Thumbnails come from FileHelper and slabtributes from Database.VendorSlabtributes.
 * GetProperty merges slabtribute data from a matched slabtribute, from default definitions, or
 * from a chain of older base definitions. FileHelper and Database are plain properties that
 * callers set; reads of Slabtributes and SlabtributesJSON query Database.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Dynamic;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Drawing;
using PelleVio;
using Newtonsoft.Json;

using Linq = System.Data.Linq.Mapping;

namespace GarteLio.GallevanDatabase
{
    [Linq.Table(Name = "dbo.VendorProducts")]
    public partial class VendorProduct : CalvoTia.ExpandingStateChangeOriginator, IDisposable
    {
        /// <summary>
        /// Marked as the primary key for both the data-annotation and the LINQ mapping.
        /// </summary>
        [Key()]
        [Linq.Column(IsPrimaryKey = true)]
        public Guid ProductID { get; set; }

        [Linq.Column]
        public Guid? VendorUID { get; set; }

        [StringLength(32)]
        [Linq.Column]
        public string Type { get; set; }

        [StringLength(32)]
        [Linq.Column]
        public string Name { get; set; }

        [StringLength(32)]
        [Linq.Column]
        public string CommonName { get; set; }

        [Linq.Column]
        public Guid? TemplateUID { get; set; }

        [StringLength(32)]
        [Linq.Column]
        public string Thickness { get; set; }

        [Linq.Column]
        public float Length { get; set; }

        [Linq.Column]
        public float Width { get; set; }

        [StringLength(32)]
        [Linq.Column]
        public string CostUnit { get; set; }

        /// <summary>
        /// Stored with the SQL smallmoney column type; null means no cost is recorded.
        /// </summary>
        [Column(TypeName = "smallmoney")]
        [Linq.Column]
        public decimal? Cost { get; set; }

        [StringLength(16)]
        [Linq.Column]
        public string PriceGroup { get; set; }

        public virtual ICollection<PurchaseOrderLineItem> PurchaseOrderLineItems { get; set; }

        public virtual Vendor Vendor { get; set; }


        /// <summary>
        /// Not a column. GetProperty reads it by reflection to find the product's file.
        /// </summary>
        [NotMapped]
        public string StorageID { get; set; }

        #region IDisposable Utility
        /// <summary>
        /// Disposes managed resources by running Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        [NotMapped]
        public bool Disposed { get; private set; }

        /// <summary>
        /// Disposed is set even when disposing is false, so later calls release nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The thumbnails are the only resources a product holds.
            if (!Disposed && disposing)
            {
                thumbnail?.Dispose();
                DeferredThumbnailBitmap?.Dispose();
            }
            Disposed = true;
        }

        /// <summary>
        /// Returns null here, so SplitStoragePath gets no path unless Slabtributes is being read,
        /// or a derived type supplies one.
        /// </summary>
        protected virtual string GetStoragePathExtraData() => null;

        public string StoragePathExtraData => GetStoragePathExtraData();
        #endregion
        #region Thumbnail
        /// <summary>
        /// With pc true, the template product's Type is passed when TemplateUID is set, along with
        /// "VendorProduct" and "thumbnail". Otherwise the product's own Type, an empty string and
        /// the lowercased Type are passed.
        /// </summary>
        private Bitmap LoadThumbnail(string s, bool pc = false) => CalvoTia.DynamicFile.PBDUM(s, pc && TemplateUID.HasValue ? Database.VendorProducts.Find(TemplateUID)?.Type : Type, pc ? "VendorProduct" : string.Empty, pc ? "thumbnail" : Type.ToLower());

        /// <summary>
        /// Replaced by RestoreThumbnail with a new LazyPreload built from the stored field value.
        /// </summary>
        public LazyPreload<Bitmap> DeferredThumbnailBitmap { get; private set; }

        private void StoreThumbnail(Bitmap upd)
        {
            // The bitmap is saved through Database before it is cached in the field.
            Database.SaveThumbnail(this, upd);
            thumbnail = upd;
        }

        /// <summary>
        /// Reads go through the GetProperty override, which builds the image from the stored file's
        /// thumbnail bytes. If there are none, it returns a bundled placeholder icon.
        /// </summary>
        [NotMapped()]
        public BitmapSource Thumbnail
        {
            get => GetProperty<BitmapSource>();
            set => SetProperty(value);
        }

        protected bool RestoreThumbnail()
        {
            DeferredThumbnailBitmap = new LazyPreload<Bitmap>(GetPropertyField<Bitmap>("DeferredThumbnailBitmap"));
            return true;
        }

        /// <summary>
        /// A property named "thumbnail" (any case) loads by Type; any other name passes "invalid".
        /// In both cases the template lookup is on.
        /// </summary>
        private void OnThumbnailPropertyChanged(object sender, PropertyChangedEventArgs e) => Database.SaveThumbnail<Bitmap>(this, LoadThumbnail(e.PropertyName.ToLower() == "thumbnail" ? Type : "invalid", true));
        #endregion

        [NotMapped()]
        public FileHelper FileHelper { get; set; }

        [NotMapped()]
        public GallevanDBDataContext Database { get; set; }

        /// <summary>
        /// Only runs the named-property branches when FileHelper is set. Names are matched without
        /// regard to case, and each value is read through Dispatcher.Invoke when a Dispatcher
        /// exists. A dotted name such as "X.Slabtributes.json" returns the slabtributes as indented
        /// JSON; "X.Slabtributes" returns the dictionary. The method always returns true, so
        /// dynamic access never fails to bind.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            if (FileHelper != null)
            {
                if (binder.Name.ToLower() == "thumbnail")
                    if (Dispatcher == null)
                        result = Thumbnail;
                    else result = Dispatcher.Invoke(() => Thumbnail);
                else if (binder.Name.ToLower() == "type")
                    if (Dispatcher == null)
                        result = Type;
                    else result = Dispatcher.Invoke(() => Type);
                else if (binder.Name.ToLower() == "name")
                    if (Dispatcher == null)
                        result = Name;
                    else result = Dispatcher.Invoke(() => Name);
                else if (binder.Name.ToLower() == "commonname")
                    if (Dispatcher == null)
                        result = CommonName;
                    else result = Dispatcher.Invoke(() => CommonName);
                else if (binder.Name.Split('.') is string[] split && split.Length > 1 && split[1].ToLower().Contains("slabtributes"))
                    if (Dispatcher == null)
                        result = split.Length > 2 && split[2].ToLower() == "json" ? (object)JsonConvert.SerializeObject(Slabtributes, Newtonsoft.Json.Formatting.Indented) : Slabtributes;
                    else result = split.Length > 2 && split[2].ToLower() == "json" ? (object)JsonConvert.SerializeObject(Dispatcher.Invoke(() => Slabtributes), Newtonsoft.Json.Formatting.Indented) : Dispatcher.Invoke(() => Slabtributes);
                else result = GetProperty<object>(binder.Name);
            }
            else result = GetProperty<object>(binder.Name);

            return true;
        }

        /// <summary>
        /// For "a.b.c.d" it keeps the last parts.Length minus 2 segments, giving B "c.d" and A the
        /// JSON array ["c","d"]. For "none", Take gets -1 and yields nothing, so B is "" and A is
        /// "[]". A null path throws inside the try, and both outputs stay null.
        /// </summary>
        private static void SplitStoragePath(string s, out string A, out string B)
        {
            A = null;
            B = null;
            try
            {
                string[] parts = s.Split('.');
                IEnumerable<string> tail = Enumerable.Reverse(parts).Take(parts.Length - 2).Reverse();
                B = string.Join(".", tail);
                A = JsonConvert.SerializeObject(tail);
            }
            catch (Exception)
            {
            }
        }

        protected override T GetProperty<T>([CallerMemberName] string name = null)
        {
            // Every call, whatever the name, first loads the file named by StorageID.
            string storageId = GetType().GetProperty("StorageID")?.GetValue(this) as string;
            Bitmap bitmap = FileHelper?.GetFileContents(storageId);

            Byte[] thumbnailBytes = bitmap == null ? new Byte[] { } : FileHelper.GetThumbnailBytes(bitmap);

            if (name.ToLower() == "thumbnail")
                return thumbnailBytes.Length == 0 ? (new BitmapImage(new Uri("pack://application:,,,/Assets/Icons/BigIcons/Gray/charts.png")) is T placeholder ? placeholder : default(T)) : (thumbnailBytes.ToImageSource() is T image ? image : default(T));

            // Slabtributes with no extra data uses "none", so slabtributeKey becomes "" rather
            // than null and the database match still runs.
            string storagePath = name == "Slabtributes" && string.IsNullOrEmpty(GetStoragePathExtraData()) ? "none" : GetStoragePathExtraData();
            SplitStoragePath(storagePath, out string definitionKey, out string slabtributeKey);

            // Picks the first definition whose version GUID equals the JSON key and that owns a
            // slabtribute with the matching storage GUID.
            var match = slabtributeKey == null ? null : Database.VendorSlabtributes.Where(def => def.DefinitionVersionStorageGUID == definitionKey).Select(def => new { def, svq = def.Slabtributes.FirstOrDefault(s => s.StorageGUID == slabtributeKey) }).FirstOrDefault(x => x.svq != null);
            SlabtributeDefinition definition = match?.def;
            VendorProductSlabtribute slabtribute = match?.svq;

            // Without a matched slabtribute, the query falls back to vendor-less slabtributes of
            // base-less definitions with this Type and Name, newest first. Grouping keeps each
            // key's first value, so the newest wins: newer {A:1} and older {A:2,B:3} give
            // {A:1,B:3}. Returns default when T cannot hold a dictionary.
            if (name == "Slabtributes")
                return (slabtribute?.Data ?? Database.VendorSlabtributes.Where(d => d.BaseType == null && d.Type == Type && d.Name == Name && d.Versions.Any(v => v.Vendor == null)).SelectMany(d => d.Slabtributes).Where(s => s.Vendor == null).OrderByDescending(s => s.StorageDate ?? s.TimeStamp)?.SelectMany(s => s.Data)?.GroupBy(kvp => kvp.Key)?.ToDictionary(g => g.Key, g => g.First().Value)) is T slabtributeData ? slabtributeData : default(T);

            // Other names read their stored value.
            if (name != "SlabtributesJSON")
                return base.GetProperty<T>(name);

            // The defaults are merged into a new dictionary, and a found slabtribute's own values
            // are laid over them after, so its stored Data is left as it is.
            Dictionary<string, object> data = new Dictionary<string, object>();

            if (definition != null)
            {
                // A candidate shares BaseType, Type and Name, has no Root and a vendor-less
                // version, and has no Baked property with an empty default. The one with the
                // fewest slabtributes is chosen.
                SlabtributeDefinition baseDefinition = Database.VendorSlabtributes.Where(candidate => candidate.BaseType == definition.BaseType && candidate.Type == definition.Type && candidate.Name == definition.Name && candidate.Root == null && candidate.Versions.Any(v => v.Vendor == null) && !candidate.SlabtributeProperyDefinitions.Any(spd => spd.Property.WizardOptions == SlabtributeProperty.AttributeWizardOptions.Baked && string.IsNullOrEmpty(spd.DefaultValue))).OrderBy(candidate => candidate.Slabtributes?.Count() ?? 0).FirstOrDefault();
                // Each pass copies a repository's Data into the same dictionary. A key found in
                // several repositories keeps the value from the last one visited. The loop ends
                // because each next candidate needs a strictly earlier VersionDate.
                while (baseDefinition != null)
                {
                    SlabtributeDefinition salatributeDefinition = baseDefinition;
                    VendorProductSlabtribute slatributeRepo = salatributeDefinition.Repository;

                    if (slatributeRepo != null)
                    {
                        Dictionary<string, object> defaultSlabtribute = data;
                        slatributeRepo.Data?.ToList().ForEach(s => defaultSlabtribute[s.Key] = s.Value);
                    }

                    baseDefinition = Database.VendorSlabtributes.Where(candidate => candidate.BaseType == baseDefinition.BaseType && candidate.Type == baseDefinition.Type && candidate.Name == baseDefinition.Name && candidate.VersionDate < baseDefinition.VersionDate && candidate.Root == null && candidate.Versions.Any(v => v.Vendor == null) && !candidate.SlabtributeProperyDefinitions.Any(spd => spd.Property.WizardOptions == SlabtributeProperty.AttributeWizardOptions.Baked && string.IsNullOrEmpty(spd.DefaultValue))).OrderBy(candidate => candidate.Slabtributes?.Count() ?? 0).FirstOrDefault();
                }
            }
            slabtribute?.Data?.ToList().ForEach(s => data[s.Key] = s.Value);

            // JSON is produced only when a Dispatcher exists.
            if (name == "SlabtributesJSON" && Dispatcher != null)
                return JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented) is T json ? json : default(T);

            // Returns the merged dictionary when T can hold it, else default(T).
            return data is T result ? result : default(T);
        }

        private void RefreshThumbnail()
        {
            // Bytes are empty when StorageID is empty or the file is not a Bitmap.
            Byte[] thumbnailBytes = !string.IsNullOrEmpty(StorageID) && FileHelper?.GetFileContents(StorageID) is Bitmap ? FileHelper.GetThumbnailBytes(FileHelper.GetFileContents(StorageID)) : new Byte[] { };
            SetThenNotify(thumbnailBytes.ToImageSource(), m => SetPropertyField("Thumbnail", m, nameof(StorageID)));
        }

        public override bool TrySetMember(string name, object value)
        {
            string[] parts = name.Split('.');
            // A name with fewer than three dot segments is ignored when the value is null or
            // equals the current StorageID text.
            if ((Equals(GetPropertyField("StorageID"), value?.ToString()) || value == null) && parts.Length < 3)
                return true;
            // && binds tighter than ||. So this branch takes every name of under three segments,
            // plus "SlabtributeVersion..." names whose string value differs from the first key of
            // the current Slabtributes.
            if (parts.Length < 3 || parts[0] == "SlabtributeVersion" && value is string version && !Equals(GetProperty<Dictionary<string, object>>("Slabtributes")?.Keys?.FirstOrDefault(), version))
            {
                if (name == "StorageID")
                {
                    SetThenNotify(value?.ToString() ?? "", m => SetPropertyField(name, m, nameof(StorageID)));
                    // Setting a new storage ID marks the thumbnail state Stale.
                    ThumbnailState = ExpandingThumbnailStates.Stale;
                }
                else SetThenNotify(value, m => SetPropertyField(name, m, nameof(Slabtributes)));
            }
            else if (Equals(GetPropertyField("StorageID"), value?.ToString()) || value == null || name == "NWDGUID")
                return true;
            else if (Equals(GetStoragePathExtraData(), new StoragePath(parts[1], parts[0]).ToString()))
            {
                string prop = parts[1];
                switch (prop)
                {
                    case "Slabtributes":
                        SetThenNotify(value, m => SetPropertyField(prop, m, nameof(Slabtributes)));
                        break;
                    default:
                        SetThenNotify(value, m => SetPropertyField(prop, m, "StorageID"));
                        break;
                }
            }
            else if (GetPropertyField(name) is Dictionary<string, object> dat && value is Dictionary<string, object> sdat)
                SetThenNotify(sdat.Union(dat.Where(k => !sdat.ContainsKey(k.Key))).ToDictionary(k => k.Key, k => k.Value), m => SetPropertyField(name, m));
            else SetThenNotify(value, m => SetPropertyField(name, m, "StorageID"));

            // Always reports success.
            return true;
        }

        #region Slabtributes
        [NotMapped]
        public bool SlabtributesLoaded { get; private set; }

        public enum SlabtributeStates
        {
            Uninitialized, Initializing, Stale, Incomplete, Current, Normalized, NeedSave, Saved, NoSave
        }

        /// <summary>
        /// Reads pass through the GetProperty override. For this name it reaches the base store
        /// after the file and storage lookups.
        /// </summary>
        [NotMapped()]
        public SlabtributeStates SlabtributeState
        {
            get => GetProperty<SlabtributeStates>();
            set => SetProperty(value);
        }

        /// <summary>
        /// Keys are column names cut at the first space and stripped of brackets, so "[Color]
        /// nvarchar" becomes "Color". Attrs, Attrs_Ext, columns named in fields, empty values, and
        /// case variants of "slabtributes" or "slabtribute_json" are skipped. Two columns that
        /// clean to the same key make ToDictionary throw.
        /// </summary>
        private void ReadRowData(System.Data.DataRow dream, List<string> fields, out Dictionary<string, object> datum)
        {
            datum = dream.Table.Columns.Cast<System.Data.DataColumn>().Where(f => f.ColumnName != "Attrs" && f.ColumnName != "Attrs_Ext" && !fields.Contains(f.ColumnName.Split(' ')[0].Trim(new[] { '[', ']' }).ToLower()) && !fields.Contains(f.ColumnName.Split(' ')[0].Trim(new[] { '[', ']' })) && !(f.ColumnName.Equals("slabtributes", StringComparison.OrdinalIgnoreCase) && f.ColumnName != "slabtributes") && !(f.ColumnName.Equals("slabtribute_json", StringComparison.OrdinalIgnoreCase) && f.ColumnName != "slabtribute_json") && !string.IsNullOrEmpty(dream[f]?.ToString())).ToDictionary(f => f.ColumnName.Split(' ')[0].Trim(new[] { '[', ']' }), f => dream[f]);
        }

        /// <summary>
        /// Resets the state to Uninitialized and always returns true.
        /// </summary>
        protected bool RestoreSlabtributes()
        {
            #region Initializing
            SlabtributeState = SlabtributeStates.Uninitialized;
            #endregion

            return true;
        }

        private Bitmap LoadSlabtributeThumbnail()
        {
            try
            {
                // The vendor ID is trimmed of slashes first. If Vendor is null, null is passed.
                return CalvoTia.DynamicFile.PBDUM(Vendor?.ID.Trim(new[] { '/', '\\' }), Type);
            }
            catch (Exception ex)
            {
                // Any failure is logged through Database, and the method returns null.
                Database.LogException(ex);
            }

            return null;
        }

        private void OnSlabtributesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // "Thumbnail" is matched case-sensitively here. If the slabtribute thumbnail cannot be
            // loaded, it falls back to LoadThumbnail with the template lookup on.
            if (e.PropertyName == "Thumbnail" && LoadSlabtributeThumbnail() is Bitmap bitmap)
                Database.SaveThumbnail(this, bitmap);
            else Database.SaveThumbnail(this, LoadThumbnail(e.PropertyName == "Thumbnail" || e.PropertyName.ToLower() == "slabtributes" ? Type : "invalid", true));
        }
        #endregion

        /// <summary>
        /// The description the inventory receiver writes for the product; the product table has no
        /// column for it, so it holds only in memory.
        /// </summary>
        [NotMapped]
        public string Description { get; set; }
    }
}
