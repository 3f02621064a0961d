/*
 * Keeps one slab as an entity of the Slabs table, together with its calibrated image, its trace in
 * millimetres, its markup and many fields that live only in memory. SetBitmapAndTrace calibrates
 * and edge-traces an image and trims it. It turns the pixel contours into a millimetre boundary,
 * moves the slab rectangle so the image centroid sits at (0,0), computes area and average
 * brightness, and then builds a thumbnail and saves on a background task. Save writes the image,
 * markup, partial-resolution image, trace, location marks, slabtributes and thumbnail in that
 * order, stops at the first step that returns false, and then strips uncalibrated markers from
 * side files. The Restore and Read methods load those files back, SelfDestruct and DeleteRemnants
 * remove database rows and the files named by slab Guids, and the checksum methods fold file
 * bytes, boundary points and slabtributes into numbers that IsAuthentic compares.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Imaging;
using Imaging.Calibration;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using FenreLor;
using ValtaVel;
using CalvoTia;
using PelleVio;
using GarteLio.Slabtributes;
using Unit = GarviZo.Unit;
using UpdateStatus = Imaging.Calibration.UpdateStatus;

namespace GarteLio.GallevanDatabase
{
    [Table("Slabs")]
    public partial class Slab : ExpandingStateChangeOriginator, IDisposable
    {
        /// <summary>
        /// One serializer for List&lt;TargetGeometry&gt;, shared by SerializeMarkList and
        /// DeserializeMarkList, so both sides of the round trip use the same XML shape and the
        /// serializer is built only once for the type.
        /// </summary>
        private static readonly XmlSerializer xmlSerializerUsedForLocationMarksOnly = new XmlSerializer (typeof (List<TargetGeometry>));

        /// <summary>
        /// Maps internal column keys to display headers, for example "L" to "Usable size" and
        /// "HoldUntil" to "Hold Unt".
        /// </summary>
        private static readonly Dictionary<string, string> defaultColumnTranslations = new Dictionary<string, string>
        {
            { "InventoryID", "Inventory ID" },
            { "SSDescription", "Description" },
            { "SourceID", "Source ID" },
            { "HoldUntil", "Hold Unt" },
            { "Job Type$HoldDate", "Hold Date" },
            { "L", "Usable size" },
            { "CalibrationStatus", "Calibration status" }
        };

        /// <summary>
        /// Width and height of the untrimmed source image, set in SetBitmapAndTrace; they stay 0
        /// until a bitmap has been set.
        /// </summary>
        private int bitmapWidth = 0;
        private int bitmapHeight = 0;
        /// <summary>
        /// Mean red-channel level from CalcAverageColor, clamped to 0..255, or 128 when no sample
        /// point falls inside the boundary.
        /// </summary>
        private int bitmapAverageColorLevel = 0;
        /// <summary>
        /// Stays null until the background task started by SetBitmapAndTrace assigns it, so readers
        /// must allow for null.
        /// </summary>
        private LazyPreload<Bitmap> deferredThumbnailBitmap;
        /// <summary>
        /// Assigned in SetBitmapAndTrace once a trimmed bitmap exists; it defers
        /// BuildCombinedSlabAndMarkup until the value is wanted.
        /// </summary>
        private LazyPreload<EditableBitmap> deferredMarkupBitmap = null;

        public Slab ()
        {
			// We track and trace changes to the Notes property and all of the slabtributes (using name).
			this.WatchProperties("Notes");

            // TracedContours has only a getter, so the constructor is the only place it can be
            // assigned.
            TracedContours = BuildTracedContours();
        }

        /// <summary>
        /// Builds a fixed 1000 by 1000 pixel bitmap at 96 dpi and fills it with a uniform grey of
        /// (178,178,178).
        /// </summary>
        private static EditableBitmap MakeRectangularSlab (Millimeter width, Millimeter length)
        {
            EditableBitmap result = new EditableBitmap (1000, 1000, 96, 96);

            result.Fill (Color.FromArgb (178, 178, 178));

            return result;
        }

        [NotMapped]
        public BasicVector TrimTargetShiftPixels { get; private set; }

        [NotMapped]
        public BoundingBox ImageBounds { get; private set; }

        /// <summary>
        /// Returns null while no boundary exists; otherwise the boundary computes its own area in
        /// square metres. SetBitmapAndTrace calls it only after it has built the boundary.
        /// </summary>
        protected UnitArea<Meter> CalcArea ()
        {
            if (null == Boundary)
                return null;
            else
            {
                UnitArea<Meter> baseResult = Boundary.CalculateArea ();

                return baseResult;
            }
        }

        /// <summary>
        /// Samples the trimmed bitmap on a grid with one-pixel spacing over WorkingBounds. For each
        /// grid point it picks the first of five nearby positions that lies inside the boundary
        /// polygon and adds that pixel's red value. The result goes into bitmapAverageColorLevel.
        /// Without a boundary the method returns and the previous level stays.
        /// </summary>
        protected void CalcAverageColor ()
        {
            if (null == Boundary)
                return;

            int count = 0;
            double colorSum = 0;
            BoundingBox box = this.WorkingBounds;
            Unit.Meter meterResX;
            Unit.Meter meterResY;
            int resolutionAdjustment = 0;

            // A non-zero partial-resolution size takes priority. Its single scalar serves both
            // axes and is divided by 1000 to turn millimetres into metres.
            if (null != this.PartialResPixelSize && false == this.PartialResPixelSize.IsZero)
            {
                meterResX = new Unit.Meter(this.PartialResPixelSize.MillimetersPerPixelScalar / 1000.0);
                meterResY = new Unit.Meter(this.PartialResPixelSize.MillimetersPerPixelScalar / 1000.0);
                resolutionAdjustment = 0;
            }
			else
            {
				// Otherwise the full-resolution pixel size is used, separately for each axis.
				// resolutionAdjustment stays 0 on both paths, so the grid starts at index 2.
				meterResX = new Unit.Meter ((Millimeter)this.PixelSize.MillimetersPerPixelX);
				meterResY = new Unit.Meter ((Millimeter)this.PixelSize.MillimetersPerPixelY);
			}

            // The upper limit is the box width in pixels. For example, a box 0.5 m wide with 0.001
            // m pixels gives an upper limit of 500, so x runs from 2 to 500.
            int xLowerLimit = 2 - resolutionAdjustment;
            int xUpperLimit = (int)(box.X.Size / meterResX);

            // Very narrow boxes get a wider range so that some points are still sampled. With an
            // upper limit of 3 and a lower limit of 2, the gap of 1 is at most 2, so the range
            // becomes 0 to 8.
            if (xUpperLimit - 2 <= xLowerLimit)		// adjust for small slabs!
            {
                xUpperLimit += 5;
                xLowerLimit -= 2;
            }

            // The same limits and the same widening apply along y.
            int yLowerLimit = 2 - resolutionAdjustment;
            int yUpperLimit = (int)(box.Y.Size / meterResY);

            if (yUpperLimit - 2 <= yLowerLimit)
            {
                yUpperLimit += 5;
                yLowerLimit -= 2;
            }

            for (int x = xLowerLimit; x <= xUpperLimit; x++)
            {
                for (int y = yLowerLimit; y <= yUpperLimit; y++)
                {
                    // Each sample sits two pixels past its index from the box's lower bound. With
                    // index x = 2, the sample lies four pixel widths inside the box.
                    double dx = box.X.LowerBounds + (x + 2) * meterResX;
                    double dy = box.Y.LowerBounds + (y + 2) * meterResY;

                    BasicPoint test = new BasicPoint(dx, dy);
                    // The positions are tried in a fixed order: the point itself, then (+1,+1),
                    // (-1,-1), (+1,-1) and (-1,+1) pixels. The point is skipped when all five lie
                    // outside, and otherwise the last position tested is the one sampled.
                    if (false == this.Boundary.PathsAtMillimeterResolution.PointInPolygon(test))
                    {
                        test = new BasicPoint(dx + meterResX, dy + meterResY);
                        if (false == this.Boundary.PathsAtMillimeterResolution.PointInPolygon(test))
                        {
                            test = new BasicPoint(dx - meterResX, dy - meterResY);
                            if (false == this.Boundary.PathsAtMillimeterResolution.PointInPolygon(test))
                            {
                                test = new BasicPoint(dx + meterResX, dy - meterResY);
                                if (false == this.Boundary.PathsAtMillimeterResolution.PointInPolygon(test))
                                {
                                    test = new BasicPoint(dx - meterResX, dy + meterResY);
                                    if (false == this.Boundary.PathsAtMillimeterResolution.PointInPolygon(test))
                                        continue;
                                }
                            }
                        }
                    }

                    // The metre coordinates are divided by the pixel size, with no subtraction of
                    // the box's lower bound, and the row is counted down from the trimmed bitmap's
                    // height.
                    Point pixelPoint = new Point(
                        (int)(test.X / meterResX) - resolutionAdjustment,
                        this.TrimmedBitmap.Height - (int)(test.Y / meterResY) - resolutionAdjustment);
                    // The trace runs upwards from the image's bottom row. Only the red channel is
                    // averaged, as a brightness level.
                    colorSum += this.TrimmedBitmap.GetPixel(pixelPoint.X, pixelPoint.Y).R;
                    ++count;
                }
            }

            // With 200 samples summing to 30000 the level is 150. With none, the level is set to
            // the mid value 128 instead of dividing by zero.
            if (count > 0)
                this.bitmapAverageColorLevel = (int)Math.Max(0, Math.Min(colorSum / count, 255));
            else
                this.bitmapAverageColorLevel = 128;
        }

        /// <summary>
        /// Returns without changing the slab when the image or calibration is null, when
        /// calibration reports invalid, or when any step throws; each failure is only written to
        /// the trace log. On success it edge-traces the calibrated image against its own background
        /// colour and hands the result to the second overload, with the pixel size read from the
        /// image and an origin of (0,0).
        /// </summary>
        public void SetBitmapAndTrace (EditableBitmap source, CalibrationData2 calibration, UpdateStatus statusFunction, bool rotatedCamera, bool precalibrated, bool trimToValidArea = false, bool ignoreLighting = false)
        {
            if (null == source || null == calibration)
                return;

            bool valid = false;

            List<System.Collections.Generic.List<Point>> bitmapTrace;

            try
            {
                // The image is calibrated through the Calibrator unless it already is, then traced.
                if (!precalibrated)
                    source = new GarteLio.Calibration.Calibrator (calibration, false, ignoreLighting).GetCompleteCalibratedImage (source.ToBitmap (), statusFunction, rotatedCamera, false, out valid, trimToValidArea);
                else
                    valid = true;

                // A calibrated image is traced only when the Calibrator reported it valid and
                // returned an image. A precalibrated image counts as valid.
                if (valid && null != source)
                    bitmapTrace = source.CreateEdgeTrace (source.DefaultBackgroundColor, 4);
                else
                {
                    System.Diagnostics.Trace.WriteLine("SetBitmapandTrace:  No calibration for image");
                    return;
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("exception " + e.Message);
                return;
            }

            // The calibrated image replaces the original from here on, so the pixel size and
            // background colour come from it.
            this.SetBitmapAndTrace (source, source.DefaultBackgroundColor, source.DeterminePixelSize (), bitmapTrace, new PointF (0, 0));
        }

        /// <summary>
        /// Builds all derived geometry from one traced image, in an order that matters. PixelSize
        /// is assigned before SetSlabOriginAtCentroid, which reads it. Boundary, WorkingBounds,
        /// PixelSize and TrimmedBitmap all exist before CalcArea and CalcAverageColor run.
        /// </summary>
        public void SetBitmapAndTrace (EditableBitmap source, Color backgroundColor, MillimetersPerPixel pixelSize, List<List<Point>> bitmapTrace, PointF bitmapOrigin)
        {
            if (null == source || null == backgroundColor)
                return;

            // The status is set first, so the storage file name built later by
            // GetStoragePathExtraData already carries the calibration extension.
            this.CalibrationStatus = SM.Slab.Calibration_Status.CALIBRATED_TRACED;

            // The trimmed minimum corner in millimetres, using this call's pixel size. It becomes
            // the lower-left corner of the slab rectangle in SetSlabOriginAtCentroid.
            Millimeter a = new Millimeter (this.TrimmedMinx * pixelSize.MillimetersPerPixelX);
            Millimeter b = new Millimeter (this.TrimmedMiny * pixelSize.MillimetersPerPixelY);

            // The trimmed bitmap must exist before the origin is moved to its centroid. The area
            // and average colour are then computed on that bitmap, so the trace is built in it:
            // shifted by where the trimmed bitmap starts and flipped against its height.
            this.TrimmedBitmap = GetTrimmedBitmap (source, backgroundColor, bitmapTrace, out Point trimmedOrigin);

            var y = this.TrimmedBitmap.Height;
            this.Boundary = this.BuildTrace (y, pixelSize, bitmapTrace, new PointF (bitmapOrigin.X + trimmedOrigin.X, bitmapOrigin.Y + trimmedOrigin.Y));
            // This outline is replaced a few lines below by the rectangle that
            // SetSlabOriginAtCentroid builds.
            this.UsableAreaL = this.Boundary.Outline;
            this.PixelSize = pixelSize;

            // These hold the size of the source image before trimming, not the size of
            // TrimmedBitmap.
            this.bitmapHeight = source.Height;
            this.bitmapWidth = source.Width;

            SetSlabOriginAtCentroid (this.TrimmedBitmap, a, b);

            this.Area = this.CalcArea ();
            this.CalcAverageColor ();

            if (this.TrimmedBitmap != null)
            {
                // The markup composite is only wrapped here; the second argument is passed
                // straight to LazyPreload.
                this.deferredMarkupBitmap = new LazyPreload<EditableBitmap>(() => this.BuildCombinedSlabAndMarkup (), false);

                // The thumbnail is built and the save runs on a thread-pool task only for a
                // non-empty trimmed bitmap. Thumbnail and DeferredThumbnailBitmap can therefore
                // still be null right after this method returns.
                if (this.TrimmedBitmap.Width != 0 && this.TrimmedBitmap.Height != 0)
                {
                    System.Threading.Tasks.Task.Run (new Action (() =>
                    {
                        this.deferredThumbnailBitmap = new LazyPreload<Bitmap>(() => this.BuildThumbnail (false));
                        this.Thumbnail = this.DeferredThumbnailBitmap.Value.ToBitmapSource ();

                        try
                        {
                            this.SaveAllData();
                        }
                        catch (SqlException e)
                        {
                            // A duplicate-key failure gives the slab a fresh Guid, but this task
                            // does not save again. Any other SQL error ends the task silently.
                            if (e.Message.Contains ("Violation of PRIMARY KEY constraint"))
                                this.SlabID = Guid.NewGuid ();
                        }
                    }));
                }
            }
        }

        /// <summary>
        /// Uses an origin of (0,0), so only the working-bounds offsets shift the points.
        /// </summary>
        public List<List<BasicPoint>> BuildTrace (int ysize, MillimetersPerPixel pixelSize, List<List<Point>> bitmapTrace)
        {
            //  This is the case where the origin is in the lower left? corner of the image and the trace has not been shifted.
            return this.BuildTrace (ysize, pixelSize, bitmapTrace, new PointF (0, 0));
        }

        /// <summary>
        /// Converts pixel contours to points in millimetres relative to the calibration origin.
        /// Division binds before subtraction, so offsetX is the origin's X minus the working lower
        /// bound in pixels. For example, origin X 10, lower bound 0 and 0.5 mm per pixel give
        /// offsetX 10, and pixel x 110 becomes 0.5 × (110 − 10) = 50 mm. offsetY is the working
        /// height in pixels minus the origin's Y, plus the lower bound in pixels.
        /// </summary>
        public List<List<BasicPoint>> BuildTrace (int ysize, MillimetersPerPixel pixelSize, List<List<Point>> bitmapTrace, PointF bitmapOrigin)
        {
            List<List<BasicPoint>> result = new List<List<BasicPoint>> ();

            //  First adjust the image to a origin at 0, 0
            //  This is currently done after the image has already been trimmed.
            double offsetX = Math.Round (bitmapOrigin.X - this.WorkingBounds.X.LowerBounds / pixelSize.MillimetersPerPixelX);
            double offsetY = Math.Round ((this.WorkingBounds.Y.Size / pixelSize.MillimetersPerPixelY) - (bitmapOrigin.Y - this.WorkingBounds.Y.LowerBounds / pixelSize.MillimetersPerPixelY));

            //  Convert from pixels to mm and shift by the offset so that the point is in relation to
            //  the origin for calibration.
            foreach (System.Collections.Generic.List<Point> bitmapContour in bitmapTrace)
            {
                // Each contour keeps its point order. Y is measured from ysize, so rows that go
                // down in the image become millimetres that go up.
                result.Add (bitmapContour.Select (p => new BasicPoint (pixelSize.MillimetersPerPixelX * (p.X - offsetX), pixelSize.MillimetersPerPixelY * (ysize - p.Y - offsetY))).ToList ());
            }

            return result;
        }

		/// <summary>
		/// Sets A, B, X and Y to the trimmed image's rectangle, finds the image centroid, and
		/// shifts all four corners so that the centroid becomes (0,0). Example at 1 mm per pixel: a
		/// 100×50 image with A = B = 0 and a centroid at pixel (50,20) gives Origin (50,30). That
		/// yields A = −50, B = −30, C = 50, D = 20, with X = 100 and Y = 50.
		/// </summary>
		private void SetSlabOriginAtCentroid (EditableBitmap processedImage, Millimeter trimmedMinX, Millimeter trimmedMinY)
		{
			// The slab's rectangle is the trimmed image, from its lower-left corner.
			this.A = trimmedMinX;
			this.B = trimmedMinY;
			// This reads this.PixelSize, so the caller must assign PixelSize before calling.
			this.X = new Millimeter(processedImage.Width * this.PixelSize.MillimetersPerPixelX);
			this.Y = new Millimeter(processedImage.Height * this.PixelSize.MillimetersPerPixelY);

			Centroider centroider = new Centroider(processedImage);
			CentroidStatistics stats = centroider.ComputeStatistics();
			PointF pointF = new PointF((float)stats.CentroidX, (float)stats.CentroidY);

			Millimeter mmx = new Millimeter(pointF.X * this.PixelSize.MillimetersPerPixelX);
			// The centroid row is flipped against the image height, the same way as the trace, so
			// both use upward y.
			Millimeter mmy = new Millimeter((processedImage.Height - pointF.Y) * this.PixelSize.MillimetersPerPixelY);

			List<BasicPoint> origpts = new List<BasicPoint>(new BasicPoint[] {
				new BasicPoint(this.A, this.B), new BasicPoint(this.A.Datum + this.X.Datum, this.B), new BasicPoint(this.A.Datum + this.X.Datum, this.B.Datum + this.Y.Datum), new BasicPoint(this.A, this.B.Datum + this.Y.Datum) });

			this.Origin = new BasicPoint(mmx, mmy);
			List<BasicPoint> newpts = new List<BasicPoint>(new BasicPoint[] {
				new BasicPoint(origpts[0].X - this.Origin.X, origpts[0].Y - this.Origin.Y),
				new BasicPoint(origpts[1].X - this.Origin.X, origpts[1].Y - this.Origin.Y),
				new BasicPoint(origpts[2].X - this.Origin.X, origpts[2].Y - this.Origin.Y),
				new BasicPoint(origpts[3].X - this.Origin.X, origpts[3].Y - this.Origin.Y) }
			);
			// The shift leaves X and Y unchanged, but they are recomputed from the shifted
			// corners.
			this.A = new Millimeter(newpts[0].X);
			this.B = new Millimeter(newpts[0].Y);
			this.X = new Millimeter(newpts[1].X - newpts[0].X);
			this.Y = new Millimeter(newpts[3].Y - newpts[0].Y);

			// C and D are the shifted corner opposite (A,B).
			this.C = new Millimeter(newpts[2].X);
			this.D = new Millimeter(newpts[2].Y);

			// The usable fields copy the full rectangle, and UsableAreaL becomes that rectangle,
			// replacing the boundary outline set earlier.
			this.UsableA = this.A;
			this.UsableB = this.B;
			this.UsableC = this.C;
			this.UsableD = this.D;
			this.UsableAreaL = new BasicL2D(new List<List<BasicPoint>> { newpts });
			this.UsableX = this.X;
			this.UsableY = this.Y;
		}

		/// <summary>
		/// A change to Notes or Slabtributes saves the image again; when the first save returns
		/// false, it tries once more and ignores the second result.
		/// </summary>
		private void ReschannelCallback (object sender, PropertyChangedEventArgs subscribed)
		{
			switch (subscribed.PropertyName)
			{
				case "Notes":
				case "Slabtributes":
					if (!this.SaveImage ())
						SaveImage ();	// Give it one more shot.
					break;
			}
		}

		public void Dispose ()
		{
			// This passes true, so child slabs are disposed as well.
			this.Dispose (true);
		}

		// Protected implementation of Dispose pattern.
		protected virtual void Dispose (bool disposing)
		{
			// Unsubscribe from our WatchProperties
			this.UnwatchProperties ();

            // Releases bitmaps and clears the navigation collections on both paths of the
            // disposing flag.
            this.ScanSlabs = null;
            // The trimmed bitmap is disposed and set to null, so a second Dispose skips it.
            if (this.TrimmedBitmap != null)
            {
                this.TrimmedBitmap.Dispose ();
                this.TrimmedBitmap = null;
            }

            this.Thumbnail = null;

            this.PartialRes?.Dispose ();
            this.PartialRes = null;

            this.MarkupBitmap?.Dispose ();
            this.MarkupBitmap = null;

            this.JobSlabs = null;

            this.JobItemContours = null;

            // Only the disposing path walks ChildrenSlabs, disposing each child with its own
            // children in turn before the collection is set to null.
            if (disposing)
            {
                // Free any other managed objects here.
                foreach (Slab child in this.ChildrenSlabs)
                    child.Dispose ();
                this.ChildrenSlabs = null;
            }
		}

        #region Properties

        /// <summary>
        /// The primary key. Equals and GetHashCode rely on it, and RemoveDataFiles and
        /// DeleteRemnants name files after it.
        /// </summary>
        [Key]
        public Guid SlabID { get; set; }

        /// <summary>
        /// Remnant slabs point to their parent here. SelfDestruct and DeleteRemnants find the
        /// children through this column.
        /// </summary>
        public Guid? ParentSlabUID { get; set; }

        /// <summary>
        /// Foreign key for the Calibration navigation property below.
        /// </summary>
        public Guid? CalibrationUID { get; set; }

        /// <summary>
        /// Mixed into every GetChecksum step and into the top bit of GetHashCode.
        /// </summary>
        public int Template { get; set; }

        /// <summary>
        /// Limited to 32 characters in the column.
        /// </summary>
        [StringLength(32)]
        public string InventoryID { get; set; }

        /// <summary>
        /// The text of the slab's barcode label; no column of the slab table holds it.
        /// </summary>
        [NotMapped]
        public string BarcodeText { get; set; }

        [ForeignKey("CalibrationUID")]
        public virtual Calibration Calibration { get; set; }

        /// <summary>
        /// Like the other navigation collections, this is cleared and set to null by
        /// UnloadDeferredData.
        /// </summary>
        public virtual ICollection<JobItemContour> JobItemContours { get; set; }

        public virtual ICollection<JobSlab> JobSlabs { get; set; }

        public virtual ICollection<ScanSlab> ScanSlabs { get; set; }

        public virtual ICollection<Scans> Scans { get; set; }

        /// <summary>
        /// Children are disposed recursively by Dispose(true).
        /// </summary>
        public virtual ICollection<Slab> ChildrenSlabs { get; set; }

        public virtual ICollection<PurchaseOrderLineItemSlab> PurchaseOrderLineItemSlabs { get; set; }

        [ForeignKey("ParentSlabUID")]
        public virtual Slab ParentSlab { get; set; }

        [NotMapped]
        public Meter Length { get; set; }

        [NotMapped]
        public Meter Width { get; set; }

        [NotMapped]
        public string NominalLength { get; set; }

        [NotMapped]
        public string NominalWidth { get; set; }

        [NotMapped]
        public Millimeter Thickness { get; set; }

        [NotMapped]
        public Millimeter ThicknessActual { get; set; }

        [NotMapped]
        public UnitArea<Meter> Area { get; set; }

        /// <summary>
        /// Set by SetBitmapAndTrace and read by CalcAverageColor and SetSlabOriginAtCentroid to
        /// turn pixels into millimetres.
        /// </summary>
        [NotMapped]
        public MillimetersPerPixel PixelSize { get; set; }

        /// <summary>
        /// When it is non-null and non-zero, CalcAverageColor uses its single scalar for both axes
        /// instead of PixelSize.
        /// </summary>
        [NotMapped]
        public MillimetersPerPixel PartialResPixelSize { get; set; }

        /// <summary>
        /// Set by GetFileToHash and compared with the authentication checksums in IsAuthentic and
        /// IsSlabtributesAuthentic.
        /// </summary>
        [NotMapped]
        public ulong AuthenticDigitalSlab { get; set; }

        /// <summary>
        /// The image centroid in millimetres, measured from the lower-left corner of the trimmed
        /// image before the shift.
        /// </summary>
        [NotMapped]
        public BasicPoint Origin { get; set; }

        [NotMapped]
        public BasicL2D UsableAreaL { get; set; }

        [NotMapped]
        public Millimeter UsableA { get; set; }

        [NotMapped]
        public Millimeter UsableB { get; set; }

        [NotMapped]
        public Millimeter UsableC { get; set; }

        [NotMapped]
        public Millimeter UsableD { get; set; }

        [NotMapped]
        public Millimeter UsableX { get; set; }

        [NotMapped]
        public Millimeter UsableY { get; set; }

        [NotMapped]
        public Angle UsableRotation { get; set; }

        [NotMapped]
        public GarteLio.Slab.SaveStatusList SaveStatus { get; set; }

        /// <summary>
        /// Recomputed on every read, so it follows changes to the attributes, the SlabID and the
        /// calibration status.
        /// </summary>
        public string StoragePathExtraData
        {
            get
            {
                return GetStoragePathExtraData ();
            }
        }

        /// <summary>
        /// Picks the base name from the "Inventory ID" attribute, then from "SourceID", then from
        /// the SlabID. A traced slab gets the calibration extension, and ".jpg" is always appended.
        /// For example, Inventory ID "A12" on an uncalibrated slab gives "A12.jpg".
        /// </summary>
        protected virtual string GetStoragePathExtraData ()
        {
            string filename = "";
            if (null != this.AttributeDictionary && this.AttributeDictionary.ContainsKey ("Inventory ID"))
                filename += this.AttributeDictionary["Inventory ID"] as string;
            else
                if (null != this.AttributeDictionary && this.AttributeDictionary.ContainsKey ("SourceID"))
                filename += this.AttributeDictionary["SourceID"] as string;
            else
                    if (null != this.SlabID)
                filename += this.SlabID.ToString ();
            else
                filename += "NoName";

            if (this.CalibrationStatus == SM.Slab.Calibration_Status.CALIBRATED_TRACED)
                filename += GallevanDBDataContext.CalibrationExtension2020(this.Calibration);

            filename += ".jpg";

            return filename;
        }

        /// <summary>
        /// Checks the disk on every read; nothing is cached.
        /// </summary>
        public bool MarkupAvailable
        {
            get
            {
                return File.Exists (this.MarkupFilename);
            }
        }

        /// <summary>
        /// Replace removes every ".jpg" in the name, not just the final one: "A12.jpg" becomes
        /// "A12".
        /// </summary>
        public string Title
        {
            get
            {
                return this.GetStoragePathExtraData ().Replace (".jpg", "");
            }
        }

		[NotMapped]
		public FileHelper FileHelper { get; set; }		// Used solely for determining filenames and paths for store image data.

		[NotMapped]
		public GallevanDBDataContext Database { get; set; }

		/// <summary>
		/// Members the base class resolves are returned first. An unknown name is looked up among
		/// the slabtribute definitions in the database, and its value comes from GetSlabtribute.
		/// The value is written back into AttributeDictionary only when that key already exists.
		/// When the key is absent the method returns false and skips the dependency lookup.
		/// </summary>
		public override bool TryGetMember (GetMemberBinder binder, out object result)
		{
			var inherited = base.TryGetMember (binder, out result);

			// An inherited member is returned first. Only unknown names are looked up among the
			// slabtribute definitions.
			if (null != result) // StateChangeOriginator or ExpandingBase already found a value to return.
				return inherited;

			// Each lookup of an unresolved name opens a fresh data context and runs one query.
			var db = new GallevanDBDataContext ();

			result = db.SlabtributeDefinitions
							.Where (t => t.Name == binder.Name)
							.FirstOrDefault ();

			if (null != result) // The named member is a slabtribute / attribute.
			{
                var typeString = "N/A";
				string enumType;
				string originType;          // This will be the orginal type, but is just a holder for now.

				// With the fixed "N/A" string there is no colon, so enumType is "N/A" and
				// originType is null.
				SlabtributeTypeStringToCSType (typeString, out enumType, out originType);
				result = this.GetSlabtribute (name: binder.Name);

                // Values stored as long are turned into double using the enum type string.
                if (null != result && result.GetType () == typeof (long))
                {
                    result = SlabtributeMath.ConvertToDouble ((long)result, enumType);
                }

                // Remove then Add replaces the cached value for an existing key.
                if (null != this.AttributeDictionary && this.AttributeDictionary.ContainsKey (binder.Name))
                {
                    this.AttributeDictionary.Remove (binder.Name);
                    this.AttributeDictionary.Add (binder.Name, result);
                }
                else
                    return false;
            }

			if (null != binder && null != binder.Name)
				DoPropertyDependencyLookup (typeof (Slab), binder.Name); // Let the subclass initialize-on-demand...

			// Success means a non-null value. A defined slabtribute with a null value still
			// reports failure.
			return null != result;
		}

		/// <summary>
		/// Splits a fully qualified type string such as "Slab:MACHI_INDX" into its enumeration type
		/// and its origin type.
		/// </summary>
		/// <param name="typeString">The type string.</param>
		/// <param name="enumType">The enumeration type.</param>
		/// <param name="originType">The type of the origin.</param>
		private static void SlabtributeTypeStringToCSType (string typeString, out string enumType, out string originType)
		{
			// "Slab:MACHI_INDX" gives the enum type "Slab" and the origin type "MACHI_INDX". A
			// string with two colons, such as "a:b:c", has three parts, so only the enum type "a"
			// is kept and the origin type is null.
			var parts = typeString.Split (':');
			enumType = parts[0];

			if (parts.Length == 2)
			{
				originType = parts[1];
			}
			else
			{
				originType = null;
			}
		}

        /// <summary>
        /// Loads the attribute dictionary on the first property read, so the base lookup sees
        /// slabtributes.
        /// </summary>
        protected override T GetProperty<T> ([CallerMemberName] string name = null)
        {
            if (null == this.AttributeDictionary)
                this.LoadAttributeDictionary ();
            return base.GetProperty<T> (name);
        }

        /// <summary>
        /// True only when every default slabtribute name is a key in AttributeDictionary. The
        /// default set is built again on each read.
        /// </summary>
        public bool SlabtributesLoaded
        {
            get
            {
                List<string> defaultSlabtributeNames = SlabtributeDefinitionSet.BuildDefaultSlabtributesTo57 ().Select (d => d.Name).ToList ();

                foreach (var name in defaultSlabtributeNames)
                {
                    if (!this.AttributeDictionary.ContainsKey (name))
                        return false;
                }
                return true;
            }
        }

        [NotMapped]
        public VendorProduct.SlabtributeStates SlabtributeState { get; set; }

        [NotMapped]
        public string StorageID { get; set; }

        public List<string> ToolTipSlabtributes { get; set; }

		#endregion

		#region Imaging and Trace

		/// <summary>
		/// Null until the background task in SetBitmapAndTrace runs, and after UnloadDeferredData.
		/// </summary>
		public LazyPreload<Bitmap> DeferredThumbnailBitmap
		{
			get
			{
				return this.deferredThumbnailBitmap;
			}
		}

		[NotMapped]
		public BitmapSource Thumbnail { get; set; } = null;

		[NotMapped]
		public EditableBitmap PartialRes { get; set; }

		/// <summary>
		/// Reports the size of the source image before trimming.
		/// </summary>
		public int BitmapWidth
		{
			get
			{
				return this.bitmapWidth;
			}
		}

		public int BitmapHeight
		{
			get
			{
				return this.bitmapHeight;
			}
		}

		/// <summary>
		/// Reads 0 before CalcAverageColor has run.
		/// </summary>
		public int BitmapAverageColorLevel
		{
			get
			{
				return this.bitmapAverageColorLevel;
			}
		}

		/// <summary>
		/// Saved as the main image file by SaveImage and disposed in Dispose.
		/// </summary>
		[NotMapped]
		public EditableBitmap TrimmedBitmap {get; set;} = null;

		public LazyPreload<EditableBitmap> DeferredMarkupBitmap
		{
			get
			{
				return this.deferredMarkupBitmap;
			}
		}

		/// <summary>
		/// When it is null, SaveMarkupImage deletes any markup file at the slab's markup path.
		/// </summary>
		[NotMapped]
		public EditableBitmap MarkupBitmap {get; set;} = null;

		/// <summary>
		/// Saved as XML by SaveLocationMarks. RestoreLocationMarks sets an empty list, not null,
		/// when nothing can be read.
		/// </summary>
		[NotMapped]
		public List<TargetGeometry> LocationMarks {get; set;} = null;

		/// <summary>
		/// Written to the ".trace" file by SaveTrace and reloaded by RestoreTrace.
		/// </summary>
		[NotMapped]
		public List<List<BasicPoint>> Trace {get; set;} = null;

		/// <summary>
		/// Filled only by RestoreTraceUnusableArea.
		/// </summary>
		[NotMapped]
		public List<List<BasicPoint>> TraceUnusableAreas {get; set;} = null;

		[NotMapped]
		public string View {get; set;} = null;

		[NotMapped]
		public List<Contour> TracedContours
		{
			get;
		}

		#endregion

		/// <summary>
		/// Truncates each coordinate toward zero and flips y against yRes: the point (10.7, 3.2)
		/// with yRes 100 becomes pixel (10, 97).
		/// </summary>
		Point[] GetPointsForRegion(List<BasicPoint> points, int yRes)
		{
			return points.Select(p=>new Point((int)p.X, yRes-(int)p.Y)).ToArray();
		}

        /// <summary>
        /// Releases the navigation collections, the thumbnail and the attribute dictionary so a
        /// loaded slab can be trimmed down in memory. All steps share one try block, so the first
        /// exception is logged and the steps after it are skipped.
        /// </summary>
        public virtual void UnloadDeferredData ()
        {
            try
            {
                this.FileHelper = null;

                this.ChildrenSlabs.Clear ();
                this.ChildrenSlabs = null;

                this.ParentSlab = null;

                this.JobItemContours.Clear ();
                this.JobItemContours = null;

                this.PurchaseOrderLineItemSlabs.Clear ();
                this.PurchaseOrderLineItemSlabs = null;

                this.JobSlabs.Clear ();
                this.JobSlabs = null;

                this.ScanSlabs.Clear ();
                this.ScanSlabs = null;

                // The thumbnail is disposed and the field set to null, so DeferredThumbnailBitmap
                // reads null afterwards.
                if (this.DeferredThumbnailBitmap.Value != null)
                {
                    this.DeferredThumbnailBitmap.Value.Dispose ();
                    this.deferredThumbnailBitmap = null;
                }

                if (this.DeferredTrimmedBitmap != null)
                    this.DeferredTrimmedBitmap.Dispose ();

                this.AttributeDictionary.Clear ();
                this.AttributeDictionary = null;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine ("Exception caught: " + e.Message);
            }
        }

		/// <summary>
		/// Deletes the slab's dependent rows in a fixed order, saving after each group, then
		/// removes the slab itself or hands it to ViewUpdate, and finally deletes its files. Any
		/// exception returns 0 with nothing disposed. Otherwise the ViewUpdate result is returned,
		/// or 0 when no view was given.
		/// </summary>
		public int SelfDestruct (bool dispose, string view = "MasterSlabView")
		{
			using (GallevanDBDataContext db = new GallevanDBDataContext ())
			{
				int returnValue = 0;
				try
				{
					//Removes slabs from JobsItemContour
					db.JobItemContours.RemoveWhere(c => c.SlabUID == this.SlabID);

					// Contour and scan rows go first and are saved before the job items and
					// scan-slab links that refer to the same slab are removed.
					db.Scans.RemoveWhere(s => s.SlabUID == this.SlabID);

					db.SaveChanges();

					foreach (var item in db.JobItems
											.Where (c => c.Slabs.Any (s => s.SlabUID == this.SlabID))
											.ToList ())
						db.JobItems.Remove (item);


					//Removes slabs from Scan_Slabs
					foreach(var a in db.Scan_Slabs.Where(c => c.SlabUID == this.SlabID).ToList())
						db.Scan_Slabs.Remove(a);
                    db.SaveChanges();

                    // Only a null or empty view deletes rows directly. Children are called with
                    // the default view, so each of them goes through ViewUpdate in its own
                    // context.
                    if (null == view || string.IsNullOrEmpty (view))
                    {
                        db.Slabs.RemoveWhere (c => c.SlabID == this.SlabID);
                        foreach (var a in db.Slabs.Where (c => c.ParentSlabUID == this.SlabID).ToList ())
                            a.SelfDestruct (dispose);
                        db.SaveChanges ();
                    }
                    else
                        returnValue = db.ViewUpdate(view, Type.GetType("GallevanDatabase.Slab"), this);

					// The final save runs on both branches before the files are removed.
					db.SetAndSave ();

					// Removes Slab Files
					this.RemoveDataFiles();
				}
				catch
				{
					// A failure anywhere, including in the file deletions, reports 0 and leaves
					// the slab undisposed.
					return 0;
				}


				// Disposal happens only after the database work and file removal have finished.
				if (dispose)
					this.Dispose();

				return returnValue;
			}
		}

		/// <summary>
		/// Deletes up to four files named after the SlabID: the image, its thumbnail, the markup
		/// image and the location-mark file. Files that are absent are skipped.
		/// </summary>
		protected virtual void RemoveDataFiles()
        {
            // The file names are those the save writes, the Guid with hyphens. These
            // must match the names DeleteRemnants removes.
            string sid = this.SlabID.ToString();
            string path = StorageProvider.GetResourcePath(sid + ".jpg");
            if(File.Exists(path))
                File.Delete(path);

			path = StorageProvider.GetResourcePath(sid + ".jpg.thumbnail.jpg");
            if(File.Exists(path))
                File.Delete(path);
            path = StorageProvider.GetResourcePath(sid + ".mark.jpg");
            if(File.Exists(path))
                File.Delete(path);
            path = StorageProvider.GetResourcePath(sid + ".mark");
            if(File.Exists(path))
                File.Delete(path);
		}

        /// <summary>
        /// Removes all the remnant slabs of this slab from the database and deletes their data files.
        /// </summary>
        public void DeleteRemnants ()
        {
            // The remnant IDs are collected first, so their files are deleted before the rows are
            // removed and saved.
            var dbase = new GallevanDBDataContext ();

            var remnants = dbase.Slabs
                                .Where(c => c.ParentSlabUID == this.SlabID)
                                .Select(s => s.SlabID)
                                .ToList()
                                ;
            foreach (var id in remnants)
            {
                StorageProvider.DeleteResource(id.ToString() + ".jpg");
                StorageProvider.DeleteResource(id.ToString() + ".jpg.thumbnail.jpg");
                StorageProvider.DeleteResource(id.ToString() + ".mark.jpg");
                StorageProvider.DeleteResource(id.ToString() + ".mark");
            }

            // One RemoveWhere and one SetAndSave remove every child row at once.
            dbase.Slabs.RemoveWhere(r => r.ParentSlabUID == this.SlabID);
            dbase.SetAndSave ();
        }

        /// <summary>
        /// Runs the save steps one after another; each step runs only when the one before it
        /// returned true. An empty SlabID is recorded in SaveErrors but does not stop the steps,
        /// and it still makes the method return false. RemoveInvalidDataFiles runs on both the
        /// success and the failure path.
        /// </summary>
        public bool Save (bool justSlabtributes, IProgress<uint> iProgressHandler)
        {
            bool result = true;

            if (this.SlabID == Guid.Empty)
            {
                result = false;
                this.SaveErrors += "No valid SlabID\n";
            }

            // The order is image, markup, partial-res, trace, location marks, slabtributes,
            // thumbnail. SaveTrace and SaveLocationMarks return true in every case, and
            // SaveMarkupImage returns false only on an exception.
            if (this.SaveImage ())
                if (this.SaveMarkupImage())
			    if (this.SavePartialRes())
			    if (this.SaveTrace())
				if (this.SaveLocationMarks())
					if (this.SaveSlabtributes ())
				if (this.SaveThumbnail ())
				{
					this.RemoveInvalidDataFiles ();
					return result;
				}

			this.RemoveInvalidDataFiles ();
			return false;
        }

        /// <summary>
        /// Writes the trimmed bitmap and a fresh thumbnail next to it, after copying existing files
        /// to ".old" backups. Both writes are attempted even if the first fails; each failure adds
        /// a line to SaveErrors and makes the result false. An exception adds its message and
        /// returns false.
        /// </summary>
        protected internal bool SaveImage()
        {
            try
            {
                bool result = true;
				ulong digest = 0;

                string jpgFilename = StorageProvider.GetResourcePath(this.StoragePath, this.StoragePathExtraData);

                string directory = new FileInfo(jpgFilename).DirectoryName;
                if (!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                // A backup is made only while no ".old" file exists, so the first backup is kept
                // and later saves do not replace it.
                if (File.Exists(this.MarkupFilename) && !File.Exists(this.MarkupFilename + ".old"))
                    File.Copy(this.MarkupFilename, this.MarkupFilename + ".old");
                if (File.Exists(jpgFilename) && !File.Exists(jpgFilename + ".old"))
                    File.Copy(jpgFilename, jpgFilename + ".old");
                if (File.Exists(jpgFilename + ".thumbnail.jpg") && !File.Exists(jpgFilename + ".thumbnail.jpg.old"))
                    File.Copy(jpgFilename + ".thumbnail.jpg", jpgFilename + ".thumbnail.jpg.old");

                if (!SaveImageJpgPng(jpgFilename, this.TrimmedBitmap, out digest))
                {
                    // The first entry has no leading space; later entries are separated by one.
                    if (this.SaveErrors == null)
                        this.SaveErrors += "SaveImageJpgPng (";
                    else
                        this.SaveErrors += " SaveImageJpgPng (";
                    this.SaveErrors += jpgFilename;
                    this.SaveErrors += "\n";
                    result = false;
                }

                if (!SaveImageJpgPng(jpgFilename + ".thumbnail.jpg", this.BuildThumbnail(), out digest))
                {
                    if (this.SaveErrors == null)
                        this.SaveErrors += "SaveImageJpgPng (";
                    else
                        this.SaveErrors += " SaveImageJpgPng (";
                    this.SaveErrors += jpgFilename;
                    this.SaveErrors += "\n";
                    result = false;
                }

                // The out parameter is overwritten by the second write, so this records the
                // thumbnail's digest, not the main image's.
                this.Checksum.Thumbnail = digest;

                return result;
            }

            catch (Exception except)
            {
                if (this.SaveErrors == null)
                    this.SaveErrors += "SaveImage() exception ";
                else
                    this.SaveErrors += " SaveImage() exception ";
                this.SaveErrors += except.Message;
                this.SaveErrors += "\n";

                return false;
            }
        }

        /// <summary>
        /// Writes MarkupBitmap to the markup file. A null markup removes any file at that path and
        /// counts as success. A failed write is retried once and then tried under a shorter name.
        /// When every attempt fails, the checksum is set to 0, the file is deleted and an error is
        /// recorded, but the method still returns true. Only an exception returns false.
        /// </summary>
        protected internal bool SaveMarkupImage ()
        {
            try
            {
                bool result = false;
                ulong digest = 0;

                string markupWebFilename = this.MarkupFilename;
                string directory = new FileInfo (markupWebFilename).DirectoryName;

                if (!Directory.Exists (directory))
                        Directory.CreateDirectory (directory);

                if (this.MarkupBitmap == null)
                {
                    // If it exists, it is from a previous slab with markup from the same location Id
                    File.Delete(markupWebFilename);
                    return true;
                }

                // Should only try to save the Markup. When it is shown, the slab will be
                // overlayed on top of the markup.
                if (File.Exists (this.MarkupFilename) && !File.Exists (this.MarkupFilename + ".old"))
                    File.Copy (this.MarkupFilename, this.MarkupFilename + ".old");

                if (SaveImageJpgPng (markupWebFilename, this.MarkupBitmap, out digest))
                    result = true;
                else
                {
                    ulong digest2;
                    if (SaveImageJpgPng (markupWebFilename, this.MarkupBitmap, out digest2))
                        result = true;
                    else
                    {
                        // The retry drops the last four characters, so a name ending "x.mark.jpg"
                        // becomes "x.mark"; this attempt's result is not checked.
                        string fileName = markupWebFilename.Remove (markupWebFilename.Length - 4);
                        SaveImageJpgPng (fileName, this.MarkupBitmap, out digest2);
                    }
                }

                if (result)
                {
                    this.Checksum.Markup = digest;
                }
                else
                {
                    this.Checksum.Markup = 0;
                    // If it exists, it is from a previous slab with markup from the same location Id
                    File.Delete (markupWebFilename);

                    if (this.SaveErrors == null)
                        this.SaveErrors += "SaveImageJpgPng (";
                    else
                        this.SaveErrors += " SaveImageJpgPng (";
                    this.SaveErrors += markupWebFilename;
                    this.SaveErrors += "\n";
                    // The failure is recorded in SaveErrors but reported as success, so Save goes
                    // on to the later steps.
                    result = true;
                }

                return result;
            }

            catch (Exception except)
            {
                if (this.SaveErrors == null)
                    this.SaveErrors += "SaveMarkupImage() exception ";
                else
                    this.SaveErrors += " SaveMarkupImage() exception ";
                this.SaveErrors += except.Message;
                this.SaveErrors += "\n";

                return false;
            }
        }

        /// <summary>
        /// Saves PartialRes beside the main image, with the image path's extension replaced by
        /// ".partres". It returns true whether or not there was anything to save, and false only on
        /// an exception.
        /// </summary>
        protected internal bool SavePartialRes ()
        {
            try
            {
                string partialResFilename = Path.ChangeExtension(StorageProvider.GetResourcePath(this.StoragePath, this.StoragePathExtraData), ".partres");

                string directory = new FileInfo(partialResFilename).DirectoryName;
                if(!Directory.Exists(directory))
                    Directory.CreateDirectory(directory);

                // A slab without a partial-res image has none to save.
                this.PartialRes?.Save(partialResFilename);

				return true;
            }

            catch (Exception except)
            {
                if (this.SaveErrors == null)
                    this.SaveErrors += "SavePartialRes() execption ";
                else
                    this.SaveErrors += " SavePartialRes() execption ";
                this.SaveErrors += except.Message;
                this.SaveErrors += "\n";

                return false;
            }
        }

		/// <summary>
		/// SaveTraceFile handles its own errors, so this step returns true even when no trace was
		/// written.
		/// </summary>
		protected internal bool SaveTrace ()
		{
			this.SaveTraceFile (".trace", this.Trace);

			return true;
		}

		/// <summary>
		/// Serializes the marks to XML and writes them to the ".mark" file. Null marks or a
		/// serialization failure produce an empty string, and nothing is written. The result of
		/// SaveLandmarks is not checked.
		/// </summary>
		protected internal bool SaveLocationMarks ()
		{
			var marks = SerializeMarkList (this.LocationMarks);
			if(null == marks || marks.Length == 0)
				return true;

			this.SaveLandmarks (".mark", marks);

			return true;
		}

        /// <summary>
        /// Errors are appended with a newline after each; nothing shown here clears the text
        /// between saves.
        /// </summary>
        [NotMapped]
        public string SaveErrors { get; set; }

        /// <summary>
        /// Loads the dictionary if needed, writes the slabtributes into a memory stream and hands
        /// it to the storage provider with a digest. The digest is computed from the file that
        /// GetResourcePath gives for StoragePath and StoragePathExtraData, the same path SaveImage
        /// writes, not from the new slabtribute text.
        /// </summary>
        protected internal bool SaveSlabtributes ()
		{
			if (null == this.AttributeDictionary)
				this.LoadAttributeDictionary ();
			using (var result = new MemoryStream())
			{
				using (var sw = new StreamWriter(result))
				{
					this.WriteSlabtributesForProvenance(sw, this.AttributeDictionary.Keys);
					sw.Flush();
					sw.Close();
				}
				this.UpdateChecksum (StoragePath, out ulong digest);
				StorageProvider.Write (StoragePath + StoragePathExtraData, ".slabtributes", digest, result);
				return true;
			}
		}

		/// <summary>
		/// Replaces the ".trace" file: the directory is created if missing, otherwise any existing
		/// file is deleted first. SaveTrace writes nothing for a null or empty list, so in that
		/// case no trace file remains. Exceptions are only logged.
		/// </summary>
		void SaveTraceFile(string target, List<List<BasicPoint>> pointLists)
		{
			try
			{
				string filename = Path.ChangeExtension(StorageProvider.GetResourcePath(this.StoragePath, this.StoragePathExtraData), target);

				string directory = new FileInfo(filename).DirectoryName;
				if(!Directory.Exists(directory))
					Directory.CreateDirectory(directory);
				else
					if(File.Exists(filename))
					File.Delete(filename); // We're going to overwrite it anyway

				this.SaveTrace (pointLists, filename, out ulong digest);

            }
            catch (Exception except)
            {
                if (except != null)
                    System.Diagnostics.Trace.WriteLine(except.Message);
            }
        }

		/// <summary>
		/// Deletes the ".uncalibrated" file of a traced slab, then edits each side file in place. A
		/// line is dropped only when it splits on '|' into exactly "CalibrationStatus" and
		/// "Uncalibrated". Lines with more or fewer fields are kept, so "a|b|c" stays, and so does
		/// "CalibrationStatus|Calibrated".
		/// </summary>
		public void RemoveInvalidDataFiles ()
		{
			var slab = this;

			if (slab.CalibrationStatus == SM.Slab.Calibration_Status.CALIBRATED_TRACED)
				if (File.Exists (slab.StoragePath + slab.StoragePathExtraData + ".uncalibrated"))
					File.Delete (slab.StoragePath + slab.StoragePathExtraData + ".uncalibrated");

			foreach (var ext in GallevanDBDataContext.SlabtributesExtensions.Concat(new string[] {".mark", ".trace", ".slabtributes"}))
			{
				// These paths are plain concatenations, for example StoragePath followed by
				// "A12.jpg.trace", not paths resolved by the storage provider.
				var target = this.StoragePath + slab.StoragePathExtraData + ext;
				const string invalidUncalibrationKeyName = "CalibrationStatus";
				const string invalidUncalibrationKeyValue = "Uncalibrated";


				if(File.Exists(target))
                {
                    var fileLines = File.ReadAllLines (target);
					var newText = new List<string> ();
					bool dirty = false;

					foreach (var line in fileLines)
					{
						var keyAndValue = line.Split ('|');
						if (keyAndValue.Length != 2)
						{
							newText.Add (line);
							continue;
						}

						var skipLine = keyAndValue[1] == invalidUncalibrationKeyValue && keyAndValue[0] == invalidUncalibrationKeyName;
						if (!skipLine)
							newText.Add (line);
						else
					        dirty = true;
					}

					// A file is rewritten only when a line was removed, so files that are already
					// clean are not touched.
					if(dirty)
						File.WriteAllLines(target, newText);
				}
			}
		}

		/// <summary>
		/// Reads the slabtributes of a data row into a dictionary.
		/// </summary>
		/// <param name="dataRow">The data row.</param>
		/// <param name="headers">The column headers.</param>
		/// <param name="dictionary">The resulting slabtributes.</param>
		void ReadSlabtributesRow(DataRow dataRow, List<string> headers, out Dictionary<string, object> dictionary)
        {
            // Builds a new dictionary keyed by header. A repeated header makes Dictionary.Add
            // throw.
            dictionary = new Dictionary<string, object>();
            for (int i = 0; i < headers.Count; i++)
            {
                string tempHeader = headers[i];
				string tempValue = (string)dataRow[i];

				// The boundary text uses '!' between polygons, '>' between points and ',' between
				// x and y; empty segments are skipped. "1,2>3,4!5,6>" gives the two polygons
				// [(1,2),(3,4)] and [(5,6)].
				if (tempHeader == "Boundary" && null != tempValue && tempValue.Length > 0)
				{
					var polygons = tempValue.Split ('!');
					var outer = new List<List<BasicPoint>> ();

					foreach (var item in polygons.Where(c => c.Length > 0))
					{
						var inner = new List<BasicPoint> ();
						var values = item.Split ('>');

						foreach (var point in values.Where(c => c.Length > 0))
						{
							var xandy = point.Split (',');
							var p = new BasicPoint(xandy[0] ,  xandy[1]);

							inner.Add (p);
						}

						outer.Add (inner);
					}
					dictionary.Add ("Boundary", outer);
				}
				else if(tempValue.ToString().Length > 0)
                {
					dictionary.Add (tempHeader, tempValue);
				}
            }
        }

		/// <summary>
		/// Returns null when the file is missing and an empty list when it has no line in the trace
		/// format. A matching line with no points still adds an empty polygon.
		/// </summary>
		List<List<BasicPoint>> ReadTraceFile (string path)
		{
			List<List<BasicPoint>> result = new List<List<BasicPoint>> ();

			if (File.Exists (StorageProvider.GetResourcePath (path)))
				using (StreamReader reader = new StreamReader (StorageProvider.GetResourcePath (path)))
				{
					var innerList = new List<BasicPoint> ();
					while (!reader.EndOfStream)
					{
						var line = reader.ReadLine ();
						var p = line.Split (':');
						// Only lines with exactly one ':' are read, as SaveTrace writes them. Points are
						// ';'-separated "x,y" pairs inside quotes, and each such line becomes one polygon.
						if (p.Length == 2)
						{
							// Boundary:"1,2;3,4;" loses its quotes and splits into "1,2", "3,4"
							// and a trailing empty item, which is skipped, leaving two points.
							var points = p[1].Trim ('"').Split (';');

							foreach (var item in points)
							{
								if (item.Length > 0)
								{
									var m = item.Split (',');
									innerList.Add (new BasicPoint (m[0], m[1]));
								}
							}
							result.Add (innerList);
							innerList = new List<BasicPoint> ();
						}
					}
				}
			else
				return null;
			return result;
		}

		/// <summary>
		/// Inverse of SerializeMarkList. An empty string returns null; otherwise the text is
		/// written into a memory stream and read back by the shared serializer. Any deserialization
		/// failure also returns null.
		/// </summary>
		protected static List<TargetGeometry> DeserializeMarkList (string pointListAsString)
		{
			if (0 == pointListAsString.Length)
				return null;

			try
			{
				List<TargetGeometry> pointList = null;
				using (var memoryStream = new MemoryStream())
				using (var streamWriter = new StreamWriter(memoryStream))
				{
					streamWriter.Write(pointListAsString);
					streamWriter.Flush();
					memoryStream.Seek(0, SeekOrigin.Begin);
					pointList = xmlSerializerUsedForLocationMarksOnly.Deserialize(memoryStream) as List<TargetGeometry>;
				}

				return pointList;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// A null list, or a serializer exception before the result is assigned, gives an empty
		/// string, which SaveLocationMarks takes as nothing to write.
		/// </summary>
		protected static string SerializeMarkList (List<TargetGeometry> markList)
		{
			string result = string.Empty;
			if (null == markList)
				return result;

			try
			{
				using (var memoryStream = new MemoryStream())
				{
					xmlSerializerUsedForLocationMarksOnly.Serialize(memoryStream, markList);
					memoryStream.Seek(0, SeekOrigin.Begin);

					using (var streamReader = new StreamReader(memoryStream))
					{
						result = streamReader.ReadToEnd();
					}
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Reads the marks from the slabtribute stored under the markup-coordinates key. A missing
		/// key gives an empty string, and that, like a failed parse, leaves an empty list. The
		/// method returns true in every case.
		/// </summary>
		protected bool RestoreLocationMarks ()
		{
			var serializedMarks = this.AttributeDictionary.ContainsKey (SM.Slab.Slab_Attribute.LOC_MARKUP_COORDINATES)
						? this.AttributeDictionary[SM.Slab.Slab_Attribute.LOC_MARKUP_COORDINATES].ToString () : "";
			var targetGeos = DeserializeMarkList (serializedMarks);
			this.LocationMarks = null == targetGeos ? new List<TargetGeometry> () : new List<TargetGeometry> (targetGeos);
			return true;
		}

        /// <summary>
        /// The path's ".jpg" extension is replaced by ".trace", matching where SaveTraceFile
        /// writes. When the file is missing the current Trace is kept and false is returned.
        /// </summary>
        protected bool RestoreTrace ()
        {
            List<List<BasicPoint>> t = this.ReadTraceFile(Path.ChangeExtension(this.StoragePath + this.StoragePathExtraData, ".trace"));
            if(t != null)
                this.Trace = t;
            return t != null;
        }

		protected bool RestoreTraceUnusableArea ()
        {
            // This name keeps ".jpg" and appends ".traceUnusableArea" after it.
            List<List<BasicPoint>> t = this.ReadTraceFile(this.StoragePath + this.StoragePathExtraData + ".traceUnusableArea");
            if(t != null)
                this.TraceUnusableAreas = t;
            return t != null;
        }

		/// <summary>
		/// Marks the checksum for generation and hashes the file that GetResourcePath resolves for
		/// the target and StoragePathExtraData.
		/// </summary>
		protected void UpdateChecksum (string target, out ulong checksum)
		{
			// Selector is the target's extension; a folder has none.
			this.Checksum.Selector = Path.GetExtension (target);
			this.Checksum.Generate = true;

			string fileToHash = StorageProvider.GetResourcePath (target, this.StoragePathExtraData);

			checksum = this.GetChecksum (fileToHash);
		}

		protected ulong GetChecksum (string filename)
		{
			// FileMode.Open throws when the file does not exist, so callers need the file to be
			// present.
			using(var stream = File.Open (filename, FileMode.Open))
			{
				return GetChecksum(stream);
			}
		}

		/// <summary>
		/// Seeks to the start and folds bytes into a value kept below 36509, with Template mixed
		/// into each step. For an empty stream the loop does not run and the result is 0. With
		/// Template 0 and a first byte of 1, the first step gives (0 + 1 × 38) % 36509 = 38.
		/// </summary>
		protected ulong GetChecksum(Stream stream)
		{
			ulong checkSum = 0;
			stream.Seek (0, SeekOrigin.Begin);
			for (var working = (ulong)stream.ReadByte (); stream.Position != stream.Length; working = (ulong)stream.ReadByte ())
				{
				checkSum = (checkSum + (checkSum + working) * (working + 37 + (ulong)this.Template * 7965)) % 36509;
				}
			return checkSum;
		}

		public override bool Equals (object obj)
		{
			// Only objects whose runtime type is exactly Slab can be equal; a subclass instance is
			// never equal to a Slab.
			if (obj == null || obj.GetType () != typeof (Slab))
				return false;

			Slab b = (Slab)obj;

			return SlabID == b.SlabID;
		}

		public override int GetHashCode ()
		{
			// 31 bits of slab guid, 1 bit of template value
			unchecked
			{
				// A shift of 31 keeps only Template's lowest bit and moves it to the sign bit:
				// Template 3 XORs in int.MinValue, while Template 2 XORs in 0.
				return this.SlabID.GetHashCode() ^ (this.Template << 31);
			}
		}

		protected static void CombineImageAndMask (EditableBitmap source, EditableBitmap oneBppMask)
		{
		}

		/// <summary>
		/// Returns a mask of the same size: every pixel with any alpha becomes opaque white and
		/// every fully transparent pixel stays transparent. It reads and writes one pixel at a
		/// time.
		/// </summary>
		protected static Bitmap MakeMask (EditableBitmap source)
		{
			Bitmap result = new Bitmap(source.Width, source.Height);

			for(int row = 0; row < source.Height; ++ row)
			{
				for(int col = 0; col < source.Width; ++ col)
				{
					var pixel = source.GetPixel(col, row);
					if(pixel.A != 0)
						result.SetPixel(col, row, Color.White);		// Anything drawn into the slab becomes white...
																	// Note:  This code really *can't* be adjusted to just set the
																	// value to "source.BackgroundColor" since a fringe pixel could be in
																	// a more highly saturated state and actually hold other color
																	// information.  White is meant to be interpreted as "IN THE SLAB, so
																	// any color info is imposed.
					else
						result.SetPixel(col, row, Color.Transparent);
				}
			}
			return result;
		}

		/// <summary>
		/// Joins every boundary point's X and Y with a NUL separator, plus an extra NUL after each
		/// polygon, and removes spaces. It then appends the slabtributes sorted by key as key, NUL,
		/// value, NUL. The UTF-8 bytes of the attributes come first and the boundary bytes after,
		/// and both go to the polynomial checksum. A polygon [(1,2)] contributes "1", NUL, "2",
		/// NUL, NUL.
		/// </summary>
		protected ulong GetAuthenticationChecksum ()
		{
			var apa = "\0";

			var bpa = new System.Text.StringBuilder();
			foreach (var i in this.Boundary.Polygons)
			{
				foreach (var j in i)
				{
					// combine the xy values of the ints in the list
					bpa.Append(j.X);
					bpa.Append(apa);
					bpa.Append(j.Y);
					bpa.Append(apa);
				}
				// add a new deliminter for the new list
				bpa.Append(apa);
			}
			var boundaryString = bpa.ToString().Replace(" ", "");

			var cra = "\0";

			var pxa = new System.Text.StringBuilder ();

			// Sorting by key makes the result independent of the dictionary's enumeration order.
			foreach (var i in this.AttributeDictionary.OrderBy (d => d.Key))
			{
				pxa.Append (i.Key + cra + i.Value + cra);
			}

			var attributes = pxa.ToString ();

			var attributesSums = Encoding.UTF8.GetBytes (attributes)
										.Select (b => (ulong)b);

			var boundSums = System.Text.Encoding.UTF8.GetBytes (boundaryString)
													.Select (c => (ulong)c);

			return this.ComputedPolynomialChecksum (attributesSums.Concat (boundSums));
		}

		/// <summary>
		/// Hashes the main image file at the same path SaveImage writes; it returns 0 when that
		/// file is absent.
		/// </summary>
		protected ulong GetImageAuthentication ()
		{
			// Get a checksum on the *actual* image pixel data and store it in the digest.

			ulong digest;
			string jpgFilename = StorageProvider.GetResourcePath (this.StoragePath, this.StoragePathExtraData);

			if (File.Exists (jpgFilename))
			{
				using (var stream = File.Open (jpgFilename, FileMode.Open))
				{
					digest = GetChecksum (stream);
				}
			}
			else
				digest = 0;

			return digest;
		}

		/// <summary>
		/// Unlike GetAuthenticationChecksum, this separator is the two characters backslash and
		/// zero, and the attribute text stays empty, so only boundary bytes reach the checksum.
		/// </summary>
		protected ulong GetSlabtributeAuthentication (bool newHash = false)
		{
				var apa = "\\0";

				var bpa = new System.Text.StringBuilder();
				foreach (var i in this.Boundary.Polygons)
				{
					foreach (var j in i)
					{
						// combine the xy values of the ints in the list
						bpa.Append(j.X);
						bpa.Append(apa);
						bpa.Append(j.Y);
						bpa.Append(apa);
					}
					// add a new deliminter for the new list
					bpa.Append(apa);
				}
				var boundaryString = bpa.ToString().Replace(" ", "");

				var pxa = new System.Text.StringBuilder ();

				// Nothing is appended to pxa, so the attribute byte sequence is empty.
				var attributes = pxa.ToString ();

				var attributesSums = Encoding.UTF8.GetBytes (attributes)
											.Select (b => (ulong)b);

				var boundSums = System.Text.Encoding.UTF8.GetBytes (boundaryString)
														.Select (c => (ulong)c);

				return this.ComputedPolynomialChecksum (attributesSums.Concat (boundSums));
		}

		/// <summary>
		/// Determines whether this slab is authentic
		/// </summary>
		/// <returns><c>true</c> if this instance is authentic; otherwise, <c>false</c></returns>
		public bool IsAuthentic ()
		{
			// Each check applies only when its environment variable is set and is not "Unknown".
			// With neither variable set the slab counts as authentic; otherwise either mismatch
			// returns false.
			string envAuth = Environment.GetEnvironmentVariable(AuthenticatePathLabel);
			if (null != envAuth && !envAuth.Equals("Unknown") && this.GetAuthenticationChecksum() != this.AuthenticDigitalSlab)
				return false;

			string envAuthImg = Environment.GetEnvironmentVariable(AuthenticateImagesLabel);
			if (null != envAuthImg && !envAuthImg.Equals("Unknown") && !this.IsImagesAuthentic ())
				return false;

			return true;
		}

		/// <summary>
		/// Determines whether this slab is authentic in terms of its slabtributes
		/// </summary>
		/// <returns><c>true</c> if this instance is authentic; otherwise, <c>false</c></returns>
		public bool IsSlabtributesAuthentic ()
		{
			// Compares the stored value with the boundary-only checksum.
			var checkSum = this.GetSlabtributeAuthentication();
			return this.AuthenticDigitalSlab == checkSum;
		}

		#region IO

		/// <summary>
		/// Writes the string to the path whose extension is replaced by the target. It counts as
		/// success only when a non-empty file exists afterwards, and it logs exceptions and returns
		/// false. It does not create the directory; within Save it runs after SaveImage has already
		/// done so.
		/// </summary>
		bool SaveLandmarks (string target, string landmarksString)
        {
            try
            {
                string filename = Path.ChangeExtension(StorageProvider.GetResourcePath(this.StoragePath, this.StoragePathExtraData), target);

                using (StreamWriter streamWriter = new StreamWriter(filename))
                {
                    streamWriter.Write (landmarksString);
                }

                FileInfo fileInfo = new FileInfo(filename);
                return fileInfo.Exists && fileInfo.Length > 0;
            }
            catch (Exception except)
            {
                if (except != null)
                    System.Diagnostics.Trace.WriteLine(except.Message);

                return false;
            }
        }

		/// <summary>
		/// Writes one line per polygon and returns the written file's checksum. A null or empty
		/// list returns false with checksum 0 and writes no file. Two points (1,2) and (3,4) give
		/// the line Boundary:"1,2;3,4;".
		/// </summary>
		bool SaveTrace (List<List<BasicPoint>> pointLists, string filename, out ulong checksum)
		{
			if(null == pointLists || pointLists.Count == 0)
				{
				checksum = 0;
				return false;
				}

			// Every line is built before any is written, and all are written inside one writer.
			List<string> stringLists = new List<string> ();

			using (StreamWriter streamWriter = new StreamWriter (filename))
			{
				for (int i = 0; i < pointLists.Count; ++i)
				{
					// Each polygon line is Boundary:"x,y;x,y;...", as ReadTraceFile reads it.
					var sb = new System.Text.StringBuilder("Boundary:\"");

					foreach (var item in pointLists[i])
					{
						sb.Append($"{item.X},{item.Y};");
					}

					sb.Append("\"");

					stringLists.Add (sb.ToString ());
				}

				foreach (var item in stringLists)
				{
					streamWriter.WriteLine (item.ToString());
				}
			}

			FileInfo fileInfo = new FileInfo(filename);

            // An empty or missing file after writing counts as failure with checksum 0.
            if (fileInfo.Exists && fileInfo.Length > 0)
            {
                checksum = this.GetChecksum (filename);
                return true;
            }
            else
                checksum = 0;

            return false;
		}

        /// <summary>
        /// Returns null, leaving AuthenticDigitalSlab unchanged, when the geometry is invalid.
        /// Otherwise it resets AuthenticDigitalSlab to 0 and, for a traced slab only, requires both
        /// path parts, returns the image path and stores a fresh authentication checksum. A slab
        /// that is not traced returns null with the value left at 0.
        /// </summary>
        private string GetFileToHash()
        {
            string fileToHash = null;
            if (!this.HasValidGeometry())
                return fileToHash;

            // Unauthenticate the digital slab
            this.AuthenticDigitalSlab = 0;

            if (this.CalibrationStatus == SM.Slab.Calibration_Status.CALIBRATED_TRACED)
            {
                // Empty path parts throw instead of returning a path the storage provider would
                // resolve to an unintended location.
                if (String.IsNullOrEmpty(this.StoragePath) || String.IsNullOrEmpty(this.StoragePathExtraData))
                    throw new Exception("Empty strings for paths, user cancel?");
                fileToHash = StorageProvider.GetResourcePath(this.StoragePath, this.StoragePathExtraData);

                // Authenticate the digital slab
                this.AuthenticDigitalSlab = this.GetAuthenticationChecksum ();
            }
            return fileToHash;
        }

		#endregion

        #region Slab row as a new slab is made from a template
        /// <summary>
        /// Limited to 32 characters, like InventoryID.
        /// </summary>
        [StringLength(32)]
        public string SourceID { get; set; }

        /// <summary>
        /// The slab table of this database has no columns for the fields below; they hold what
        /// DBSlab gives a new slab while the slab is in memory.
        /// </summary>
        [NotMapped]
        public string Supplier { get; set; }

        [NotMapped]
        public string SSDescription { get; set; }

        [NotMapped]
        public DateTime? HoldUntil { get; set; }

        [NotMapped]
        public DateTime? OriginalInventoryDate { get; set; }

        [NotMapped]
        public DateTime? LastInventoryDate { get; set; }

        [NotMapped]
        public DateTime? LastModified { get; set; }

        /// <summary>
        /// In points, not a real size.
        /// </summary>
        [NotMapped]
        public int DefectSize { get; set; }

        [NotMapped]
        public int DefectRadius { get; set; }

        /// <summary>
        /// Kept only in memory; no column backs it.
        /// </summary>
        [NotMapped]
        public double FractionRequired { get; set; }

        [NotMapped]
        public bool? ArtificialLength { get; set; }

        [NotMapped]
        public bool? ArtificialWidth { get; set; }

        [NotMapped]
        public bool? ArtificialThickness { get; set; }

        [NotMapped]
        public BasicL2D UsableL { get; set; }

        /// <summary>
        /// The load or save the slab is busy with, which its DBSlab shares.
        /// </summary>
        [NotMapped]
        public SlabOperationState ExpandingState { get; set; }
        #endregion

        /// <summary>
        /// What the inventory receiver gives a slab as it is scanned into a line item group; the slab
        /// table has no columns for them, so they hold only while the slab is in memory.
        /// </summary>
        [NotMapped]
        public string CurrentSerialNumber { get; set; }

        [NotMapped]
        public int? LeathRecipeRecordId { get; set; }

        [NotMapped]
        public string LeathSerialFormat { get; set; }
    }
}
