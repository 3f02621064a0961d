/*
 * Holds one vendor product row: its key, optional vendor and template keys, text fields with
 * length limits, dimensions, cost and price group, plus links to its vendor and purchase-order
 * line items. Members marked NotMapped hold runtime-only state such as the storage identifier,
 * thumbnail, file helper, data context and slabtribute state. The class derives from
 * ExpandingStateChangeOriginator and overrides its member lookup, member assignment and typed
 * property access. Each constructor, method and accessor carries NoInlining, so the JIT keeps
 * every one as a separate call.
 */
using CalvoTia;
using PelleVio;
using GarteLio.GallevanDatabase.SlabtributeClasses;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Drawing;
using System.Dynamic;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text.Json.Serialization;
using System.Windows.Media.Imaging;
using static GarteLio.GallevanDatabase.VendorProduct;

#nullable disable
namespace GarteLio.GallevanDatabase
{
    public partial class VendorProduct : ExpandingStateChangeOriginator, IDisposable
    {
        /// <summary>
        /// Constructs a Product object
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VendorProduct()
        {
        }

        /// <summary>
        /// Product Primary Identifier
        /// </summary>
        [Key]
        public Guid ProductID { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Nullable, so a product row may carry no vendor key at all.
        /// </summary>
        public Guid? VendorUID { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product Type
        /// </summary>
        [StringLength(32)]
        public string Type { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product Name
        /// </summary>
        [StringLength(32)]
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product Name
        /// </summary>
        [StringLength(32)]
        public string CommonName { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// The foreign key from the visual ProductTemplate (if present).
        /// </summary>
        public Guid? TemplateUID { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product Thickness
        /// </summary>
        [StringLength(32)]
        public string Thickness { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product Length
        /// </summary>
        public float Length { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product Width
        /// </summary>
        public float Width { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product's CostUnit of Measure
        /// </summary>
        [StringLength(32)]
        public string CostUnit { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Product Price
        /// </summary>
        [Column(TypeName = "smallmoney")]
        public decimal? Cost { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Limited to 16 characters, half the 32 allowed for Type, Name, CommonName, Thickness and
        /// CostUnit.
        /// </summary>
        [StringLength(16)]
        public string PriceGroup { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Virtual, so a derived type may override it; the parameterless constructor does not
        /// create the collection, so it starts null.
        /// </summary>
        public virtual ICollection<PurchaseOrderLineItem> PurchaseOrderLineItems { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Virtual like the collection above, and null until something assigns it.
        /// </summary>
        public virtual Vendor Vendor { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// NotMapped keeps this out of the table, so its value lasts only as long as the object.
        /// </summary>
        [NotMapped]
        public string StorageID { [MethodImpl(MethodImplOptions.NoInlining)]
        get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// The body is empty, so the call releases nothing and does not pass through Dispose(bool).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
        }

        /// <summary>
        /// Get-only, so only a constructor or initializer can set it; the parameterless constructor
        /// leaves it false.
        /// </summary>
        public bool Disposed { [MethodImpl(MethodImplOptions.NoInlining)]
        get; }

        /// <summary>
        /// Derived types may override this; the base body does nothing for either value of
        /// disposing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string GetStoragePathExtraData()
        {
            // The base version gives null; derived types override it to supply their own text.
            return null;
        }

        /// <summary>
        /// Get-only with no initializer, so it is null unless a constructor sets it; reading it
        /// does not call GetStoragePathExtraData.
        /// </summary>
        public string StoragePathExtraData { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap LoadThumbnailBitmap(string imageID, bool deferred = false)
        {
            // Returns null for any imageID, whether deferred is true or the default false.
            return null;
        }

        /// <summary>
        /// Get-only, so it stays null unless a constructor assigns it.
        /// </summary>
        public LazyPreload<Bitmap> DeferredThumbnailBitmap { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        /// <summary>
        /// The body is empty, so the bitmap passed in is not kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetThumbnailBitmap(Bitmap bitmap)
        {
        }

        /// <summary>
        /// A WPF BitmapSource, which NotMapped keeps out of the table.
        /// </summary>
        [NotMapped]
        public BitmapSource Thumbnail { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Restores this object from whatever is stored inside its thumbnail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreThumbnail()
        {
            // The default for bool is false, so this reports that nothing was restored.
            return default;
        }

        /// <summary>
        /// The signature matches PropertyChangedEventHandler, so it can subscribe to a
        /// PropertyChanged event; the body takes no action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnThumbnailPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        [NotMapped]
        public FileHelper FileHelper { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// NotMapped, so the data context reference is never stored as a column.
        /// </summary>
        [NotMapped]
        public GallevanDBDataContext Database { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = null;
            // result is set to null and false is returned for every binder.
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SplitFileName(string fileName, out string basename, out string ext)
        {
            basename = null;
            // Both outputs come back null for any fileName, so callers get neither a base name nor
            // an extension.
            ext = null;
        }

        /// <summary>
        /// CallerMemberName fills name with the calling member's name when the caller omits it, so
        /// a property getter can call GetProperty&lt;T&gt;() with no argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override T GetProperty<T>([CallerMemberName] string name = null)
        {
            // default(T) is null for reference types and zero for numeric types.
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadSlabtributes()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TrySetMember(string name, object value)
        {
            // Returns false for any name and value; the value is not stored.
            return default;
        }

        /// <summary>
        /// Get-only, so it stays false unless a constructor sets it.
        /// </summary>
        public bool SlabtributesLoaded { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        [NotMapped]
        public SlabtributeStates SlabtributeState { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RowToDictionary(DataRow row, List<string> colsToSkip, out Dictionary<string, object> dict)
        {
            // dict is assigned null whatever row and colsToSkip hold.
            dict = null;
        }

        /// <summary>
        /// Restores the slabtribute state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreSlabtributes()
        {
            // Gives false, so callers see the restore as not done.
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap CreateThumbnailBitmap()
        {
            // Gives null, so callers receive no bitmap.
            return null;
        }

        /// <summary>
        /// Same handler shape as OnThumbnailPropertyChanged, and likewise takes no action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSlabtributePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
