/*
 * Wraps one Slab database row as a dynamic object whose fields live in an inherited property
 * store, and manages the slab's files: the trimmed, markup and partial-resolution images, the
 * trace and location-mark JSON, the slabtribute JSON and a thumbnail, each found from the
 * FileLocation setting plus StoragePathExtraData. Until the slabtributes are loaded, reading a
 * field that is still null runs RestoreSlabtributes, which copies the row's fields and then the
 * JSON values into the store. Save writes the row first, then the slabtributes, then the files in
 * a fixed order. Restore reads the images, slabtributes, marks, trace and thumbnail in a chain
 * that stops at the first step returning false. Trace, PixelSize and TracedContours are shared by
 * the tracing, area and save code, and the small types after the class hold the operation state,
 * the JSON file shapes and the helpers for SHA-256 checksums, parsing and logging.
 */
using Imaging;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using CalvoTia;
using PelleVio;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.Windows.Forms;
using System.Data;
using GarteLio.Control;
using GarteLio.Slabtributes;
using System.Dynamic;
using Unit = GarviZo.Unit;
namespace GarteLio.GallevanDatabase
{
    public partial class DBSlab : ExpandingStateChangeOriginator, IDisposable
    {
        /// <summary>
        /// One XmlSerializer for List&lt;TargetGeometry&gt;, held in a static field for every
        /// instance and used by both DeserializeMarkList and SerializeMarkList.
        /// </summary>
        private static readonly XmlSerializer markListSerializer = new XmlSerializer(typeof(List<TargetGeometry>));

        /// <summary>
        /// Maps stored column and property names to the captions shown for them. Keys made with
        /// nameof follow a rename of the Slab property, while the two literal keys must match their
        /// column names by hand; a column without an entry has no translation here.
        /// </summary>
        public static readonly Dictionary<String, String> defaultColumnTranslations = new Dictionary<String, String>()
        {
            {nameof(Slab.InventoryID), "Inventory ID" },
            {nameof(Slab.SSDescription), "Description" },
            {nameof(Slab.SourceID), "Source ID" },
            {nameof(Slab.HoldUntil), "Hold Unt" },
            {"Job Type$HoldDate", "Hold Date" },
            {"L", "Usable size" },
            {nameof(Slab.CalibrationStatus), "Calibration status" },
        };

        /// <summary>
        /// Builds a new Slab on each access by copying every readable and writable Slab property
        /// out of the property store through GetProperty. Because GetProperty can start a
        /// slabtribute load when a value is still null, the first access may read files. SaveSlab
        /// copies this snapshot onto the tracked row, so a Slab property missing from the store
        /// reaches the row as whatever GetProperty returns for it.
        /// </summary>
        public Slab PocoSlab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Slab slab = new Slab();
                foreach (System.Reflection.PropertyInfo info in slab.GetType().GetProperties())
                {
                    if (info.CanRead && info.CanWrite)
                    {
                        info.SetValue(slab, GetProperty<dynamic>(info.Name));
                    }
                }
                return slab;
            }
        }

        /// <summary>
        /// Database must be assigned before SetSlabtributeDefData, which reads
        /// SlabtributeDefinitions through it. The three preloaders are given their loader methods
        /// here and read the slab's files through them. With loadSlabtributes the row fields and
        /// Slabtributes.json are copied into the store now; without it, the first null field read
        /// does that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public DBSlab(GallevanDBDataContext dataContext, Slab slab, bool loadSlabtributes = false)
        {
            Database = dataContext; 
            slabData = slab;

            // Takes the row's expansion state; InternalState later routes the save status texts to
            // it when it is set.
            ExpandingState = slab.ExpandingState;
            FileHelper = dataContext.FileHelper;
            deferredThumbnailBitmap = new LazyPreload<System.Drawing.Bitmap>(asyncLoadThumbnailBitmap);
            SaveErrors = null;

            // The markup and trimmed images come from the slab's files through
            // asyncLoadMarkupBitmap and asyncRebuildTrimmedBitmap.
            deferredMarkupBitmap = new LazyPreload<EditableBitmap>(asyncLoadMarkupBitmap);
            deferredTrimmedBitmap = new LazyPreload<EditableBitmap>(asyncRebuildTrimmedBitmap);

            // Wraps each database definition in a SlabtributeDef. SetData keeps that list and also
            // reads the definitions from the database again into slabtributeDefs.
            SetSlabtributeDefData(dataContext.SlabtributeDefinitions.Select(d => new SlabtributeDef(d)).ToList());
            if (loadSlabtributes)
                RestoreSlabtributes();

        }

        /// <summary>
        /// The slab's ID as slab logs record it (its SlabID).
        /// </summary>
        public Guid SMSlabID => SlabID;

        /// <summary>
        /// The slab's image (its trimmed bitmap).
        /// </summary>
        public EditableBitmap SlabImage => TrimmedBitmap;

        /// <summary>
        /// Like the other row fields, the value lives in the dynamic store, so reading it goes
        /// through the overridden GetProperty and, before the slabtributes are loaded, a null value
        /// starts a load.
        /// </summary>
        public Guid SlabID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetProperty<dynamic>("SlabID");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(value);
            }
        }

        public string InventoryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The as-cast turns a stored value that is not a string into null instead of
                // throwing.
                return GetProperty<dynamic>("InventoryID") as string;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(value);
            }
        }

        public Guid? ParentSlabUID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetProperty<dynamic>("ParentSlabUID");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(value);
            }
        }

        public int Template
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetProperty<dynamic>("Template");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                SetProperty(value);
            }
        }

        /// <summary>
        /// Builds and inserts a new Slab row and returns its wrapper, or null when AddSlab gives
        /// none. For inventory slabs the storage, supplier, source and UTC dates come from
        /// settings. With nonInventory the storage and supplier are the literal Template, the
        /// source ID is the inventory ID and the row goes through TemplateView instead of
        /// MasterSlabView.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DBSlab CreateSlabFromTemplate(GallevanDBDataContext db, Guid sourceID, string inventoryID, Unit.Millimeter width, Unit.Millimeter length, bool nonInventory = false)
        {
            #region insert new slab 
            Slab newSlab = new Slab();
            

            newSlab.SlabID = Guid.NewGuid();
            newSlab.InventoryID = inventoryID;
            //if is non-inventory, use default storage set in db
            if (!nonInventory)
            { 
                // The StorageID setting is read as a path. With at least two segments the second
                // is used, e.g. 'North/Rack4' gives 'Rack4'. With a single segment, a
                // StorageLocation whose Entity and StorageID both equal it must exist, because its
                // StorageID is read without a null check.
                string[] storeID = db.GetSetting("StorageID").Split('/');
                if (storeID.Length > 1) //if user is more than 1 level
                {
                    newSlab.StorageID = storeID[1];
                }
                else
                {
                    //query primary Entity/StorageID and assign that as the slab's storage location
                    StorageLocation newSlabLocation = db.StorageLocations.FirstOrDefault(a => a.Entity == storeID[0] && a.StorageID == storeID[0]);
                    newSlab.StorageID = newSlabLocation.StorageID;
                }

                newSlab.Supplier = db.GetSetting("Supplier");
                //Set source ID b/c we create from template. Don't use StoreResult because it is an image transformation result. CreateSlab cannot do this.
                newSlab.SourceID = sourceID.ToString();

                // Inventory rows get UTC times here, while the template branch below uses local
                // time.
                newSlab.OriginalInventoryDate = DateTime.UtcNow; //no tz for db
                newSlab.LastInventoryDate = DateTime.UtcNow; //no tz for db
                newSlab.LastModified = DateTime.UtcNow; //we can leave null, insert will use getdate to come up with value thru auditing or something. 
            }
            else
            {
                // Template rows get literal placeholders for storage and supplier, and their
                // source ID repeats the inventory ID.
                newSlab.StorageID = "Template";
                newSlab.Supplier = "Template";
                newSlab.SourceID = inventoryID;
                newSlab.OriginalInventoryDate = DateTime.Now; //we can leave null, insert will use getdate to come up with value thru auditing or something. 
                newSlab.LastInventoryDate = DateTime.Now; //we can leave null, insert will use getdate to come up with value thru auditing or something. 
            }

            //costAmount is nullable
            newSlab.DefectSize = 0; //THIS IS IN POINTS, NOT REAL SIZE!
            // Every new slab starts with a nominal 30 mm thickness, zero defect values and no
            // artificial sizes.
            newSlab.Thickness = new Unit.Millimeter(30); //NOMINAL thickness
            newSlab.DefectRadius = 0; //THIS IS IN POINTS, NOT REAL SIZE!
            // The usable L starts at (50, 50) with the requested width and length. The blank
            // bitmap made below takes its pixel width and height from this L's first corner.
            newSlab.UsableL = new BasicL2D(new BasicPoint(50, 50), new BasicVector(width, length));
            newSlab.FractionRequired = 0;
            newSlab.ArtificialLength = false; //nullable anyway
            newSlab.ArtificialWidth = false; //nullable anyway
            newSlab.ArtificialThickness = false; //nullable anyway
            #endregion

            string view = "";
            if (nonInventory)
            {
                view = "TemplateView";
            }
            else
                view = "MasterSlabView";

            // AddSlab inserts through the chosen view and returns the wrapper. When it returns
            // null, no bitmap or trace is set and null is returned.
            DBSlab slab = db.AddSlab(newSlab, view);

            if(slab != null)
            {//work around NotMapped attribute because it makes insert fail
                slab.ThicknessActual = new Unit.Millimeter(0);

                // A blank white image sized from the L's first corner becomes the trimmed image.
                // The actual thickness was just set to 0 mm and both scale arguments use it.
                slab.SetBitmapAndTrace(CreateBlankBitmap(new Unit.Millimeter(newSlab.UsableL.VCorner[0].X), new Unit.Millimeter(newSlab.UsableL.VCorner[0].Y)),
                    new MillimetersPerPixel(slab.ThicknessActual, slab.ThicknessActual), new System.Drawing.PointF((float)newSlab.UsableL.X1, (float)newSlab.UsableL.X1));
            }

            return slab;
        }
        /// <summary>
        /// Returns null when the width is within 0.000001 of zero; the height is not checked.
        /// Otherwise the millimetre values are truncated to whole pixels, e.g. 1200.7 by 800.2
        /// gives a 1200 by 800 image in 24-bit BGR, filled white.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EditableBitmap CreateBlankBitmap(Unit.Millimeter width, Unit.Millimeter height)
        {
            if (FENDETOMath.NearlyEquals((decimal)width.Value, 0M))
            {
                return null;
            } //since template slabs have no thumbnails or traces or markings, we can do this. Inventory and order slabs
              //must have an alternate source for a bitmap

            EditableBitmap dummyBitmap = new EditableBitmap((int)width.Value, (int)height.Value);
            dummyBitmap.SetPixelFormat(ImagePixelFormat.Bgr24);
            dummyBitmap.Fill(System.Drawing.Color.White);

            return dummyBitmap;

        }
        /// <summary>
        /// Offset BuildTraceFromBitmap uses to choose which contour is the slab. It starts as a new
        /// BasicVector and only this class can set it.
        /// </summary>
        [NotMapped]
        public BasicVector TrimTargetShiftPixels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        } = new BasicVector();
        /// <summary>
        /// get bounds in mm - including markings
        /// </summary>
        [NotMapped]
        public BoundingBox ImageBounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        /// <summary>
        /// Traces the source's edge against a white background and passes that trace on, so the
        /// source must not be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void SetBitmapAndTrace(EditableBitmap source, MillimetersPerPixel pixelScale, System.Drawing.PointF bitmapOrigin)

        {
            SetBitmapAndTrace(source, System.Drawing.Color.White, pixelScale, source.CreateEdgeTrace(System.Drawing.Color.White, 4), bitmapOrigin);
        }
        // This method lets us provide an external matrix AND recalculated usable area
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBitmapAndTrace(EditableBitmap source, System.Drawing.Color backgroundColor, MillimetersPerPixel pixelSize, List<List<Point>> bitmapTrace, System.Drawing.PointF bitmapOrigin)
        {

            // Only the source, background and trace reach GetTrimmedBitmap. The trimmed origin it
            // reports is dropped here and can still be read through TrimmedMinx and TrimmedMiny.
            TrimmedBitmap = GetTrimmedBitmap(source, backgroundColor, bitmapTrace, out Point trimmedOrigin); //don't reload the trimtargetshiftpixels

            DeferredThumbnailBitmap.Clear();//THIS IS CRITICAL to save a new trimmed bitmap into the thumbnail

        }
     
        public int TrimmedMinx
        { [MethodImpl(MethodImplOptions.NoInlining)]
            get { return trimmedMinx; }
            }
        public int TrimmedMiny
        { [MethodImpl(MethodImplOptions.NoInlining)]
        get { return trimmedMiny; }
        }
        // Trace and bitmap trim will align to integer boundary if the slab is non-rectangular, we need to move the origin when copying in to the user image
     
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected EditableBitmap GetTrimmedBitmap(EditableBitmap source, System.Drawing.Color backgroundColor, List<List<Point>> bitmapTrace, out Point bitmapOrigin)
        {

            // Works on a clone, so the source image is left as it is. TrimByBounds cuts the clone
            // to the trace and records how far it moved as TrimmingMinx and TrimmingMiny. Those
            // values are kept in trimmedMinx and trimmedMiny for CalcArea and for the partial-res
            // lookup below.
            EditableBitmap pBitmap = source.Clone();
            pBitmap.TrimByBounds(bitmapTrace, backgroundColor, 20); //don't add extra pixels for cube corner clearance here.. we do that later on for purposes of navigation		

            trimmedMinx = pBitmap.TrimmingMinx;//always zero if we don't trim at a higher resolution than the eventual UI input
            trimmedMiny = pBitmap.TrimmingMiny;

            bitmapOrigin = new Point(pBitmap.TrimmingMinx, pBitmap.TrimmingMiny);
            // With PartialResTracingEnabled set to '1', the ratio of the two pixel widths decides
            // whether to trace the partial-res image. For example, 0.5 mm and 0.25 mm give 2.0,
            // which is outside 0.92 to 1.12, so a contour is built; 0.5 and 0.5 give 1.0 and skip
            // it. Any other setting value returns the trimmed clone unchanged.
            if (Database.GetSetting("PartialResTracingEnabled") == "1")//throw up our PartialRes
            {
                double density = PixelSize.WidthMillimeters / PartialResPixelSize.WidthMillimeters;

                if ((density <= .92 || density >= 1.12) && BitmapWidth >= 4 && BitmapHeight >= 4)
                { //cheap way to reduce the number of possible tracings. 4 is because we reduce by 4x for tracing and bilinear even at a density of 1. Anything lower and we don't really have anything to trace
                    // Partial-res coordinates are a quarter of the full ones, using integer
                    // division: a trim offset of 41 pixels and a width of 803 become 10 and 200.
                    EditableBitmap dummyBitmap = PartialRes.Clone(TrimmedMinx / 4, TrimmedMiny / 4, pBitmap.Width / 4, pBitmap.Height / 4);

                    // Only the first contour BuildFromBitmap returns is used, so the call needs at
                    // least one contour.
                    Contour cnt = Contour.BuildFromBitmap((double)(TrimmedMinx / 4), (double)(TrimmedMiny / 4), dummyBitmap
                        , FenreLor.Contour.AlignToPixelCenters.None, backgroundColor, 1)[0];
                    // The partial-res contour is kept in TracedContours and drawn onto the clone
                    // in a random light colour.
                    this.TracedContours.Add(cnt);
                    pBitmap.DrawTrace(this.BuildTrace(pBitmap.Height, PixelSize, cnt.ConvertTo()), GarviZo.RGB.RandomLightColor(), 0x8001);
                    GarteLio.Control.MainWindow.logMessage("Local PartialRes Trace Built. # of vertices: " + cnt.Count.ToString());
                }
                else if (TracedContours.Count == 0)
                {
                    // Reached when the ratio is inside the band or the bitmap is under 4 pixels.
                    // The area outside Trace is filled only while no contours have been traced
                    // yet.
                    pBitmap.FillOutside(Trace);
                }
            }
            return pBitmap;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<List<BasicPoint>> BuildTrace(int ysize, MillimetersPerPixel pixelSize, List<List<System.Drawing.Point>> bitmapTrace)
        {
            // Uses the first point of the first trace list as the origin, e.g. a trace starting at
            // pixel (12, 7) is converted relative to (12, 7). The trace must hold at least one
            // list with at least one point.
            return BuildTrace(ysize, pixelSize, bitmapTrace, new System.Drawing.PointF((float)bitmapTrace[0][0].X, (float)bitmapTrace[0][0].Y));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        public List<List<BasicPoint>> BuildTrace(int ysize, MillimetersPerPixel pixelSize, List<List<System.Drawing.Point>> bitmapTrace, System.Drawing.PointF bitmapOrigin)
        {
            return Contour.ConvertMilHor.ConvertToMillimeters(bitmapTrace, pixelSize, bitmapOrigin);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyBitmapDimensions(EditableBitmap bitmap, Unit.Millimeter width, Unit.Millimeter length)
        {
            // Does nothing without an expanding state. Otherwise the inventory ID and pixel size
            // come from the bitmap and the millimetre sizes become metres, e.g. 3200 mm gives 3.2
            // m. The usable L is recalculated only after loading has finished.
            if (ExpandingState == null)
            {
                return;
            }
            InventoryID = bitmap.InventoryID;
            Width = new Unit.Meter(width.Millimeters / 1000);
            Length = new Unit.Meter(length.Millimeters / 1000);
            PixelSize = bitmap.DeterminePixelSize();

            if (ExpandingState == null || ExpandingState.IsBusy) //don't calculate usable when we're expanding b/c properties aren't loaded yet
                                                                 //if we load slab w/o a bitmap (like when first inserted), we have a usable L in the db already
            {
                return;
            }

            // Without a trace, an edge trace of the current trimmed image is built, and
            // SetBitmapAndTrace trims that image again with it.
            if (Trace == null || Trace.Count == 0)
            {
                List<List<System.Drawing.Point>> bitmapTrace = TrimmedBitmap.CreateEdgeTrace(TrimmedBitmap.DefaultBackgroundColor, 4);
                //we don't have a trace yet
                SetBitmapAndTrace(TrimmedBitmap, TrimmedBitmap.DefaultBackgroundColor, bitmap.DeterminePixelSize(),
                    bitmapTrace, new System.Drawing.PointF(0F, 0F));
            }

            // CalcArea runs here and also shrinks Width and Length by the trim margins, so it has
            // to come after the two assignments above.
            UsableAreaL = new BasicL2D(Trace, PixelSize, PixelSize.WidthMillimeters / 4, CalcArea().Value);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDatabasePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Relays four property names from the database's shared objects as this slab's own
            // changes and ignores every other name.
            switch (e.PropertyName)
            {
                case "MarkupAvailable":
                    OnPropertyChanged("MarkupAvailable");
                    break;
                case "MarkupBitmap":
                    OnPropertyChanged("MarkupBitmap");
                    break;
                case "Thumbnail":
                    OnPropertyChanged("Thumbnail");
                    break;
                case "TrimmedBitmap":
                    OnPropertyChanged("TrimmedBitmap");
                    break;
                default:
                    break;
            }
        }

        // Track whether Dispose has been called.
        private bool disposed = false;
        [MethodImpl(MethodImplOptions.NoInlining)]
        // Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        public bool Disposed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return disposed; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            // Runs once: the disposed flag makes later calls return at once.
            if (disposed)
                return;

            // Managed cleanup runs only when called from Dispose(). It includes
            // RemoveInvalidDataFiles, which deletes Slabtributes.json, so disposing a slab removes
            // its slabtribute file from disk along with the leftover image copies and .SLAB/.NET
            // files.
            if (disposing)
            {
                // Stops relaying the database's shared property changes to this slab before the
                // slab's own shared objects are disposed.
                Database.SSO.PropertyChanged -= OnDatabasePropertyChanged;
                SSO.Dispose();
                // Release master slab components
                this.RemoveInvalidDataFiles();
                
                // The preloader fields are set to null after disposal. Code reading them later has
                // to allow for null, as UnloadDeferredData and DeferredTrimmedBitmap do with '?.'.
                deferredMarkupBitmap.Dispose();
                deferredMarkupBitmap = null;

                deferredTrimmedBitmap.Dispose();
                deferredTrimmedBitmap = null;
                deferredSlabtributes.Dispose();
                deferredSlabtributes = null;
            }

            disposed = true;
        }


        /// <summary>
        /// Usable length in metres, kept outside the row. The setter raises a change only when
        /// Equals says the new value differs, which is the pattern most NotMapped properties below
        /// follow.
        /// </summary>
        [NotMapped]
        public Unit.Meter Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableLength, value))
                    return;
                usableLength = value;
                PropertyHasChanged("Length", value);
            }
        }

        [NotMapped]
        public Unit.Meter Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableWidth, value))
                    return;
                usableWidth = value;
                PropertyHasChanged("Width", value);
            }
        }

        [NotMapped]
        public string NominalLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nominalLength;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(nominalLength, value))
                    return;
                nominalLength = value;
                
                PropertyHasChanged("NominalLength", value);
            }
        }

        [NotMapped]
        public string NominalWidth

        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nominalWidth;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(nominalWidth, value))
                    return;
                nominalWidth = value;
                
                PropertyHasChanged("NominalWidth", value);
            }
        }

        [NotMapped]
        public Unit.Millimeter Thickness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return thickness;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(thickness, value))
                    return;
                thickness = value;
                
                PropertyHasChanged("Thickness", value);
            }
        }
        [NotMapped]
        public Unit.Millimeter ThicknessActual
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return thicknessActual;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(thicknessActual, value))
                    return;
                thicknessActual = value;
                
                PropertyHasChanged("ThicknessActual", value);
            }
        }

        [NotMapped]
        public UnitArea<Unit.Meter> Area
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return area;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(area, value))
                    return;
                area = value;
                
                PropertyHasChanged("Area", value);
            }
        }

        /// <summary>
        /// Millimetres per pixel of the trimmed image. Trace conversion, area, the pixel
        /// coordinates SaveTrace writes and RestoreTrace's reading all depend on it, so a different
        /// value at restore gives different millimetre points.
        /// </summary>
        [NotMapped]
        public MillimetersPerPixel PixelSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pixelSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(pixelSize, value))
                    return;
                pixelSize = value;

                PropertyHasChanged("PixelSize", value);
            }
        }

        [NotMapped]
        public MillimetersPerPixel PartialResPixelSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return partialResPixelSize;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(partialResPixelSize, value))
                    return;
                partialResPixelSize = value;

                PropertyHasChanged("PartialResPixelSize", value);
            }
        }

        /// <summary>
        /// Checksum that Authenticate stores from GetSlabtributeAuthentication. A value of zero
        /// passes IsAuthentic's file check.
        /// </summary>
        [NotMapped]
        public ulong AuthenticDigitalSlab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return authenticDigitalSlab;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(authenticDigitalSlab, value))
                    return;
                authenticDigitalSlab = value;
                PropertyHasChanged("AuthenticDigitalSlab", value);
            }
        }
        [NotMapped]
        public BasicPoint Origin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return origin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(origin, value))
                    return;
                origin = value;
                
                PropertyHasChanged("Origin", value);
            }
        }
        /// <summary>
        /// Raises a change only for a new reference. SetUsableAreasInPixels edits the existing L in
        /// place through the field, so that path raises no event.
        /// </summary>
        [NotMapped]
        public BasicL2D UsableAreaL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableAreaL;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableAreaL, value))
                    return;
                usableAreaL = value;
                PropertyHasChanged("UsableAreaL", value);
            }
        }

        [NotMapped]
        public Unit.Millimeter UsableA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableA;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableA, value))
                    return;
                usableA = value;
                
                PropertyHasChanged("UsableA", value);
            }
        }

        [NotMapped]
        public Unit.Millimeter UsableB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableB;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableB, value))
                    return;
                usableB = value;
                
                PropertyHasChanged("UsableB", value);
            }
        }

        [NotMapped]
        public Unit.Millimeter UsableC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableC;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableC, value))
                    return;
                usableC = value;
                
                PropertyHasChanged("UsableC", value);
            }
        }

        [NotMapped]
        public Unit.Millimeter UsableD
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableD;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableD, value))
                    return;
                usableD = value;
                
                PropertyHasChanged("UsableD", value);
            }
        }

        [NotMapped]
        public Unit.Millimeter UsableX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableX;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableX, value))
                    return;
                usableX = value;
                
                PropertyHasChanged("UsableX", value);
            }
        }

        [NotMapped]
        public Unit.Millimeter UsableY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableY, value))
                    return;
                usableY = value;

                PropertyHasChanged("UsableY", value);
            }
        }

        [NotMapped]
        public Angle UsableRotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return usableRotation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(usableRotation, value))
                    return;
                usableRotation = value;
               
                PropertyHasChanged("UsableRotation", value);
            }
        }

        private GarteLio.Slab.SaveStatusList saveStatus;

        [NotMapped]
        public GarteLio.Slab.SaveStatusList SaveStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return saveStatus;
            }
            // Has no equality check: each assignment raises the change, and each OrderChanged
            // assignment posts the status message again.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                saveStatus = value;
                if (value == GarteLio.Slab.SaveStatusList.OrderChanged) //after recutting, we cn get multiple order changed messages in the status bar. 
                {
                    MainWindow.SetStatusMessage("Order changed...");
                }
                PropertyHasChanged("SaveStatus", value);
            }
        }

        /// <summary>
        /// Always true for this class.
        /// </summary>
        public bool HasCustomChanges
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True only for subclasses whose GetStoragePathExtraData returns a non-empty segment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool HasStoragePathExtraData()
        {
            return StoragePathExtraData.Length > 0;
        }

        /// <summary>
        /// Subclasses override this to add a path segment between FileLocation and each file name.
        /// The base keeps the files directly under FileLocation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string GetStoragePathExtraData()
        {
            return ""; // Default for a master slab
        }

        public string StoragePathExtraData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetStoragePathExtraData();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFileLocation()
        {
            return Database.GetSetting("FileLocation");
        }

        public bool MarkupAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Tests for SlabMarkup.bmp combined with FileLocation alone, without
                // StoragePathExtraData, and checks the disk on every read.
                return File.Exists(FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), string.Format("SlabMarkup{0}", ".bmp")));
            }
        }

        public string Title
        { [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The ?? binds more loosely than +, so with no inventory ID the whole
                // concatenation is returned. For example, source 'S1' and template 2 give 'S1.2.'
                // plus a new GUID, and that GUID is different on every read.
                return InventoryID ?? SourceID + "." + Template + "." + Guid.NewGuid();
            }
        } //use guid as default because internalload blows up when InternalFile is null

        [NotMapped]
        public FileHelper FileHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fileHelper;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(fileHelper, value))
                    return;
                fileHelper = value;

                PropertyHasChanged("FileHelper", value);
            }
        }

        [NotMapped]
        public GallevanDBDataContext Database
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return database;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Raises the change on every assignment, without comparing.
                database = value;

                PropertyHasChanged("Database", value);
            }
        }
        // C# 3.0 - 4.0 doesn't support dynamic properties in a ExpandoObject-like object, but we need to add getters here to avoid the stupid slabtribute cast inspection behavior that gets activated when a member isn't found, how do we access any slabtributes as members if they don't follow all of our known properties?

        // also have to know if the member exists first, see can-cast pattern
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Store keys resolve first. Names containing SlabtributeResult fall back to the
            // stripped name, and anything else goes to the base lookup.
            if (BackingStore.ContainsKey(binder.Name))
            {
                result = GetProperty<dynamic>(binder.Name);
                return true;
            }

            // this handles SlabtributeDefinitions.Tolerance->Slabtributes.Tolerance for template and inventory environments
            else if (binder.Name.Contains("SlabtributeResult"))
            {
                // The prefix length is removed whether or not the name starts with it, e.g.
                // 'SlabtributeResultTolerance' reads the 'Tolerance' value.
                GetSignificantSlabtributePropertyName(binder.Name, out string v, out string n);
                result = GetProperty<dynamic>(v);
                Console.WriteLine(String.Format("Workaround: Getting '{0}' as '{1}'.", v, n));
                return true;
            }
            else
                return base.TryGetMember(binder, out result);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void GetSignificantSlabtributePropertyName(string memberName, out string propertyName, out string originalName)
        {
            originalName = memberName;
            // Cuts as many leading characters as the SlabtributeResult type name has.
            propertyName = originalName.Remove(0, typeof(SlabtributeResult).Name.Length);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        protected override T GetProperty<T>([CallerMemberName] string name = null)
        {
            // Once the slabtributes are loaded this is a plain store read. Before that, a null
            // value starts RestoreSlabtributes and then reads again, so the first null read of any
            // field loads all of them.
            if (SlabtributesLoaded)
                return base.GetProperty<T>(name);
            else //try and get the property, if we have to retrieve slabtributes, set up a callback to repopulate once the are loaded.
            {
                T value = base.GetProperty<T>(name);
                // Each read of Supplier before loading disposes and clears the cached combined
                // slab-and-markup bitmap.
                if (name == "Supplier")
                {
                    CombinedSlabAndMarkupBitmap.Dispose();
                    CombinedSlabAndMarkupBitmap = null;
                }
                if (value == null) //undefined
                {
                    //Load assumes other properties exist, and will crash during initialization (like color average) so this flag handles this
                    updateAsBeingLoaded = true;
                    RestoreSlabtributes();
                    int i = 0;
                    // updateAsBeingLoaded is static, so every slab shares it, and
                    // RestoreSlabtributes clears it in its finally. After the call on this thread
                    // the loop therefore ends at once and only spins while another thread has set
                    // the flag again. After about 1000 one-millisecond sleeps the file is
                    // validated and a full reload is forced, and that repeats on each later pass
                    // while the flag stays set.
                    while (updateAsBeingLoaded)
                    {
                        if (i++ > 1000)//indicator we are stuck
                        {
                            ValidateSlabtributesFile();
                            slabtributesLoaded = false; //force a pull since the background thread probably died
                            RestoreSlabtributes();
                        }
                        Thread.Sleep(1);
                    }
                    return base.GetProperty<T>(name);
                }
                else
                    return value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateSlabtributesFile()
        {
            // Deletes Slabtributes.json when it belongs to another order or inventory ID, or when
            // one of its definitions is unknown or differs from the loaded ones, and returns at
            // the first mismatch. The file must exist, or the assertion throws
            // InvalidOperationException.
            string filename = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("Slabtributes.json"));
            ExceptionAssertion.Assert(() => { return File.Exists(filename); }, "ObtaNor.DBSlab.SaveJSON", "file doesn't exist");

            string s = File.ReadAllText(filename);

            JObject result = (JObject)JsonConvert.DeserializeObject(s);

            // Compared against the stored JobID. This GetProperty call reads the store directly
            // only because RestoreSlabtributes marks the slab as loaded before validating.
            if (result["ManufacturingOrderID"].Value<string>() != GetProperty<dynamic>("JobID"))
            {
                    RemoveInvalidSlabtributesFile();
                    return;
            }

            if (result["InventoryID"].Value<string>() != InventoryID)
            {
                    RemoveInvalidSlabtributesFile();
                    return;
            }

            foreach (JToken o in result["Definitions"])
            {
                //pretty sure we only need to check on count, but this is better
                SlabtributeDefinition definition = slabtributeDefs.Where(a => a.Name == o["Name"].Value<string>()).FirstOrDefault();
                // A definition name in the file that the slab does not have counts as a mismatch.
                // A slab definition that is missing from the file is not checked.
                if (definition == null)
                {
                    RemoveInvalidSlabtributesFile();
                    return;
                }
                // All five definition fields must match the file's strings exactly, with null
                // equal only to null.
                if (definition.Author != (string)o["Author"] || definition.Mode != (string)o["Mode"] || definition.MinVersion != (string)o["MinVersion"] || definition.SDK != (string)o["SDK"] || definition.TypeName != (string)o["TypeName"])
                {
                        RemoveInvalidSlabtributesFile();
                        return;
                }
            }
            // Reached only when every check passed; the older image copies are then removed.
            RemoveInvalidInventoryImageFiles();
        }

        // DO NOT DISCARD THIS OTHER WISE WE WILL HAVE TO REDO THIS FOR OTHER TYPES OF JSON SERIALIZATION!!!
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool TrySetMember(string name, object value)
        {
            // Changes made before the slabtributes are loaded do not mark them for saving. The
            // result is the base class's.
            if (SlabtributesLoaded) //only track changes in quantities after the parameters are loaded
            {
                SlabtributeState = VendorProduct.SlabtributeStates.NeedSave;
            }
            if (!base.TrySetMember(name, value))
            {
                return false;
            }
            return true;
        }

        public bool SlabtributesLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return slabtributesLoaded; }
        }

        private VendorProduct.SlabtributeStates slabtributeState;

        [NotMapped]
        public VendorProduct.SlabtributeStates SlabtributeState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return slabtributeState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(slabtributeState, value))
                    return;
                slabtributeState = value;
                
                PropertyHasChanged("SlabtributeState", value);
            }
        }

        [NotMapped]
        public string StorageID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return GetProperty<dynamic>("StorageID") as string;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Skips SetProperty when the stored value already equals the new one. This read
                // can itself start a slabtribute load.
                if (Equals(GetProperty<dynamic>("StorageID"), value))
                    return;
                SetProperty(value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubmitDatabaseChanges()
        {
            Database.SubmitChanges();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetThumbnailBitmap(System.Drawing.Bitmap bitmap)
        {
            DeferredThumbnailBitmap.Bitmap = bitmap;
            PropertyHasChanged("Thumbnail", DeferredThumbnailBitmap.Bitmap); // must fire off the property change since the nested preloader won't know.
        }
        public LazyPreload<System.Drawing.Bitmap> DeferredThumbnailBitmap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return deferredThumbnailBitmap; }

        }

        /// <summary>
        /// WPF image of the slab. RestoreThumbnail converts it to GDI+ when no fresh thumbnail can
        /// be made from a bitmap.
        /// </summary>
        [NotMapped]
        public BitmapSource Thumbnail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return thumbnail;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(thumbnail, value))
                    return;
                thumbnail = value;

                PropertyHasChanged("Thumbnail", value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetReportedBitmapSize()
        {
            return SlabMath.ConvertActualToReported(BitmapWidth, BitmapHeight);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearPartialRes()
        {
            PartialRes = null;
        }
        [NotMapped]
        public EditableBitmap PartialRes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
        public int BitmapWidth
        { [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        }

        public int BitmapHeight
        { [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        }

        public int BitmapAverageColorLevel
        { [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        }

        /// <summary>
        /// Null once Dispose has cleared the preloader. Otherwise it is the preloader's image,
        /// which asyncRebuildTrimmedBitmap reads from InventoryImage.jpg or takes from the image
        /// already held.
        /// </summary>
        public EditableBitmap DeferredTrimmedBitmap
        { [MethodImpl(MethodImplOptions.NoInlining)]
            get { return deferredTrimmedBitmap?.Bitmap; }

        }

        public bool TrimmedBitmapLoading
        { [MethodImpl(MethodImplOptions.NoInlining)]
            get;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private EditableBitmap GetCurrentTrimmedBitmap()
        {
            return TrimmedBitmap;
        }

        /// <summary>
        /// Same relay as OnDatabasePropertyChanged, for state changes of the trimmed image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTrimmedBitmapStateChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "MarkupAvailable":
                    OnPropertyChanged("MarkupAvailable");
                    break;
                case "MarkupBitmap":
                    OnPropertyChanged("MarkupBitmap");
                    break;
                case "Thumbnail":
                    OnPropertyChanged("Thumbnail");
                    break;
                case "TrimmedBitmap":
                    OnPropertyChanged("TrimmedBitmap");
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The image that tracing, saving and the thumbnail work from. GetTrimmedBitmap output
        /// arrives here through SetBitmapAndTrace, while RestoreImage assigns the field directly
        /// and raises no change.
        /// </summary>
        [NotMapped]
        public EditableBitmap TrimmedBitmap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return trimmedBitmap;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set//visibility public causes us to unintentionally bypass the deferredTrimmedBitmap accessor
            {
                if (Equals(trimmedBitmap, value))
                    return;

                trimmedBitmap = value;

                PropertyHasChanged("TrimmedBitmap", value);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditableBitmap BuildCombinedSlabAndMarkup()
        {
            // Takes the preloaded trimmed image. CombineImageAndMask only compares the markup size
            // with it and leaves the source unchanged. Returns null with no image; otherwise
            // returns the image, rotated when the flag below is set.
            EditableBitmap source = DeferredTrimmedBitmap;
            if (DeferredTrimmedBitmap != null)
            {
                CombineImageAndMask(source, MarkupBitmap);
            }
            if (source == null)
            {
                return null;
            }

            // Reads Supplier as a SlabtributeResult. A value of 'Brazil' or '1' asks for rotation,
            // but the CombinedImageRotation270 setting must also be '1', or the flag is cleared.
            // With no Supplier value the flag keeps whatever an earlier call left in the field.
            SlabtributeResult sr = GetProperty<dynamic>("Supplier");
            if (sr != null)
            {
                if (sr.Value == "Brazil" || sr.Value?.ToString() == "1")
                {
                    bitmapRotation270 = true;
                }
                else
                    bitmapRotation270 = false;

                if (Database.GetSetting("CombinedImageRotation270") != "1")
                { //don't rotate if master slab window should not rotate combined image 270. This allows us to compare apples with apples in image comparisons.
                    bitmapRotation270 = false;
                }
            }
            if (bitmapRotation270)
            {
                // The output keeps the source's width and height. The image is first drawn
                // unrotated; the transform then turns it by -90 degrees about a shifted origin and
                // draws it again over the first copy.
                Bitmap bmap = new Bitmap(source.Width, source.Height);
                using (var bm = source.ToBitmap())
                using (var gr = Graphics.FromImage(bmap))
                {
                    gr.DrawImage(bm, 0, 0, bm.Width, bm.Height);
                    gr.TranslateTransform(bm.Width, bm.Height / 2);
                    gr.RotateTransform(-90);
                    gr.TranslateTransform(-bm.Width / 2, -bm.Height / 2);
                    gr.DrawImage(bm, new System.Drawing.Point(0, -bm.Height / 2));
                }
                source = new EditableBitmap(bmap);
            }
            return source;
        }
        public LazyPreload<EditableBitmap> DeferredMarkupBitmap
        { [MethodImpl(MethodImplOptions.NoInlining)]
            get { return deferredMarkupBitmap; }

        }

        /// <summary>
        /// Optional markup image. Null means there is none, and Save then skips the markup file.
        /// </summary>
        [NotMapped]
        public EditableBitmap MarkupBitmap
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return markupBitmap;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(markupBitmap, value))
                    return;
                markupBitmap = value;
                
                PropertyHasChanged("MarkupBitmap", value);
            }
        }
        [NotMapped]
        public List<TargetGeometry> LocationMarks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return locationMarks;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(locationMarks, value))
                    return;
                locationMarks = value;
                PropertyHasChanged("LocationMarks", value);
            }
        }

        /// <summary>
        /// Outline lists in millimetres. List 0 is what the save, restore, contour and usable-area
        /// code read, and SaveTrace stores only that list as the pre-cut trace.
        /// </summary>
        [NotMapped]
        public List<List<BasicPoint>> Trace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return trace;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(trace, value))
                {
                    return;
                }
                trace = value;
                PropertyHasChanged("Trace", value);
            }
        }
        /// <summary>
        /// Unusable regions in millimetres, each its own point list. Only regions overlapping the
        /// outline reach TracedContours.
        /// </summary>
        [NotMapped]
        public List<List<BasicPoint>> TraceUnusableAreas
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return traceUnusableAreas;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(traceUnusableAreas, value))
                {
                    return;
                }
                traceUnusableAreas = value;
                PropertyHasChanged("TraceUnusableAreas", value);
            }
        }
        /// <summary>
        /// Name of the view the slab goes through. SelfDestruct removes through it, and
        /// authentication adds the JobID when it is not MasterSlabView.
        /// </summary>
        [NotMapped]
        public string View
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return view;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(view, value))
                    return;
                view = value;
                
                PropertyHasChanged("View", value);
            }
        }


        /// <summary>
        /// Returns the same list for the slab's whole life. Callers clear and refill it in place,
        /// so a reference held elsewhere sees every rebuild.
        /// </summary>
        [NotMapped]
        public List<Contour> TracedContours
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return traceContours;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Contour> BuildTracedContours()
        {
            // Rebuilds TracedContours in pixels from Trace and TraceUnusableAreas and returns that
            // same list. With neither present it returns null before clearing, so contours from an
            // earlier build stay in the list.
            Slab slab = PocoSlab; //attributing trace and traceUnusable areas.
            if ((Trace == null || Trace.Count == 0) && (TraceUnusableAreas == null || TraceUnusableAreas.Count == 0))
            {
                return null;
            }
            TracedContours.Clear();
            if (Trace != null && Trace.Count > 0)
            {
                LocationMarks?.ForEach(a => { TracedContours.ForEach(b => { if (b.PointInContourHit(a.M3StelPoint.ConvertTo(PixelSize))) { err("Location graphics inside of slab or unusable area."); } }); });

                Contour mainTrace = new Contour(new List<Pixel<int>>());

                // Points are converted to pixels relative to the first outline point and
                // compressed before the contour is added, both here and to the Slab snapshot.
                mainTrace.AddRange(
                    Trace[0].ConvertToPixel(PixelSize, Trace[0][0]).ConvertTo()
                    );
                mainTrace.Compress();

                TracedContours.Add(mainTrace);
                slab.TracedContours.Add(mainTrace);
            }

            if (TraceUnusableAreas != null && TraceUnusableAreas.Count > 0)
            {
                foreach (List<BasicPoint> uTrace in TraceUnusableAreas)
                {
                    LocationMarks?.ForEach(a => { if (Contour.PointInContourHit(uTrace.BuildPointList(), a.M3StelPoint.ConvertTo(PixelSize))) { err("Location graphics inside of slab or unusable area."); } });

                    //contour test that there are no other contours, re: overlap b/c slabs can contain void areas where the bitmap is transparent
                    if (uTrace.ConvertTo().DoesOverlapImproved(TracedContours[0].ConvertTo()))
                    {
                        // Only areas that overlap the main contour get here. That overlap test
                        // reads TracedContours[0], which needs a non-empty Trace.
                        TracedContours.Add(new Contour(new List<Pixel<int>>()));
                        var v = new Contour(new List<Pixel<int>>()); //can't initialize while calling
                        v.AddRange(
                            uTrace.ConvertToPixel(PixelSize, Trace[0][0]).ConvertTo()
                            );
                        v.Compress();
                        slab.TracedContours.Add(v);
                        TracedContours.Add(v);
                    }
                }
            }
            // This is the TracedContours list itself, not a copy.
            return TracedContours;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected UnitArea<Unit.Meter> CalcArea()
        {
            // Can't add an area by making it too small
            if (AddArea(areaZero, new UnitArea<Unit.Millimeter>(Math.Pow(PixelSize.WidthMillimeters, 2))).Value == 0)
            {
                // The area becomes zero only when adding one pixel's area leaves zero, e.g. with a
                // pixel width of 0. With 0.5 mm pixels, 0.25e-6 m² is added and the area stays as
                // it was.
                area = areaZero;
            }
            // Each call subtracts twice the trim offset from the current Width, so calling it
            // again shrinks Width again. For example, 3.2 m with TrimmedMinx 10 and 0.5 mm pixels
            // gives 3200 - 10 = 3190 mm, and 3180 mm on the next call. Artificial sizes are left
            // alone.
            if (!ArtificialWidth)
                Width = new Unit.Meter((Width.Millimeters - TrimmedMinx * PixelSize.WidthMillimeters * 2) / 1000);
            if (!ArtificialLength)
                Length = new Unit.Meter((Length.Millimeters - TrimmedMiny * PixelSize.HeightMillimeters * 2) / 1000);
            return area;
        }

        /// <summary>
        /// The sum of an area in square metres and one in square millimetres, in square metres.
        /// </summary>
        private static UnitArea<Unit.Meter> AddArea(UnitArea<Unit.Meter> a, UnitArea<Unit.Millimeter> b)
        {
            // e.g. 2 m² plus 500000 mm² gives 2 + 0.5 = 2.5 m².
            return new UnitArea<Unit.Meter>(a.Value + b.Value / 1e6);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void CalcAverageColor()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecalculateUsableArea()
        {
            // Runs CalcArea again, including its Width and Length trimming; the area it returns is
            // discarded.
            CalcArea();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Drawing.Point[] ReduceToPoints(List<BasicPoint> points, int targetCount)
        {
            // Thins the polygon to about targetCount vertices and turns the rest into drawing
            // points.
            List<BasicPoint> reduced = points.ReduceVerticesZhang(targetCount);

            return reduced.Select(c => c.ToPoint()).ToArray();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void SetUsableAreasInPixels(BasicL2D l2d)//This method updates the slab area rectangle based on user input
        {
            //test for null because old stuff in DB
            if (usableAreaL == null) // if the variable was null, we want to create a new L2D, test against null first
            {
                // A missing L is first built from the trace. In either case only the corner from
                // l2d is copied, and SaveL2D then stores the L in the row.
                usableAreaL = new BasicL2D(Trace, PixelSize, PixelSize.WidthMillimeters / 4, CalcArea().Value);
                usableAreaL.VCorner = l2d.VCorner;
            }
            usableAreaL.VCorner = l2d.VCorner;
            SaveL2D();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicL2D GetUsableAreasInPixels()
        {
            return UsableAreaL;
        }
        #region "slab support"
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DBSlab Clone(Guid clonedID)
        {
            // MemberwiseClone is shallow: bitmaps, lists, preloaders and the database are shared
            // with the original, and only SlabID is set afresh.
            DBSlab s = (DBSlab)MemberwiseClone();
            s.SlabID = clonedID;
            return s;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void UnloadDeferredData()
        {
            // Clears only the preloaders that already hold data and skips null ones.
            if (DeferredThumbnailBitmap?.IsPreloaded == true) //null during user creation
            {
                DeferredThumbnailBitmap.Clear();
            }
            if (deferredTrimmedBitmap?.IsPreloaded == true) //may not be generatable from scratch, so exclude
            {
                deferredTrimmedBitmap.Clear();
            }

            if (deferredMarkupBitmap?.IsPreloaded == true) //null during user creation
            {
                deferredMarkupBitmap.Clear();
            }
        }
        //only use this if user is creating and wants to destroy
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SelfDestruct(bool dispose)
        {
            // True only when RemoveSlab returns exactly 1 for the slab's current View.
            return SelfDestruct(dispose, View) == 1; //ensure no validation or other things are keeping us from deleting db record in Remove()
        }

        // only use this as a last resort, it will just destroy your files on disk
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SelfDestruct(bool dispose, string view="MasterSlabView")
        {
            // Make sure correct image was removed
            if (Database.GetSetting("ImageEditor_ImagePath").Contains(InventoryID) || Database.GetSetting("ImageEditor_ImagePath") == SlabID.ToString())
            {
                // The image editor is cleared and unloaded when its path contains this inventory
                // ID or equals the slab ID, before the row goes.
                Database.SetSetting("ImageEditor_ImagePath", "");
                Database.ImageEditor().UnloadImage();
            }

            // The dispose flag only ends up in this SaveErrors text. Slabtributes marked NeedSave
            // are saved and deferred data is unloaded before RemoveSlab deletes the row.
            SaveErrors = "Self destruction: " + dispose.ToString();
            GarteLio.Control.MainWindow.logMessage("Dumped " + InventoryID + "." + SlabID.ToString());
            SaveSlabtributes();

            // defer this to inventory removal
            UnloadDeferredData();
            return Database.RemoveSlab(this, view);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void RemoveDataFiles()
        {
            // Inventory Slabs are only soft deleted, make sure we can properly delete the files. 
        }

        /// <summary>
        /// Creates an empty remnant slab.
        /// </summary>
        /// <param name="remnantIndex"></param>
        /// <returns>Does not connect the new remnant to the table, or assign it to its contractor. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DBSlab CreateRemnantBase(int remnantIndex)
        {
            // Returns a wrapper around an empty Slab on the same database; remnantIndex plays no
            // part.
            return new DBSlab(Database, new Slab());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteRemnants()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save(bool justSlabtributes, IProgress<uint> iProgressHandler)
        {
            // A second save while one is running throws. InternalState is busy from Enter until
            // Exit.
            if (InternalState.IsBusy == true)
            {
                throw new ApplicationException();
            }

            // Exit needs the key Enter returns. SaveErrors starts empty so every step below can
            // append to it.
            background_worker_state_key =
            InternalState.Enter(justSlabtributes ? "Save Slabtributes" : "Save Slab", SlabID.ToString());
            SaveErrors = null;
            bool status = false;
            bool anyFailed = false;
            // The row is written first. If that fails, no slabtributes or files are written and
            // status stays false.
            if (!SaveSlab())
            {
                GarteLio.Control.MainWindow.logMessage("s!Error saving master slab associated data.");
            }
            else
            {
                // A slabtribute failure does not stop the file save, but it still makes the method
                // return false.
                if (!SaveSlabtributes())
                {
                    anyFailed = true;
                }
                // With justSlabtributes, a good row and a failed slabtribute save give status true
                // and anyFailed true, so the method still logs the failure and returns false.
                if (justSlabtributes)
                {
                    status = true;
                }
                else
                {
                    if (iProgressHandler != null)
                    {
                        iProgressHandler.Report(4);
                    }

                    status = saveSlabFiles();
                    if (status)
                    {
                        // The status text goes to the public expansion state when there is one;
                        // see InternalState.
                        InternalState.ExpandingState.State = "Saving complete";
                    }
                }
            }

            if (!status)
            {
                InternalState.ExpandingState.State = "Saving failed";
            }

            InternalState.Exit(background_worker_state_key);

            // Any failure is written to the event log under the current user with the collected
            // SaveErrors, and shown in a message box.
            if (status == false || anyFailed == true)
            {
                Database.GallevanEventLog.Insert(new EventLogEntry() { User = SecurityService.CurrentAppTypeSignedInUser.UserName, Description = "Save failure" + SaveErrors });
                MessageBox.Show("Error saving. ", "Error");
                return false;
            }
            return true;

            // Files are written in a fixed order: image, optional markup, partial-res, trace,
            // location marks, thumbnail. The first required step to fail ends the save with false,
            // while the partial-res and thumbnail results are ignored.
            bool saveSlabFiles()
            {
                if (!SaveImage())
                {
                    GarteLio.Control.MainWindow.logMessage("s!Error saving master slab bitmap at TrimmedBitmap.");
                    return false;
                }
                if (MarkupBitmap != null)
                {//markup file is optional..
                    if (!SaveMarkupImage())
                    {
                        GarteLio.Control.MainWindow.logMessage("s!Error saving master slab markup bitmap.");
                        return false;
                    }
                }

                // PartialRes can be recalculated - saving it is an accelerator only, so we don't check the return value.
                SavePartialRes();

                if (!SaveTrace())
                {
                    GarteLio.Control.MainWindow.logMessage("s!Error saving master slab clip trace.");
                    return false;
                }
                success();

                // SaveLocationMarks sets the hasLocationMarks slabtribute, which marks the
                // slabtributes NeedSave again after they were saved above. That value therefore
                // reaches Slabtributes.json only on a later save.
                if (!SaveLocationMarks())
                {
                    GarteLio.Control.MainWindow.logMessage("s!Error saving master slab location marks list.");
                    return false;
                }

                success();

                // inventory slabs that are not stored have no thumbnail, so a failure here is not fatal
                SaveThumbnail();

                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal bool SaveImage()
        {
            // Writes InventoryImage.jpg from the preloaded trimmed image. With no image it
            // succeeds without writing, and any exception is appended to SaveErrors.
            GarteLio.Control.MainWindow.logMessage("Attempting to save Slab bitmap image...");
            bool status = false;

            try
            {

                ulong checksum;
                
                if (DeferredTrimmedBitmap != null)
                {
                    string filename = fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("InventoryImage.jpg"));
                    EditableBitmap img = DeferredTrimmedBitmap;

                    // SaveImageJpgPng chooses JPEG because the name ends in .jpg.
                    status = SaveImageJpgPng(filename, img, out checksum);
                }
                else
                {
                    status = true;
                }
            }
            catch (Exception eSaveImage)
            {
                SaveErrors += eSaveImage.ToString();

                status = false;
            }
            if (status)
            {
                GarteLio.Control.MainWindow.logMessage("Bitmap save success.");
            }
            else
            {
                GarteLio.Control.MainWindow.logMessage("Bitmap save failed.");
            }
            // Older .png and .bmp copies are removed only when a .jpg now exists, whatever the
            // outcome of this save.
            RemoveInvalidInventoryImageFiles();
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal bool SaveMarkupImage()
        {
            bool status = false;

            try
            {
                // The .bmp copy is deleted before the new .jpg is written.
                FileHelper.DeleteFile(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.bmp"));

                if (MarkupBitmap != null)
                {
                    status = SaveImageJpgPng(
                        fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.jpg")), MarkupBitmap, out ulong markupChecksum);
                }
                else
                {
                    // File.Delete does not throw for a missing file, so any of these four names
                    // may be absent.
                    File.Delete(fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.bmp")));
                    File.Delete(fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.png")));
                    File.Delete(fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.jpg")));
                    File.Delete(fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.db")));
                    status = true;
                }
            }
            catch (Exception eSaveMarkupImage)
            {
                SaveErrors += eSaveMarkupImage.ToString();
                status = false;
            }

            if (status)
            {
                GarteLio.Control.MainWindow.logMessage("Markup Bitmap save success." + SlabID.ToString());
            }
            else
            {
                GarteLio.Control.MainWindow.logMessage("Bitmap save fail.");
            }
            RemoveInvalidInventoryImageFiles();
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal bool SavePartialRes()
        {
            bool status = false;

            try
            {
                EditableBitmap deferredPartialRes = DeferredPartialRes; // This cancels any pending resize operations that might need data fields we are going remove

                // The partial-res image is optional: with none the step succeeds, and Save ignores
                // this result in any case.
                if (deferredPartialRes != null)
                {
                    string filename = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("PartialRes.png"));

                    status = SaveImageJpgPng(filename, deferredPartialRes, out ulong checksum);


                }
                else
                {
                    status = true;
                }
            }
            catch (Exception eSavePartialRes)
            {
                SaveErrors += eSavePartialRes.ToString();
                status = false;
            }

            if (status)
            {
                GarteLio.Control.MainWindow.logMessage("PartialRes Bitmap save success." + SlabID.ToString());
            }
            else
            {
                GarteLio.Control.MainWindow.logMessage("PartialRes Bitmap save fail.");
            }
            RemoveInvalidInventoryImageFiles();
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal bool SaveTrace()
        {
            bool status = false;
            try
            {
                // TracedContours is rebuilt first. With no contours the json file is deleted and
                // the save counts as done.
                BuildTracedContours();
                if (TracedContours.Count == 0)
                {
                    try
                    {
                        File.Delete(fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabTracing.json")));
                    }
                    catch (FileNotFoundException)
                    { }// file already gone so nothing to remove

                    return true;
                }
                {
                    string jsonPath = fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabTracing.json"));
                        JsonSerializerSettings settings = new JsonSerializerSettings();
                        settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
                        settings.TypeNameHandling = TypeNameHandling.Auto;
                        // The order and inventory ID fields stay null. The readers treat null as
                        // 'do not check'.
                        JsonDataContainer container = new JsonDataContainer();
                        container.storedPreCutTrace = new List<Point>();

                    // Only the outline, Trace[0], is stored, each point divided by the pixel size
                    // and truncated. For example, 100.7 mm at 0.5 mm per pixel is stored as 201,
                    // and RestoreTrace reads it back as 100.5 mm.
                    foreach (BasicPoint point in Trace[0])
                    {
                        container.storedPreCutTrace.Add(new Point((int)(point.X / PixelSize.WidthMillimeters), (int)(point.Y / PixelSize.HeightMillimeters)));
                    }
                    // Every pixel list the conversion returns for an area is added as its own
                    // entry.
                    container.traceUnusableAreas = new List<List<Point>>();
                    if (TraceUnusableAreas != null)
                    {
                        foreach (List<BasicPoint> trace in TraceUnusableAreas)
                        {
                            foreach (List<Point> point in Contour.ConvertMilHor.ConvertToPixels(trace, PixelSize))
                            {
                                container.traceUnusableAreas.Add(point);
                            }
                        }
                    }

                    // The image size in millimetres, from its pixel counts times the pixel size.
                    container.originalWidthHeight = new BasicVector(new Unit.Millimeter(BitmapWidth * PixelSize.WidthMillimeters), new Unit.Millimeter(BitmapHeight * PixelSize.HeightMillimeters));
                    int[] partialResInfo = new int[] { 0, 0, 0 };//key,data,seed

                    container.partialResInfo = partialResInfo;
                    container.traceSections = null;
                    // FileMode.Create replaces an existing file, and FileShare.None keeps other
                    // readers out until the writer closes.
                    using (FileStream fs = new FileStream(jsonPath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, useAsync: false))
                    using (StreamWriter w = new StreamWriter(fs))
                    w.Write(JsonConvert.SerializeObject(container, Formatting.None, settings));

                    stopwatch.Reset();

                    FileHelper.GetFileWriteStream(jsonPath, out Stream stream);
                    ulong checksum;
                    using (stream)
                    {
                        checksum = SHA256.ComputeHash(stream).FENDETO64();
                    }
                }
                status = true;
            }
            catch (Exception eSaveTrace)
            {
                SaveErrors += eSaveTrace.ToString();

                status = false;
            }

            if (status)
            {
                GarteLio.Control.MainWindow.logMessage("Slab trace save success." + SlabID.ToString());
            }
            else
            {
                GarteLio.Control.MainWindow.logMessage("Slab trace save fail.");
            }
            return status;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal bool SaveLocationMarks()
        {
            bool status = false;
            try
            {
                // With marks, SlabLocationMarks.json is rewritten and hasLocationMarks set to '1'.
                // Without marks, the file is deleted (a missing file is no error) and the value is
                // set to '0'. Both path variables name the same file.
                string filename = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabLocationMarks.json"));
                if (LocationMarks != null)
                {
                    string tileNameJsonPath = fileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabLocationMarks.json"));
                    JsonSerializerSettings settings = new JsonSerializerSettings();
                    settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
                    settings.TypeNameHandling = TypeNameHandling.Auto;

                    JsonLocationMark container = new JsonLocationMark();
                    container.list = new List<TargetGeometry>(LocationMarks);
                    using (FileStream fs = new FileStream(tileNameJsonPath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, useAsync: false))
                    using (StreamWriter w = new StreamWriter(fs))
                    w.Write(JsonConvert.SerializeObject(container, Formatting.None, settings));

                    stopwatch.Reset();

                    FileHelper.GetFileWriteStream(tileNameJsonPath, out Stream stream);
                    ulong checksum;
                    using (stream)
                    {
                        checksum = SHA256.ComputeHash(stream).FENDETO64();
                    }
                    UpdateSlabTribute("hasLocationMarks", "1");
                }
                else
                {
                    File.Delete(filename);
                    UpdateSlabTribute("hasLocationMarks", "0");
                }

                status = true;
            }
            catch (Exception eWriteLocationPoint)
            {
                SaveErrors += eWriteLocationPoint.ToString();

                status = false;
            }
            return status;
        }
        /// <summary>
        /// Collects exception texts with +=. Save resets it to null first, and in C# null plus a
        /// string is just that string.
        /// </summary>
        [NotMapped]
        public string SaveErrors { [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal bool SaveSlabtributes()
        {
            // Nothing is written unless a change has marked the slabtributes NeedSave.
            if (SlabtributeState != VendorProduct.SlabtributeStates.NeedSave)
                return true;

            // SaveJSON runs outside the try, so an error writing Slabtributes.json propagates to
            // the caller instead of being appended to SaveErrors.
            SaveJSON();

            bool status = true;

            // Always rebuild the database, avoiding more and more complex table/key validation logic to manage individual updates. Also nice to have the database reflect the same definitions as the working set we have in MS ram.
            try
            {
                StringBuilder sb = new StringBuilder();
                // The join state of every slabtribute is deleted and each definition's assembly
                // name is refreshed; one SubmitChanges then writes all of it.
                Database.SlabtributeJoinStateDeleteAll();
                foreach (SlabtributeDefinition definition in slabtributeDefs)
                {
                    // The assembly is the first loaded one that can resolve TypeName, or null when
                    // none can.
                    definition.AssemblyName = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetType(definition.TypeName ?? "") != null)?.GetName().Name;
                    slabTributeState = definition.DefinitionJoin;
                    // DO NOT STORE SLABTRIBUTE DEFINITIONS IN SLAB TABLE
                    sb.Append(definition.AssemblyName);
                }

                // A single SubmitChanges for the deletions and definition updates. An exception
                // here lands in the catch and sets the state to NoSave.
                Database.SubmitChanges();
            }
            catch (Exception eSaveSlabtributes)
            {
                SaveErrors += eSaveSlabtributes.ToString();

                GarteLio.Control.MainWindow.logMessage("Error saving slabtributes " + eSaveSlabtributes.ToString());
                GarteLio.Control.MainWindow.logMessage("Error saving slabtributes " + eSaveSlabtributes.StackTrace);

                status = false;
            }

            if (status)
            {
                // Saved stops the next SaveSlabtributes from writing until a new change marks
                // NeedSave.
                SlabtributeState = VendorProduct.SlabtributeStates.Saved;
            }
            else
            {
                SlabtributeState = VendorProduct.SlabtributeStates.NoSave;//blow away half-formed mishmash
            }

            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RewriteSlabtributesFile()
        {
            // Reads the current file, then writes the defaults and definitions through
            // FileHelper's write stream and hashes that stream from position 0.
            string filename = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("Slabtributes.json"));
            using (StreamReader r = File.OpenText(filename))
            {
                string jsonString = r.ReadToEnd();
                Dictionary<String, SlabtributeDefinition> dictionary = JsonConvert.DeserializeObject<Dictionary<string, SlabtributeDefinition>>(jsonString);

                //Inventory path strips off the one element. It might be better to use a magically rooted path, but would be hard or impossible to test
                FileHelper.GetFileWriteStream(Database.GetSetting("FileLocation"), StoragePathExtraData, "Slabtributes.json", out Stream stream);

                using (stream)
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    sw.Write(SlabtributeDefinition.ToJson(defaultStorageValueList, slabtributeDefs));
                    stream.Position = 0;
                    ulong checksum = SHA256.ComputeHash(stream).FENDETO64();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal bool SaveThumbnail()
        { // exclude the slabs that we have yet to receive a contour
            bool status = false;

            try
            {
                // SaveThumbnailBitmap returns null when there is no trace, which counts as success
                // with no file written. Otherwise a 128 by 128 JPEG goes to
                // InventoryImage_thumb.jpg.
                EditableBitmap tmpBitmap = SaveThumbnailBitmap(); //we need to save the thumbnail to the storage location
                if (tmpBitmap == null)
                {
                    return true;
                }

                FileHelper.GetFileWriteStream(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("InventoryImage_thumb.jpg"), out Stream stream);
                using (stream)
                {
                    status = SaveImage(tmpBitmap.ToBitmap(128, 128), stream, ImageSave.TJPG, out ulong checksum);
                }

                if (status == false)
                {
                    SaveErrors += tmpBitmap.DumpLastError() + "SaveThumbnail failed. Trace: " + Trace?.Count;
                }
            }
            catch (Exception eSaveThumbnail)
            {
                SaveErrors += eSaveThumbnail.ToString();
                status = false;
            }

            if (status)
            {
                GarteLio.Control.MainWindow.logMessage("Thumbnail guid: " + SlabID.ToString());
                GarteLio.Control.MainWindow.logMessage("Thumbnail Bitmap save success.");
            }
            else
            {
                GarteLio.Control.MainWindow.logMessage("Thumbnail Bitmap save failed.");
            }
            RemoveInvalidInventoryImageFiles();
            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DelayCleanup(string path, List<List<BasicPoint>> trace)
        {
            // Blocks the calling thread for three seconds.
            Thread.Sleep(3000);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveInvalidDataFiles()
        {
            // Deletes Slabtributes.json without checking it, the .png and .bmp image copies when a
            // .jpg exists, and the two files left by an incomplete write.
            RemoveInvalidSlabtributesFile();
            RemoveInvalidInventoryImageFiles();

            //Cleanup .SLAB and .NET files (indicative of an incomplete masterslab file exception)
            FileHelper.DeleteFile(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("1.0.SLAB"));
            FileHelper.DeleteFile(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("1.0.NET"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Restore()
        {
            // Each step runs only if the ones before it returned true. A missing image, or a slab
            // with no trace at all, therefore stops the chain, and later data such as the
            // thumbnail is not restored. RestoreLocationMarks runs before RestoreTrace and filters
            // tile marks against TracedContours as they stand at that point.
            return RestoreImage() && RestoreMarkupImage() && RestorePartialRes() && RestoreSlabtributes() && RestoreLocationMarks() && RestoreTrace() && RestoreTraceUnusableArea() && RestoreThumbnail();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreImage()
        {
            // Records whether an image was held before it is disposed, because that decides the
            // result when storage is unavailable.
            bool referencesImage = localBitmap != null;
            if (ExpandingState != null)
            {
                SlabtributeResultTrimTargetShiftPixels = null; //toggle this so we can force a recalc on property getter (reference update. property changed event will not fire)
                // Cached preloaded images are dropped so they are rebuilt from the files restored
                // now.
                UnloadDeferredData();
            }
            localBitmap?.Dispose();
            localBitmap = null;
            // With storage, the trimmed image is created from InventoryImage.jpg and wired to
            // update Trace and the reported image size. The method fails here only when no image
            // results and no supplier slab is busy loading.
            if (StorageAvailable())
            {
                trimmedBitmap = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("InventoryImage.jpg")) != null
                    ? getDeferredBitmap(FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("InventoryImage.jpg")))
                    : null;

                if (EmptyImage() && (deferSupplierSlab == null || !deferSupplierSlab.InternalState.IsBusy))
                {
                    return false;
                }
            }
            else
            {
                if (referencesImage)
                {//if this had an image to start with, but isn't available, try to clear out the garbage left over from a removed supplier storage location.
                    trimmedBitmap = null;
                    markupBitmap?.Dispose();
                    markupBitmap = null;
                }
                else //when restoring all authorized slabs (not performing expansion) on inventory screen, no image is available
                {
                    return false;
                }
            }


            // The fallback pixel size comes from the PixelWidth and PixelHeight settings, parsed
            // with the current culture's number format.
            if (PixelSize == null) // Just in case we didn't write a PixelSize note to the slab files
                PixelSize = new MillimetersPerPixel(new Unit.Millimeter(System.Convert.ToDouble(Database.GetSetting("PixelWidth"))), new Unit.Millimeter(System.Convert.ToDouble(Database.GetSetting("PixelHeight"))));

            return true;

            void initializeBitmap(EditableBitmap target)
            {
                target.OperationStarted += imageOperationStarted; // kludgy workaround for lack of binding to EventViewer
            }

            EditableBitmap getDeferredBitmap(string bitmapFileName)
            {
                // Logs how long the bitmap constructor took, in milliseconds.
                DateTime owTriggerTime = DateTime.Now;
                EditableBitmap retval = new EditableBitmap(bitmapFileName);
                initializeBitmap(retval);
                MainWindow.osLogMessage("image time ms " + DateTime.Now.Subtract(owTriggerTime).TotalMilliseconds.ToString());
                retval.ImageLoadDataAvailable += (sender, e) => { if (e.DataIsAvailable == false) { deferSupplierSlab = TrimmedBitmap.SupplierSlab as DBSlab; }; };//thumbnail is unavailable via this mechanism, it doesn't get deserialized via xml and we've already got one.
                // A Trace change on the bitmap replaces this slab's Trace, and ImageSize updates
                // the database's ActualResolution text. A load failure drops the image and, when
                // the broken-file resource exists, either substitutes that resource or logs that
                // the file was not found.
                retval.StateHasChanged += (object sender, PropertyChangedEventArgs e) =>
                {
                    string propertyName = e.PropertyName;
                    if (propertyName == "Trace")
                    {
                        Trace = (sender as EditableBitmap).Trace;
                    }
                    else if (propertyName == "ImageSize")
                    {
                        bool unknownSize = (((EditableBitmap)sender).ImageSize.Equals(ValtaVel.ImagePixelFormat.Unknown));
                        Database.ActualResolution = unknownSize ? "Retrieving information.." : ((EditableBitmap)sender).ImageSize.ToString();
                        GarteLio.Control.MainWindow.logMessage(unknownSize ? "The server didn't return the data in time. Be sure your connected to the server, then please close and reopen the slab." : "Image size: " + ((EditableBitmap)sender).ImageSize.ToString());
                    }
                    else if (propertyName == "ImageLoadFailure")
                    {
                        trimmedBitmap = null;//remove the reference that has the error in it.
                        if ((System.Drawing.Bitmap)MainWindow.FindResource("brokenFileBitmap") != null)
                        {
                            // Convert.ToBoolean returns false for a null setting and throws for
                            // text other than 'True' or 'False' in any letter case.
                            if (System.Convert.ToBoolean(Database.GetSetting("FixBrokenBitmaps#213")) == true)
                            {
                                err("Bad default bitmap replacement scheme enebled");
                                trimmedBitmap = new EditableBitmap((System.Drawing.Bitmap)MainWindow.FindResource("brokenFileBitmap"));
                            }
                            else
                            {
                                err("The requested file " + bitmapFileName + " was not found. Slab failed to load.");
                            }

                            GarteLio.Control.MainWindow.logMessage("The requested file " + bitmapFileName + " was not found. Slab failed to load.");
                        }

                    }
                };
                return retval;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreMarkupImage()
        {
            MarkupBitmap = null; //always attempt to reload this, since we purge deferred trimmed bitmap on shape change

            // Markup is an optional bitmap, draw direct, don't use a log function
            string bitmapFileName = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.jpg"));

            // Looks for the markup as .jpg, then .png, then .bmp; if none exists, the slab simply
            // has no markup.
            if (!File.Exists(bitmapFileName))
            {
                bitmapFileName = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.png"));
            }
            if (!File.Exists(bitmapFileName))
            {
                bitmapFileName = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabMarkup.bmp"));
            }
            if (!File.Exists(bitmapFileName))
                return true;

            deferredMarkupBitmap.Clear(); //preload will have stale, buffered copy otherwise

            MarkupBitmap = new EditableBitmap(bitmapFileName);

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestorePartialRes()
        {
            // The partial-res bitmap SavePartialRes wrote; without it the slab loads as it is.
            string bitmapFileName = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("PartialRes.png"));
            if (File.Exists(bitmapFileName))
            {
                PartialRes = new EditableBitmap(bitmapFileName);
            }
            return true; // Do not show an error for an optional bitmap
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestoreTraceFromRow(DataRow row, List<string> columns, out Dictionary<string, object> values)
        { //convert to standard template - always JSON
            // Reads SlabTracing.json and checks it against the given row. A different order ID
            // removes Slabtributes.json but carries on, while a different inventory ID removes the
            // older image copies and stops. values is always returned empty.
            values = new Dictionary<string, object>();

            string jsonPath = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabTracing.json"));

            // Without the file, the row is not checked and Trace is left as it was.
            if (!File.Exists(jsonPath))
            {//don't throw a messagebox here - let the logremind message do it
                return;
            }

            var tmpstopwatch = new Stopwatch();
            tmpstopwatch.Start();

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
            settings.TypeNameHandling = TypeNameHandling.None;

            using (FileStream fs = new FileStream(jsonPath, FileMode.Open, FileAccess.Read, FileShare.None, 4096, useAsync: false))
            using (StreamReader r = new StreamReader(fs))
            {
                string jsonString = r.ReadToEnd();
                JsonDataContainer container = null;
                try
                {
                    container = JsonConvert.DeserializeObject<JsonDataContainer>(jsonString, settings);
                }
                catch (ArgumentNullException e)
                {//empty file
                    MainWindow.logMessage(e.ToString());
                }
                if (container != null)
                {
                    if (container.ManufacturingOrderID != null && container.ManufacturingOrderID != row["SourceID"].ToString())
                    {
                        GarteLio.Control.MainWindow.logMessage("Removing old file because of stale ManufacturingOrderID.");
                        RemoveInvalidSlabtributesFile();
                        // We must not return here as we need Slabtributes.json valid for the ensuing paths
                    }

                    if (container.InventoryID != null && container.InventoryID != row["InventoryID"].ToString())
                    {
                        GarteLio.Control.MainWindow.logMessage("Removing old file because of stale InventoryID.");
                        RemoveInvalidInventoryImageFiles();

                        return;
                    }

                    // The outline is replaced, not merged, even when traceSections turns out to be
                    // empty.
                    Trace = new List<List<BasicPoint>> { new List<BasicPoint>() }; //Initialize

                    // Each stored point is converted to millimetres on its own and appended to the
                    // outline. The file must contain traceSections, or this line throws.
                    if (container.traceSections[0].Count > 0)
                    {
                        foreach (var point in container.traceSections[0])
                        {
                            List<Point> cornerPoint = new List<Point>();
                            cornerPoint.Add(point);
                            Trace[0].AddRange(Contour.ConvertMilHor.ConvertToMillimeters(cornerPoint, PixelSize));
                        }
                    }
                }
            }
            TraceLine("TRA load: " + SlabID.ToString() + ", ver " + versionStamper.ToString() + ": " + identityKey.ToString());
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<List<BasicPoint>> BuildTraceFromBitmap(string path)
        {
            // Needs the preloaded trimmed image. It returns null without one, when the contour
            // search throws, or when no contour overlaps the area from TrimTargetShiftPixels to
            // the far edges.
            EditableBitmap deferredBitmap = DeferredTrimmedBitmap;
            if (deferredBitmap == null)
            {
                return null;
            }

            Stopwatch sw = new Stopwatch();
            sw.Start();
            Trace = new List<List<BasicPoint>> { Contour.ConvertMilHor.ConvertToMillimeters(new List<System.Drawing.Point>() { new System.Drawing.Point(0, 0) }, PixelSize) };//init for save func; restore func is called multiple times w null object checks
            // Contours are built from the whole image at offset 0, 0.
            List<Contour> layers = Contour.BuildFromBitmap(0, 0, deferredBitmap);
            sw.Stop(); MainWindow.osLogMessage("Trace build d micro seconds..---->" + ((sw.Elapsed.TotalMilliseconds * 1000)));

            // For example, a 1000 by 800 image with a shift of (20, 10) tests the area starting at
            // (20, 10) that is 980 wide and 790 high.
            Contour local = null;
            try
            {//.Last only gets the big opal to the detriment of the other bits for some reason
                local = layers.FirstOrDefault(c => c.DoesOverlapPartialHitArea(TrimTargetShiftPixels.x, TrimTargetShiftPixels.y, deferredBitmap.Width - TrimTargetShiftPixels.x, deferredBitmap.Height - TrimTargetShiftPixels.y, true, false));//"false" gets us a better match but doesn't catch the drill hole
            }
            catch (Exception exLocal)
            {//log, warn, present slab w no trace
                GarteLio.Control.MainWindow.logMessage("*Warning* slab trace generation failed." + exLocal.ToString());
                return null;
            }
            if (local == null)
            {
                return null;
            }

            local.Compress();

            // The compressed contour is converted to millimetres with its own first point as
            // origin.
            return BuildTrace(deferredBitmap.Height, PixelSize, local.ConvertTo());
        }
        /// <summary>
        /// Reads an XML list of TargetGeometry; malformed XML throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static List<TargetGeometry> DeserializeMarkList(string pointListAsString) { return (List<TargetGeometry>)markListSerializer.Deserialize(new StringReader(pointListAsString)); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static string SerializeMarkList(List<TargetGeometry> markList)
        {
            // Writes the list as XML text with the shared serializer.
            StringWriter stringWriter = new StringWriter();
            markListSerializer.Serialize(stringWriter, markList);
            return stringWriter.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreLocationMarks()
        {
            // When the file exists, LocationMarks is set to an empty list before reading, so a
            // file without a list leaves it empty.
            string tileNameJsonPath = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabLocationMarks.json"));
            if (File.Exists(tileNameJsonPath))
            {
                LocationMarks = new List<TargetGeometry>();
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
                settings.TypeNameHandling = TypeNameHandling.None;

                using (FileStream fs = new FileStream(tileNameJsonPath, FileMode.Open, FileAccess.Read, FileShare.None, 4096, useAsync: false))
                using (StreamReader r = new StreamReader(fs))
                {
                    string jsonString = r.ReadToEnd();
                    JsonLocationMark container = JsonConvert.DeserializeObject<JsonLocationMark>(jsonString, settings);

                    // Marks that are not tiles are always kept. For example, two tile marks, one
                    // inside a contour and one outside, plus one other mark, keep two. Only the
                    // point and target are copied into new objects.
                    if (container?.list != null)
                    {
                        // tile marks are only kept when they lie inside one of the traced contours
                        LocationMarks =
                            new List<TargetGeometry>(
                                container.list.Where(a => a.Target != "Tile"
                                                         || TracedContours.Any(c => c.PointInContourHit(a.M3StelPoint.ConvertTo(PixelSize))))
                                .Select(a => new TargetGeometry() { M3StelPoint = a.M3StelPoint, Target = a.Target }));
                    }
                    return true;
                }
            }
            else
            {
                // Don't clear LocationMarks here, you could accidentally wipe out locations that we weren't expecting to
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreTrace()
        { // pay a penalty the first time, to build the minor data required for the building process, then skip any code that would then seem unnecessary the 2nd and 3rd times we execute this function
            // Returns at once when the outline already has points, so only the first call reads
            // the file.
            if (Trace != null && Trace.Count > 0 && Trace[0].Count > 0)
                return true;

            string tileNameJsonPath = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabTracing.json"));

            if (File.Exists(tileNameJsonPath))
            {
                //with pocos we don't preload the datacontainer b/c this is a lazy blob
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
                settings.TypeNameHandling = TypeNameHandling.None;

                using (FileStream fs = new FileStream(tileNameJsonPath, FileMode.Open, FileAccess.Read, FileShare.None, 4096, useAsync: false))
                using (StreamReader r = new StreamReader(fs))
                {
                    string jsonString = r.ReadToEnd();
                    JsonDataContainer container = JsonConvert.DeserializeObject<JsonDataContainer>(jsonString, settings);

                    Trace = new List<List<BasicPoint>> { new List<BasicPoint>() };
                    foreach (Point point in container.storedPreCutTrace)
                    {
                        // Pixels back to millimetres: a stored 201 at 0.5 mm per pixel gives
                        // 100.5.
                        Trace[0].Add(new BasicPoint((Unit.Millimeter)(point.X * PixelSize.WidthMillimeters), (Unit.Millimeter)(point.Y * PixelSize.HeightMillimeters)));
                    }
                    TraceUnusableAreas = new List<List<BasicPoint>>();
                    List<List<BasicPoint>> listMap = new List<List<BasicPoint>>();
                    foreach (List<Point> traceData in container.traceUnusableAreas ?? new List<List<Point>>())
                    {
                        listMap.Add(new List<BasicPoint>());
                        foreach (Point point in traceData)
                        {
                            Unit.Millimeter milHorPixelSize = new Unit.Millimeter(PixelSize.WidthMillimeters);
                            Unit.Millimeter milVerPixelSize = new Unit.Millimeter(PixelSize.HeightMillimeters);
                            BasicPoint basicPoint = new BasicPoint(new Unit.Millimeter(point.X * milHorPixelSize.Millimeters), new Unit.Millimeter(point.Y * milVerPixelSize.Millimeters));
                            listMap[listMap.Count - 1].Add(basicPoint);
                        }
                    }
                    // Each list in the file becomes one unusable area in millimetres.
                    TraceUnusableAreas = listMap;

                    #region usable area from the trace
                    // Trace corners should have alrerady been set up, whether a bitmap is available to trace from
                    selectionCorners = new BasicPoint[] { Trace[0][0],
                                                        Trace[0].MaxI(b => b.X),
                                                        Trace[0].MaxI(),
                                                        Trace[0].MaxI(a => a.Y), Trace[0][0] };

                    // A pixel size under 4 mm on either axis sets boundaryCutSideLeft to 3, which
                    // skips the L below. The field keeps that value for later calls on this slab.
                    if (PixelSize.WidthMillimeters < 4 || PixelSize.HeightMillimeters < 4)//flag the problem and don't auto cut
                    {
                        boundaryCutSideLeft = 3;
                    }

                    if (boundaryCutSideLeft != 3)//some cut sides are removed..every slice, our edited version is
                                                 //  below the one attributed in the master image trace
                    {
                        var l2d = new BasicL2D(selectionCorners[0], new BasicL2D(Trace, PixelSize, PixelSize.WidthMillimeters / 4, Area.Value));

                        // Alerts when the L's bounding area plus 1% is still below Area. With Area
                        // 4.0, bounds of 3.9 give 3.939 and alert, while 3.97 gives 4.0097 and
                        // does not. The L is stored in either case.
                        if (l2d.AreaOfBounds.Value + l2d.AreaOfBounds.Value / 100 < Area.Value)
                        { //alert user to change our final answer waaaaay out of range
                            SlabHasChanged = true;
                            GarteLio.Control.MainWindow.logMessage("Restore trace encountered: boundaryCutSideLeft = " + boundaryCutSideLeft + " Also, the computed area based on the trace seems to be way out of line." + l2d.AreaOfBounds.ToString() + "." + Area.ToString());
                            ShowAlert("We did not load this slab. It doesn't seem to match the original area. Please make sure you are loading the latest version of your work, not a prior version.", System.Windows.MessageBoxImage.Warning, "Data Mismatch");
                        }

                        //Set the L2D property
                        UsableAreaL = l2d;
                    }
                    #endregion

                }
                TraceLine("TRA load: " + SlabID.ToString() + ", ver " + versionStamper.ToString() + ": " + identityKey.ToString());
                return true;
            }

            // Without the json file, the legacy path decides the result: false when there is no
            // trace at all, which ends Restore's chain.
            return restoreLegacyTrace();

            bool restoreLegacyTrace()
            {//if we're here we have no trace and hopefully legacy data
             //Otherwise, in the presence of no trace and no legacy data, we still need db load/save capability, so we just throw up Title as the inventory id field.
                tileNameJsonPath = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, string.Format("SlabTracing.json"));

                if (Trace == null || Trace.Count == 0)
                {
                    return false;
                }

                // Legacy slabs might have had a ruined trace point (a zero Trace[0] point) and hence no bitmap, and no working slab measurements. At this point, we don't want
                // to save what generates the error message and empty trace.
                if (Trace[0]?.Count > 0)
                {//Trace corners should have alrerady been set up, whether a bitmap is available to trace from

                    selectionCorners = new BasicPoint[] { Trace[0][0],
                                                        Trace[0].MaxI(b => b.X),
                                                        Trace[0].MaxI(),
                                                        Trace[0].MaxI(a => a.Y), Trace[0][0] };

                    var l2d = new BasicL2D(selectionCorners[0], new BasicL2D(Trace, PixelSize, PixelSize.WidthMillimeters / 4, Area.Value));
                    //Set the L2D property
                    if (boundaryCutSideLeft != 3 && l2d.AreaOfBounds.Value + l2d.AreaOfBounds.Value / 100 < Area.Value) //some cut sides are removed..every slice, our edited version is below the one attributed in the master image trace
                    {
                        //alert user to change our final answer waaaaay out of range
                        SlabHasChanged = true;
                        GarteLio.Control.MainWindow.logMessage("Restore trace encountered: boundaryCutSideLeft = " + boundaryCutSideLeft + " Also, the computed area based on the trace seems to be way out of line." + l2d.AreaOfBounds.ToString() + "." + Area.ToString());
                        ShowAlert("We did not load this slab. It doesn't seem to match the original area. Please make sure you are loading the latest version of your work, not a prior version.", System.Windows.MessageBoxImage.Warning, "Data Mismatch");
                    }

                    UsableAreaL = l2d;
                }
                return true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreTraceUnusableArea()
        {
            // Returns true in both cases; the unusable areas are read by RestoreTrace.
            if (TraceUnusableAreas != null
                && TraceUnusableAreas.Count > 0
                && TraceUnusableAreas[0].Count > 0)
            {
                return true;
            }

            return true; // Not required
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool RestoreThumbnail()
        {
            bool status = false;

            try
            {
                // Takes the trimmed image first, then the preloaded one, then the broken-file
                // resource. With no Thumbnail and a usable bitmap, a 128 by 128 copy is made;
                // otherwise the existing Thumbnail is converted. If that Thumbnail is null, the
                // exception goes to SaveErrors and the method returns false, which makes Restore
                // return false too.
                EditableBitmap tmpBitmap = TrimmedBitmap ?? DeferredTrimmedBitmap ?? MainWindow.FindResource("brokenFileBitmap") as EditableBitmap;

                DeferredThumbnailBitmap.Bitmap =
                    Thumbnail == null && tmpBitmap.Bitmap != null
                    ? tmpBitmap.ToBitmap(thumbnailWidthHeight, thumbnailWidthHeight)
                    : Thumbnail.ToBitmap();

                PropertyHasChanged("Thumbnail", DeferredThumbnailBitmap.Bitmap);

                status = true;
            }
            catch (Exception eSaveThumbnail)
            {
                SaveErrors += eSaveThumbnail.ToString();
                status = false;
            }

            if (status)
            {
                GarteLio.Control.MainWindow.logMessage("Thumbnail guid: " + SlabID.ToString());
                GarteLio.Control.MainWindow.logMessage("Thumbnail Bitmap save success.");
            }
            else
            {
                GarteLio.Control.MainWindow.logMessage("Thumbnail Bitmap save failed.");
            }
            RemoveInvalidInventoryImageFiles();
            return status;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StorageAvailable()
        {
            // The slab's files live under the database's file location.
            string location = Database?.GetSetting("FileLocation");
            // A null Database, an empty setting or a folder that does not exist gives false.
            return !string.IsNullOrEmpty(location) && System.IO.Directory.Exists(location);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void UpdateChecksum(string target, out ulong checksum)
        {
            // Hashes the text of the combined path with a 7 appended, not the file's contents.
            checksum = SHA256.ComputeHash(FileHelper.GetPathCombine(Database.GetSetting("FileLocation"), StoragePathExtraData, target) + 7).FENDETO64();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ulong GetChecksum(string filename)
        {
            // The first eight hash bytes, read as a ulong in the platform's byte order.
            using (var stream = File.OpenRead(filename))
                return SHA256.ComputeHash(stream).FENDETO64();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ulong GetChecksum(Stream stream)
        {
            return SHA256.ComputeHash(stream).FENDETO64();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]

        protected static void CombineImageAndMask(EditableBitmap source, EditableBitmap oneBppMask)
        {
            // Allocates a mask the size of the source and calls Debugger.Break when a markup of a
            // different size is given. The source itself is not changed.
            EditableBitmap transparentMask = new EditableBitmap(source.Width, source.Height);
            if (oneBppMask != null)
            {
                // THIS IS NEVER TRUE IN MY SPECIFIC CASE BECAUSE THE MATRIX IS DRAWN AT 50%(we're over copying the extents, the other half of the image extends past the boundary)
                if (source.Height != oneBppMask.Height || source.Width != oneBppMask.Width)
                {
                    Debugger.Break();
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static System.Drawing.Bitmap MakeMask(EditableBitmap source)
        {
            // Returns a blank 1-bit indexed bitmap the size of the source.
            var retval = new System.Drawing.Bitmap(source.Width, source.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);

            var b = new EditableBitmap(retval);
            return retval;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        protected bool SaveImageJpgPng(string target, EditableBitmap source, out ulong checksum)
        {
            // Converts to a GDI+ bitmap and lets the file name's extension choose the format.
            return SaveImageJpgPng(target, source.ToBitmap(), out checksum);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        private EditableBitmap FindBitmapResource(string resourceKey)
        {
            // Null when the resource is missing or is not an EditableBitmap.
            return MainWindow.FindResource(resourceKey) as EditableBitmap;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        private bool TryFindBitmapResource(string resourceKey, out EditableBitmap bitmap)
        {
            bitmap = FindBitmapResource(resourceKey);
            if (bitmap == null)
            {
                return false;
            }
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap LoadBitmapOrDefault(string fileName, bool markup = false)
        {
            // A missing slab file is logged and replaced by the path in DefaultMarkupSlabTemplate
            // or DefaultSlabTemplate. new Bitmap throws if that file is missing too.
            string target = FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, fileName);
            if (FileHelper.FileExists(target) == false)
            {
                err(fileName + " does not exist.");
                target = markup ? Database.GetSetting("DefaultMarkupSlabTemplate") : Database.GetSetting("DefaultSlabTemplate");
            }
            return new Bitmap(target);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ImageFileExists(string baseName, ImageSave format)
        {

            String fileName;
            // Only the PNG and JPEG formats map to a file name; any other format logs and returns
            // false.
            switch (format)
            {
                case ImageSave.TPNG:
                    fileName = baseName + ".png";
                    break;
                case ImageSave.TJPG:
                    fileName = baseName + ".jpg";
                    break;
                default:
                    err(baseName + " unhandled value.");
                    return false;
            }
            if (File.Exists(FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, fileName)))
            {
                return true;
            }
            err(baseName + " not found with extension .jpg, .png, or .bmp");
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SplitPartNumber(string value, out string partNumber, out string prefix)
        {
            // A null value gives two nulls.
            if (value == null)
            {
                partNumber = null;
                prefix = null;
                return;
            }

            // One dash keeps the whole text as the part number, e.g. 'AB-12'. Two dashes split it,
            // so 'AB-CD-EF' gives prefix 'AB' and part 'CD' and drops the third piece. Any other
            // count keeps the text only when it reads as a GUID (a GUID's four dashes land here),
            // with an empty prefix.
            switch (value.CountChar('-'))
            {
                case 1:
                    
                    partNumber = value;
                    prefix = null;
                    break;
                case 2:
                    var parts = value.Split('-');

                    prefix = parts[0]; partNumber = parts[1];//RT3-MTC67
                    break;
                default:
                    partNumber = value.FENDETOToNullable<Guid>().HasValue ? value : null;
                    
                    prefix = "";
                    break;
            }
        }
        public BoundingBox Bounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The slab's bounds in millimetres, with its markings.
                return ImageBounds;
            }
        }
        public BoundingBox WorkingBounds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The bounds of the slab's trace; empty while it has none.
                return Trace == null ? new BoundingBox(0, 0, 0, 0) : new BoundingBox(Trace.SelectMany(points => points));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(BoundingBox test)
        {
            BoundingBox bounds = WorkingBounds;
            // Checks only the two corners of test against the bounds of the trace.
            return bounds.ContainsPoint(test.min) && bounds.ContainsPoint(test.max);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Contour> GetContours()
        {
            // RestoreTrace fills Trace, not TracedContours. The list returned holds whatever the
            // last BuildTracedContours or GetTrimmedBitmap put in it.
            RestoreTrace();
            return TracedContours;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Contour> GetLocationMarks()
        {
            // Reads the file only when no marks are held, and returns null when there are still
            // none.
            if (LocationMarks == null || LocationMarks.Count == 0)
            {
                RestoreLocationMarks();
            }
            var retval = new List<Contour>();
            if (LocationMarks != null && LocationMarks.Count > 0)
            {
                // RecalculateUsableArea runs on every call that finds marks and repeats CalcArea's
                // Width and Length trimming each time.
                RecalculateUsableArea();
                foreach (var a in LocationMarks)
                {
                    // Each mark becomes a one-point contour in integer pixels.
                    retval.Add(new Contour(a.M3StelPoint.ConvertTo(PixelSize).ConvertTo<int>()));
                }
            }
            else //the user has never placed marks on this slab
            {
                return null;
            }
            return retval;
        }
        #region nothing
        [MethodImpl(MethodImplOptions.NoInlining)]

        private void Noop() { return; } //stub for nothing here in master slab class.

        public List<string> UnavailableList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The base class lists a single placeholder text.
                return new List<string> { "Nothing defined on base class." };
            }
        }
        public bool IsUnavailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }
        public List<string> ToolTipSlabtributes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return toolTipSlabtributes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Equals(toolTipSlabtributes, value))
                    return;
                toolTipSlabtributes = value;

                PropertyHasChanged("ToolTipSlabtributes", value);
            }
        }
        public string TipInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSlabtributeDefData(List<SlabtributeDef> defs)
        {
            // Passes the current pixel size along with the definitions to SetData.
            SetData(PixelSize, defs);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatSlabtributeDisplay(string name, double value, List<SlabtributeDefinition> definitions)
        {
            // Definitions whose view is Length get 'Calculated' and the name without 'Usable' and
            // 'SlabtributeResult', e.g. 'UsableLength' reads 'Calculated Length' followed by the
            // value. Other definitions use the plain name. A definition text of 'N/A' gives an
            // empty string, and a name with no definition makes First() throw.
            switch (definitions.FirstOrDefault(d => d.Name == name)?.View)
            {
                case "Length":
                    return
                        definitions.Where(d => d.Name == name)?.First().Definition != "N/A"
                        ? "Calculated " + name.Replace("Usable", "").Replace("SlabtributeResult", "") + " " + MakeDisplayString(new Measurement(new Unit.Millimeter(value)), MainWindow.GetAppGlobalSetting("ModifyUnits"), MainWindow.GetAppGlobalSetting("ModifyFormatting"))
                        : "";
            }
            return
            definitions.Where(d => d.Name == name)?.First().Definition != "N/A"
            ? name + " " + MakeDisplayString(new Measurement(new Unit.Millimeter(value)), MainWindow.GetAppGlobalSetting("ModifyUnits"), MainWindow.GetAppGlobalSetting("ModifyFormatting"))
            : "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MakeDisplayString(Measurement m, UnitSelection units, string format)
        { //double conversion for force format reqs
            // For units with area exponent 1, the value is followed by a line with the value times
            // 25.4 labelled mm: 2 with format '0.0' gives '2.0' and the units, then '50.8mm'.
            // Exponent 2 removes the superscript 2 from the text, and any other exponent returns
            // an empty string.
            string output = "";
            if (units.AreaExponent == 1)
                output = m.GetValue(units).ToString(format) + " " + units.ToString() + "\r\n" + (m.GetValue(units) * 25.4m).ToString(format) + "mm";
            else if (units.AreaExponent == 2)
            {
                output = m.GetValue(units).ToString(format) + " " + units.ToString();
                output = output.Replace("²", "");
            }
            return output;
        }

        #region ABSTRACTION LEAK
        /// <summary>
        /// Static and volatile: a single flag for every slab, set by GetProperty's load wait and
        /// cleared by RestoreSlabtributes.
        /// </summary>
        static volatile bool updateAsBeingLoaded = false;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ForceAuthenticationOnSave(bool on = true)
        {
            Authenticate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Authenticate()
        {
            // Stores the slabtribute checksum, computed with newHash true, as this slab's
            // reference value.
            AuthenticDigitalSlab = GetSlabtributeAuthentication(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ulong GetAuthenticationChecksum()
        {
            ulong checksum;
            {
                // Hashes the file named by the inventory ID in the slab's folder, opened through
                // FileHelper.GetFileStreamSafe.
                using (Stream stream = FileHelper.GetFileStreamSafe(Database.GetSetting("FileLocation"), StoragePathExtraData, InventoryID, 0))
                {
                    checksum = SHA256.ComputeHash(stream).FENDETO64();
                }
            }
            return checksum;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ulong GetImageAuthentication()
        {
            if (DeferredTrimmedBitmap != null)
            {
                // Works on a clone so the conversion below leaves the slab's image untouched.
                // Returns 0 when no image is loaded or the image reports a 1-bit size; otherwise
                // hashes the encoded bytes in 64 KiB pieces.
                EditableBitmap oBmp = DeferredTrimmedBitmap.Clone();

                if (ImagePixelFormat.Indexed1BPP == oBmp.ImageSize)//we aren't in a dialog that allows comparison to this beast
                { return 0; }

                if (ImagePixelFormat.Indexed1BPP == oBmp.Storage)
                {
                    oBmp.Convert();
                }

                MainWindow.osLogMessage(new[] { oBmp.ImageSize.ToString(), oBmp.Storage.ToString(), oBmp.BitDepth.ToString() }, "Color Bitmap Memory Layout");

                // we don't want to reference the actual slab bitmap, because that would make modifying the trace tainted
                Debug.WriteLine("GetImageAuthentication: oBmp.BitDepth=" + oBmp.BitDepth.ToString() + " oBmp.ImageSize=" + oBmp.ImageSize);
                // Chunked hashing gives the same SHA-256 as hashing the bytes in one call.
                return GallevanDatabaseObjectExtensions.FENDETO64(oBmp, (int)ProjectAuthentication.SSPBClient.IMAGE_CHUNK);
            }
            return 0; // this means the BMP data was not available(we didn't load it -->this is not the same thing as authentic)
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ulong GetSlabtributeAuthentication(bool newHash = false)
        {
            // Joins the slab ID, two dates as local text, the order and inventory IDs with their
            // string hash, the image checksum, the stored instructions, thickness, markup
            // presence, steward, source, supplier, newHash and, outside MasterSlabView, the JobID,
            // with '|'. The UTF-8 text is then hashed. newHash goes in as 'True' or 'False', and
            // changing any field or their order changes the result.
            string ii = InventoryID + ManufacturingOrderID;
            return (new[] {this.SlabID.ToString()
                    , Old_SQLDateTimeAsISOString(ConvertMSSQLDataTypeBackToLocalDateTime(this.EstimatedArrivalDate))
                    , Old_SQLDateTimeAsISOString(ConvertMSSQLDataTypeBackToLocalDateTime(this.ScheduledManufacturingStartDate))
                    , ii, ii.GetHashCode().ToString()
                    , GetImageAuthentication().ToString()
                    , Database.SP_GetInstructions(SlabID).Result
                    , ConvertToCalvoTiaUnit(Thickness.ToString(), messageLogger).Value.ToString()
                    , MarkupAvailable.ToString()
                    , GetProperty<dynamic>("Steward")
                    , SourceID
                    , Supplier
                    , newHash
                    , (Equals(View, "MasterSlabView")) ? "" : GetProperty<dynamic>("JobID")
                }.JoinAsString() ?? "").SHA256();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkNotAuthentic()
        {
            GarteLio.Control.MainWindow.logMessage("jjcrcubGZ failed. SBExceptionFactory:");
            slabIsAuthentic = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkNotAuthenticOnException()
        {
            GarteLio.Control.MainWindow.logMessage("tLpUiengNZ failed. Exception: " + v_ex);

            slabIsAuthentic = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MarkNotAuthenticOnImageException()
        {
            GarteLio.Control.MainWindow.logMessage("aQuyYDTEd failed. Exception: " + v_exeption1);

            slabIsAuthentic = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsAuthentic()
        {
            // The file checksum comparison only decides whether a mismatch is logged; a stored
            // value of zero passes it. The result comes from the slabtribute and image checks.
            bool slabIsAuthentic = AuthenticDigitalSlab == 0 || AuthenticDigitalSlab == GetAuthenticationChecksum();
            if (slabIsAuthentic == false)
            {
                GarteLio.Control.MainWindow.logMessage("slabIsAuthentic returned false." + AuthenticDigitalSlab.ToString() + " == " + GetAuthenticationChecksum().ToString());
            }

            return IsSlabtributesAuthentic() && IsImagesAuthentic();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsSlabtributesAuthentic()
        {
            // Recomputes the checksum with newHash false and compares it with the stored value.
            return AuthenticDigitalSlab == null || AuthenticDigitalSlab == GetSlabtributeAuthentication();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsImagesAuthentic()
        {
            // Always true for this class.
            return true;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Bitmap GetMarkupBitmapImage() { return MarkupBitmap?.ToBitmap(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMarkupBitmapStateChanged(object sender, PropertyChangedEventArgs e)
        {
            // Same relay as the other two handlers, for markup state changes.
            switch (e.PropertyName)
            {
                case "MarkupAvailable":
                    OnPropertyChanged("MarkupAvailable");
                    break;
                case "MarkupBitmap":
                    OnPropertyChanged("MarkupBitmap");
                    break;
                case "Thumbnail":
                    OnPropertyChanged("Thumbnail");
                    break;
                case "TrimmedBitmap":
                    OnPropertyChanged("TrimmedBitmap");
                    break;
                default: break;
            }
        }

        #region state
        /// <summary>
        /// The tracked row this wrapper was built from. RestoreSlabtributes reads it, and SaveSlab
        /// writes PocoSlab onto it.
        /// </summary>
        private Slab slabData;
        private GallevanDBDataContext database;
        private FileHelper fileHelper;
        private LazyPreload<System.Drawing.Bitmap> deferredThumbnailBitmap;
        private LazyPreload<EditableBitmap> deferredMarkupBitmap;
        private LazyPreload<EditableBitmap> deferredTrimmedBitmap;
        private LazyPreload<EditableBitmap> deferredSlabtributes;
        private EditableBitmap trimmedBitmap;
        private EditableBitmap markupBitmap;
        /// <summary>
        /// Disposed and cleared by each RestoreImage. Whether it was set beforehand decides that
        /// method's result when storage is unavailable.
        /// </summary>
        private EditableBitmap localBitmap;
        /// <summary>
        /// Pixels cut from the left and top by the last trim in GetTrimmedBitmap.
        /// </summary>
        private int trimmedMinx;
        private int trimmedMiny;
        private Unit.Meter usableLength;
        private Unit.Meter usableWidth;
        private string nominalLength;
        private string nominalWidth;
        private Unit.Millimeter thickness;
        private Unit.Millimeter thicknessActual;
        private UnitArea<Unit.Meter> area;
        /// <summary>
        /// Disposed together with the slab.
        /// </summary>
        private readonly SharedSlabObjects SSO = new SharedSlabObjects();
        private UnitArea<Unit.Meter> areaZero = new UnitArea<Unit.Meter>(0);
        private MillimetersPerPixel pixelSize;
        private MillimetersPerPixel partialResPixelSize;
        private ulong authenticDigitalSlab;
        private bool slabIsAuthentic = true;
        private BasicPoint origin;
        private BasicL2D usableAreaL;
        private Unit.Millimeter usableA;
        private Unit.Millimeter usableB;
        private Unit.Millimeter usableC;
        private Unit.Millimeter usableD;
        private Unit.Millimeter usableX;
        private Unit.Millimeter usableY;
        private Angle usableRotation;
        private List<TargetGeometry> locationMarks;
        private List<List<BasicPoint>> trace;
        private List<List<BasicPoint>> traceUnusableAreas;
        /// <summary>
        /// The one list TracedContours returns for the slab's life.
        /// </summary>
        private readonly List<Contour> traceContours = new List<Contour>();
        private string view;
        private BitmapSource thumbnail;
        private List<string> toolTipSlabtributes;
        /// <summary>
        /// Replaced by SetData with the database's definitions. Saving, validation and SaveJSON
        /// read it.
        /// </summary>
        private List<SlabtributeDefinition> slabtributeDefs = new List<SlabtributeDefinition>();
        private Dictionary<string, object> defaultStorageValueList = new Dictionary<string, object>();
        /// <summary>
        /// Set once RestoreSlabtributes starts copying; only GetProperty's stuck-load path clears
        /// it.
        /// </summary>
        private bool slabtributesLoaded;
        private object slabTributeState;
        /// <summary>
        /// Five points from RestoreTrace, with the first repeated at the end.
        /// </summary>
        private BasicPoint[] selectionCorners;
        /// <summary>
        /// A value of 3 means the usable L is not rebuilt from the trace.
        /// </summary>
        private int boundaryCutSideLeft;
        private bool bitmapRotation270;
        private readonly Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Side length in pixels of the square thumbnail that RestoreThumbnail builds.
        /// </summary>
        private const int thumbnailWidthHeight = 128;
        private int versionStamper;
        private Guid identityKey = Guid.NewGuid();
        /// <summary>
        /// Set when the image reports its data unavailable. While that slab is busy, RestoreImage
        /// does not fail on an empty image.
        /// </summary>
        private DBSlab deferSupplierSlab;
        private Guid background_worker_state_key;
        private Exception v_ex;
        private Exception v_exeption1;
        private readonly EventHandler imageOperationStarted = (sender, e) => GarteLio.Control.MainWindow.SetStatusMessage("Loading image...");
        private readonly Action<string> messageLogger = GarteLio.Control.MainWindow.logMessage;

        /// <summary>
        /// The expansion (loading) state the slab row carries, and the state of the slab's own
        /// operations (a save), which reports its status through the expansion state.
        /// </summary>
        public SlabOperationState ExpandingState { get; set; }

        private SlabOperationState internalState;

        private SlabOperationState InternalState
        {
            // Created on first use. Every read points its ExpandingState at the public
            // ExpandingState, or at itself when that is null, so status texts go to the public
            // state whenever there is one.
            get
            {
                if (internalState == null)
                {
                    internalState = new SlabOperationState();
                }
                internalState.ExpandingState = ExpandingState ?? internalState;
                return internalState;
            }
        }

        [NotMapped]
        public EditableBitmap CombinedSlabAndMarkupBitmap { get; set; }

        [NotMapped]
        public BasicVector SlabtributeResultTrimTargetShiftPixels { get; set; }

        [NotMapped]
        public bool SlabHasChanged { get; set; }

        public EditableBitmap DeferredPartialRes => PartialRes;
        #endregion

        #region slab row fields
        public string SourceID
        {
            get { return GetProperty<dynamic>("SourceID") as string; }
            set { SetProperty(value); }
        }

        public string Supplier
        {
            get { return GetProperty<dynamic>("Supplier") as string; }
            set { SetProperty(value); }
        }

        /// <summary>
        /// The order the slab is cut for: its JobID.
        /// </summary>
        public string ManufacturingOrderID => GetProperty<dynamic>("JobID")?.ToString();

        /// <summary>
        /// The dynamic value converts to DateTime? on return.
        /// </summary>
        public DateTime? EstimatedArrivalDate => GetProperty<dynamic>("EstimatedArrivalDate");

        public DateTime? ScheduledManufacturingStartDate => GetProperty<dynamic>("ScheduledManufacturingStartDate");

        /// <summary>
        /// Only a stored true counts; null or false gives false.
        /// </summary>
        public bool ArtificialWidth => GetProperty<dynamic>("ArtificialWidth") == true;

        public bool ArtificialLength => GetProperty<dynamic>("ArtificialLength") == true;
        #endregion

        #region slabtributes and files
        private string SlabFile(string name)
        {
            // Full path of one slab file: FileLocation, then StoragePathExtraData, then the name.
            return FileHelper.GetPathCombinePreQualified(Database.GetSetting("FileLocation"), StoragePathExtraData, name);
        }

        /// <summary>
        /// Loads the slab row's fields and the slabtribute values of Slabtributes.json into the
        /// property store; releases the readers waiting in GetProperty.
        /// </summary>
        private bool RestoreSlabtributes()
        {
            try
            {
                if (!slabtributesLoaded)
                {
                    // Copies only properties that Slab itself declares, with a non-virtual getter
                    // and no index parameters, so virtual members stay out of the store.
                    foreach (System.Reflection.PropertyInfo info in slabData.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.DeclaringType == typeof(Slab) && !p.GetGetMethod().IsVirtual))
                    {
                        Properties[info.Name] = info.GetValue(slabData);
                    }
                    // Loaded from here on, so the file check below reads the row's fields
                    // instead of loading again.
                    slabtributesLoaded = true;
                    string filename = SlabFile("Slabtributes.json");
                    // Validation can delete the file, so its existence is checked again before the
                    // values are read.
                    if (File.Exists(filename))
                    {
                        ValidateSlabtributesFile();
                    }
                    if (File.Exists(filename))
                    {
                        JObject stored = JObject.Parse(File.ReadAllText(filename));
                        // Values from the file override row fields of the same name; a file
                        // without a Values object adds nothing.
                        foreach (JProperty value in ((JObject)stored["Values"])?.Properties() ?? Enumerable.Empty<JProperty>())
                        {
                            // Stored values arrive as converted JSON values (strings, numbers, or
                            // nested JSON objects), not as the row's original types.
                            Properties[value.Name] = value.Value.ToObject<object>();
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false. The finally clears the shared load
                // flag either way, which ends GetProperty's wait.
                err("Slabtributes of " + slabData.InventoryID + " failed to load. " + ex.Message);
                return false;
            }
            finally
            {
                updateAsBeingLoaded = false;
            }
        }

        /// <summary>
        /// Writes Slabtributes.json: the order and inventory IDs it belongs to, the definitions
        /// and the slabtribute values (ValidateSlabtributesFile checks the first three).
        /// </summary>
        private void SaveJSON()
        {
            // Values are read with base.GetProperty, so writing the file never starts a load.
            // ToDictionary throws if two definitions share a name.
            JObject stored = new JObject
            {
                ["ManufacturingOrderID"] = ManufacturingOrderID,
                ["InventoryID"] = InventoryID,
                ["Definitions"] = new JArray(slabtributeDefs.Select(d => new JObject { ["Name"] = d.Name, ["Type"] = d.Type })),
                ["Values"] = JObject.FromObject(slabtributeDefs.ToDictionary(d => d.Name, d => base.GetProperty<object>(d.Name))),
            };
            // Overwrites the whole file each time.
            File.WriteAllText(SlabFile("Slabtributes.json"), stored.ToString(Formatting.None));
        }

        private void RemoveInvalidSlabtributesFile()
        {
            FileHelper.DeleteFile(Database.GetSetting("FileLocation"), StoragePathExtraData, "Slabtributes.json");
        }

        /// <summary>
        /// The slab image is kept as InventoryImage.jpg; older .png and .bmp copies beside it are
        /// removed.
        /// </summary>
        private void RemoveInvalidInventoryImageFiles()
        {
            if (File.Exists(SlabFile("InventoryImage.jpg")))
            {
                FileHelper.DeleteFile(Database.GetSetting("FileLocation"), StoragePathExtraData, "InventoryImage.png");
                FileHelper.DeleteFile(Database.GetSetting("FileLocation"), StoragePathExtraData, "InventoryImage.bmp");
            }
        }

        private void UpdateSlabTribute(string name, string value)
        {
            // Goes through TrySetMember, so once the slabtributes are loaded it also marks them
            // NeedSave.
            TrySetMember(name, value);
        }

        /// <summary>
        /// Writes the slab's fields back to its row.
        /// </summary>
        private bool SaveSlab()
        {
            try
            {
                // Entity Framework copies the snapshot's values onto the tracked row, and
                // SubmitChanges then writes them. An exception is appended to SaveErrors and gives
                // false.
                Database.Entry(slabData).CurrentValues.SetValues(PocoSlab);
                SubmitDatabaseChanges();
                return true;
            }
            catch (Exception eSaveSlab)
            {
                SaveErrors += eSaveSlab.ToString();
                return false;
            }
        }

        /// <summary>
        /// Stores the usable L in the slab row.
        /// </summary>
        private void SaveL2D()
        {
            // The L goes into the store as UsableL and the row is written. SaveSlab's result is
            // not checked here; its errors stay in SaveErrors.
            UsableAreaL = usableAreaL;
            TrySetMember("UsableL", usableAreaL);
            SaveSlab();
        }

        /// <summary>
        /// The bitmap the thumbnail is made from; none for a slab that has no trace yet.
        /// </summary>
        private EditableBitmap SaveThumbnailBitmap()
        {
            // No trace means no thumbnail; otherwise it is the preloaded trimmed image, which may
            // itself be null.
            return Trace == null || Trace.Count == 0 ? null : DeferredTrimmedBitmap;
        }

        private bool EmptyImage()
        {
            return trimmedBitmap == null;
        }

        private System.Drawing.Bitmap asyncLoadThumbnailBitmap()
        {
            // Loader for the thumbnail preloader; null when the file is absent.
            string filename = SlabFile("InventoryImage_thumb.jpg");
            return File.Exists(filename) ? new System.Drawing.Bitmap(filename) : null;
        }

        private EditableBitmap asyncLoadMarkupBitmap()
        {
            // Takes the first of .jpg, .png and .bmp that exists, in the same order
            // RestoreMarkupImage searches.
            string filename = new[] { "SlabMarkup.jpg", "SlabMarkup.png", "SlabMarkup.bmp" }.Select(SlabFile).FirstOrDefault(File.Exists);
            return filename == null ? null : new EditableBitmap(filename);
        }

        private EditableBitmap asyncRebuildTrimmedBitmap()
        {
            string filename = SlabFile("InventoryImage.jpg");
            // Falls back to the image already held when the file does not exist.
            return File.Exists(filename) ? new EditableBitmap(filename) : trimmedBitmap;
        }
        #endregion

        #region image files
        /// <summary>
        /// Writes the bitmap to the file, as PNG for a .png name and JPEG otherwise; the checksum is
        /// that of the bytes written.
        /// </summary>
        protected bool SaveImageJpgPng(string target, System.Drawing.Bitmap source, out ulong checksum)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The format follows the extension, ignoring case: 'PartialRes.png' is PNG, while
                // 'SlabMarkup.jpg' or any other name is JPEG. The encoded bytes go through a
                // memory stream to FileHelper.SaveFile, whose result is returned.
                if (!SaveImage(source, stream, Path.GetExtension(target).ToLowerInvariant() == ".png" ? ImageSave.TPNG : ImageSave.TJPG, out checksum))
                {
                    return false;
                }
                return FileHelper.SaveFile(stream, target);
            }
        }

        /// <summary>
        /// checksum stays zero when encoding fails.
        /// </summary>
        protected bool SaveImage(System.Drawing.Bitmap source, Stream stream, ImageSave format, out ulong checksum)
        {
            checksum = 0;
            try
            {
                using (MemoryStream encoded = new MemoryStream())
                {
                    // Encodes once into memory, hashes those bytes, rewinds and copies them to the
                    // caller's stream, so the checksum matches exactly what was written there.
                    source.Save(encoded, format == ImageSave.TPNG ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg);
                    encoded.Position = 0;
                    checksum = SHA256.ComputeHash(encoded).FENDETO64();
                    encoded.Position = 0;
                    encoded.CopyTo(stream);
                }
                return true;
            }
            catch (Exception eSaveImage)
            {
                SaveErrors += eSaveImage.ToString();
                return false;
            }
        }
        #endregion

        private List<SlabtributeDef> slabtributeDefData;

        /// <summary>
        /// Keeps the slabtribute fields and the database definitions they come from.
        /// </summary>
        private void SetData(MillimetersPerPixel pixelSize, List<SlabtributeDef> defs)
        {
            slabtributeDefData = defs;
            // The definitions are read from the database again rather than taken from defs.
            slabtributeDefs = Database.SlabtributeDefinitions.ToList();
        }

        /// <summary>
        /// The measurement a text gives (a number and its unit); a text that does not read as one
        /// is logged and read as zero millimetres.
        /// </summary>
        private static Measurement ConvertToCalvoTiaUnit(string text, Action<string> logger)
        {
            try
            {
                return new Measurement(text);
            }
            catch (Exception ex)
            {
                logger("Not a measurement: " + text + " " + ex.Message);
                // Any parse failure falls back to this literal, e.g. for an empty thickness text.
                return new Measurement("0 mm");
            }
        }

        #region reporting
        private void err(string message)
        {
            // Adds the 's!' prefix used by the other error lines in the log.
            GarteLio.Control.MainWindow.logMessage("s!" + message);
        }

        private void success()
        {
            InternalState.ExpandingState.State = "Saving...";
        }

        private static void TraceLine(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        private static void ShowAlert(string message, System.Windows.MessageBoxImage icon, string caption)
        {
            System.Windows.MessageBox.Show(message, caption, System.Windows.MessageBoxButton.OK, icon);
        }

        /// <summary>
        /// The date as yyyy-MM-ddTHH:mm:ss.fff, or an empty string for none.
        /// </summary>
        private static string Old_SQLDateTimeAsISOString(DateTime? value)
        {
            return value?.ToString("yyyy-MM-ddTHH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) ?? "";
        }

        /// <summary>
        /// The database keeps UTC times without a zone: the local time of a stored value.
        /// </summary>
        private static DateTime? ConvertMSSQLDataTypeBackToLocalDateTime(DateTime? value)
        {
            // SpecifyKind only marks the stored value as UTC; ToLocalTime then applies the
            // machine's time zone.
            return value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Utc).ToLocalTime() : (DateTime?)null;
        }
        #endregion
    }

    /// <summary>
    /// The operation a slab is busy with (a load or a save) and the status it reports.
    /// </summary>
    public class SlabOperationState
    {
        /// <summary>
        /// Non-null while an operation runs. Enter overwrites it even when one is already running.
        /// </summary>
        private Guid? key;

        public bool IsBusy => key != null;

        public string State { get; set; }

        /// <summary>
        /// Where the status of the operation is shown.
        /// </summary>
        public SlabOperationState ExpandingState { get; set; }

        public Guid Enter(string operation, string target)
        {
            key = Guid.NewGuid();
            // State reads as the operation and target, e.g. 'Save Slab' followed by the slab ID.
            State = operation + " " + target;
            return key.Value;
        }

        public void Exit(Guid key)
        {
            // Only the key from the latest Enter clears it, and an older key is ignored, so an
            // earlier operation cannot end a later one.
            if (this.key == key)
            {
                this.key = null;
            }
        }
    }

    /// <summary>
    /// The saved form of a slab's trace (SlabTracing.json), in pixels.
    /// </summary>
    public class JsonDataContainer
    {
        /// <summary>
        /// Null in the files SaveTrace writes; readers then skip their ID checks.
        /// </summary>
        public string ManufacturingOrderID;
        public string InventoryID;
        /// <summary>
        /// Outline points in pixels.
        /// </summary>
        public List<Point> storedPreCutTrace;
        public List<List<Point>> traceUnusableAreas;
        public List<List<Point>> traceSections;
        public BasicVector originalWidthHeight;
        public int[] partialResInfo;
    }

    /// <summary>
    /// The saved form of a slab's location marks (SlabLocationMarks.json).
    /// </summary>
    public class JsonLocationMark
    {
        public List<TargetGeometry> list;
    }

    /// <summary>
    /// SHA-256 of a stream or of a string's UTF-8 bytes.
    /// </summary>
    internal static class SHA256
    {
        /// <summary>
        /// Hashes from the stream's current position to its end.
        /// </summary>
        public static byte[] ComputeHash(Stream stream)
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                return sha.ComputeHash(stream);
            }
        }

        public static byte[] ComputeHash(string text)
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text));
            }
        }
    }

    /// <summary>
    /// The 64-bit checksums slabs keep: the first eight bytes of a SHA-256.
    /// </summary>
    public static class GallevanDatabaseObjectExtensions
    {
        public static ulong FENDETO64(this byte[] hash)
        {
            // Reads bytes 0 to 7 in the platform's byte order, so the array must hold at least
            // eight bytes.
            return BitConverter.ToUInt64(hash, 0);
        }

        /// <summary>
        /// The checksum of the bitmap's encoded bytes, hashed chunk bytes at a time.
        /// </summary>
        public static ulong FENDETO64(EditableBitmap bitmap, int chunk)
        {
            // 150000 bytes with a 64 KiB chunk are fed as 65536, 65536 and 18928 bytes. Chunking
            // does not change the SHA-256 result, and empty data hashes as empty input.
            byte[] data = bitmap.FENDETOSave();
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            {
                for (int offset = 0; offset < data.Length; offset += chunk)
                {
                    sha.TransformBlock(data, offset, Math.Min(chunk, data.Length - offset), null, 0);
                }
                sha.TransformFinalBlock(new byte[0], 0, 0);
                return sha.Hash.FENDETO64();
            }
        }

        /// <summary>
        /// The checksum of the string's SHA-256.
        /// </summary>
        public static ulong SHA256(this string text)
        {
            return GallevanDatabase.SHA256.ComputeHash(text).FENDETO64();
        }

        /// <summary>
        /// The values as text, joined with '|'.
        /// </summary>
        public static string JoinAsString(this IEnumerable<object> values)
        {
            // Null items become empty text, e.g. 'a', null, 'b' gives 'a||b'.
            return string.Join("|", values);
        }

        public static int CountChar(this string text, char c)
        {
            return text.Count(t => t == c);
        }

        /// <summary>
        /// The value the text reads as, or null where it reads as none.
        /// </summary>
        public static T? FENDETOToNullable<T>(this string text) where T : struct
        {
            // Blank text gives null. Text that the converter rejects with a format or
            // not-supported error, thrown directly or wrapped, also gives null, e.g. 'abc' for
            // Guid. Other exceptions propagate.
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                return string.IsNullOrWhiteSpace(text) ? (T?)null : (T)converter.ConvertFromInvariantString(text);
            }
            catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException)
            {
                return null;
            }
        }

        /// <summary>
        /// A GDI+ copy of the image.
        /// </summary>
        public static Bitmap ToBitmap(this BitmapSource source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // The frame is encoded as BMP into memory and decoded. The decoded GDI+ bitmap
                // depends on its stream, so it is copied into a new Bitmap before the stream is
                // disposed.
                BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(source));
                encoder.Save(stream);
                using (Bitmap decoded = new Bitmap(stream))
                {
                    return new Bitmap(decoded);
                }
            }
        }
    }

    /// <summary>
    /// A slabtribute's value as the slab store holds it.
    /// </summary>
    public class SlabtributeResult
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// Checks a condition the code relies on; throws with the source and message when it fails.
    /// </summary>
    public static class ExceptionAssertion
    {
        public static void Assert(Func<bool> condition, string source, string message)
        {
            if (!condition())
            {
                // The message reads as the source, a colon and the message.
                throw new InvalidOperationException(source + ": " + message);
            }
        }
    }

    /// <summary>
    /// Comparisons with a tolerance for values computed in steps.
    /// </summary>
    public static class FENDETOMath
    {
        public static bool NearlyEquals(decimal a, decimal b, decimal tolerance = 0.000001M)
        {
            // With the default tolerance of 0.000001, 1.0000005 and 1 count as equal, while
            // 1.00001 and 1 do not.
            return Math.Abs(a - b) <= tolerance;
        }
    }

    /// <summary>
    /// A line of the database's event log (table EventLog).
    /// </summary>
    public class EventLogEntry
    {
        public string User { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// The event log of the database: each entry is written at once, apart from other pending
    /// changes.
    /// </summary>
    public class GallevanEventLog
    {
        private readonly GallevanDBDataContext database;

        public GallevanEventLog(GallevanDBDataContext database)
        {
            this.database = database;
        }

        public void Insert(EventLogEntry entry)
        {
            // Runs its own parameterised INSERT at once with the current UTC time, apart from the
            // context's pending changes.
            database.Database.ExecuteSqlCommand("INSERT INTO EventLog ([User], [Description], [Time]) VALUES (@p0, @p1, @p2)", entry.User, entry.Description, DateTime.UtcNow);
        }
    }

    /// <summary>
    /// Who uses the program: the user the current connection logs in as.
    /// </summary>
    public static class SecurityService
    {
        public class SignedInUser
        {
            public string UserName { get; set; }
        }

        /// <summary>
        /// Builds a new user object on every read, from the Contact of a new DatabaseManagement.
        /// </summary>
        public static SignedInUser CurrentAppTypeSignedInUser => new SignedInUser { UserName = new DatabaseManagement().Contact };
    }
}

namespace ProjectAuthentication
{
    /// <summary>
    /// The digital-slab authentication client's settings: images are hashed this many bytes at a
    /// time.
    /// </summary>
    public static class SSPBClient
    {
        /// <summary>
        /// 65536 bytes, that is 64 KiB, per hash block in FENDETO64(EditableBitmap, int).
        /// </summary>
        public const int IMAGE_CHUNK = 65536;
    }
}
