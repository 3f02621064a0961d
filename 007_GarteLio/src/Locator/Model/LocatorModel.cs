using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Imaging;
using PririRen;
using GarviZo;
using FenreLor;
using ValtaVel;
using ZENTAREN;
using PelleVio;
using GarteLio;
using GarteLio.GallevanDatabase;
using Locator.Properties;

namespace Locator.Model
{
    /// <summary>
    /// Handles the model's request to fire the table camera.
    /// </summary>
    public delegate void FireCameraHandler(object sender, EventArgs e);

    /// <summary>
    /// This class represents the model the operator will be interfacing with.  By
    /// design, the user interface will show selected portions of the information
    /// in the model.
    /// </summary>
    public sealed partial class LocatorModel : DomainObject, IDisposable
    {
        /// <summary>
        /// Prompt shown when a scanned slab belongs to a job other than the loaded one.
        /// </summary>
        public static string NotPartOfJobMessage = "Notice!  This slab is not part of the current job. \r\n\r\n Load the job for this slab?";
        public static string NotInJobMessage = "This slab is not part of a job, unable to load the job.";

        /// <summary>
        /// Scanning this barcode value starts a job.
        /// </summary>
        public const string StartJobBarcode = "+JobStart+";
        /// <summary>
        /// Scanning this barcode value marks the current slab complete.
        /// </summary>
        public const string FinishSlabBarcode = "+SlabComplete+";

        public string backgroundTargetErrors;
        public bool geometryHasTargets;

        public bool FullVersion => true;

        public bool PromptModeSwitch
        {
            get { return m_promptModeSwitch; }
            set
            {
                if (Equals(m_promptModeSwitch, value))
                    return;
                m_promptModeSwitch = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PromptModeSwitch)));
            }
        }

        public bool LoadNewJob
        {
            get { return m_loadNewJob; }
            set
            {
                if (Equals(m_loadNewJob, value))
                    return;
                m_loadNewJob = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LoadNewJob)));
            }
        }

        public JobItem CurrentLayout
        {
            get { return m_currentLayout; }
            set
            {
                if (Equals(m_currentLayout, value))
                    return;
                m_currentLayout = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentLayout)));
            }
        }

        public string BackgroundTargetErrors
        {
            get { return backgroundTargetErrors; }
            set
            {
                if (Equals(backgroundTargetErrors, value))
                    return;
                backgroundTargetErrors = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BackgroundTargetErrors)));
            }
        }

        #region Slab in job stuff
        public List<DBSlab> CurrentLayoutSlabs
        {
            get { return m_currentLayoutSlabs; }
            private set
            {
                if (Equals(m_currentLayoutSlabs, value))
                    return;
                m_currentLayoutSlabs = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentLayoutSlabs)));
            }
        }
        /// <summary>
        /// The database's Locator automation setting; off without a database.
        /// </summary>
        public bool AutomationMode 
        { 
            get { return Database != null && Database.LocatorAutomationMode; } 
        }

        public DBSlab CurrentSlab
        {
            get { return m_currentSlab; }
            set
            {
                if (Equals(m_currentSlab, value))
                    return;
                m_currentSlab = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentSlab)));
            }
        }

        /// <summary>
        /// Marks the current slab finished.
        /// </summary>
        public void FinishCurrentSlab()
        {
            if (CurrentSlab != null)
                m_finishedSlabs.Add(CurrentSlab.SlabID);
        }

        /// <summary>
        /// True when the layout has slabs and every one of them is finished.
        /// </summary>
        public bool CheckIfLayoutComplete()
        {
            return CurrentLayoutSlabs != null && CurrentLayoutSlabs.Count > 0 && CurrentLayoutSlabs.All(slab => m_finishedSlabs.Contains(slab.SlabID));
        }

        /// <summary>
        /// The operator takes the current slab back: the slab log records a manual unfinish for
        /// this device (GetUnconsumedState reads it back).
        /// </summary>
        public void UnfinishCurrentSlab()
        {
            if (CurrentSlab == null)
                return;
            m_finishedSlabs.Remove(CurrentSlab.SlabID);
            if (Database == null)
                return;
            Database.SlabLogs.Add(new SlabLog { SMSlabID = CurrentSlab.SMSlabID, DateTime = DateTime.Now, EventType = (int)SlabEventType.ModifyUnfinishConsumed, WindowsDevice = ApplicationReferences.WindowsDeviceName });
            Database.SaveChanges();
        }

        /// <summary>
        /// Reports the slab's last unfinish state from the slab log as "Automatic Unfinish.",
        /// "Manual Unfinish." or an empty string.
        /// </summary>
        public string GetUnconsumedState(DBSlab slab)
        {
            // Stays empty when neither log entry exists for this slab on this device, so callers
            // get an empty string rather than null.
            var unconsumed = "";

            // Only the newest Unfinish entry for this slab recorded on this Windows device counts;
            // entries from other stations are ignored.
            var autoUnfinish = (from slabLog in Database.SlabLogs
                                     where slabLog.SMSlabID.Equals(slab.SMSlabID) && slabLog.EventType == (int)SlabEventType.Unfinish && slabLog.WindowsDevice == ApplicationReferences.WindowsDeviceName
                                     orderby slabLog.DateTime descending select slabLog).FirstOrDefault();
            if (autoUnfinish != null)
            {
                unconsumed = "Automatic Unfinish.";
            }
            else
            {
                // The manual-unfinish log is only consulted when no automatic unfinish exists, so
                // an automatic unfinish always takes precedence in the result.
                var manualUnfinish = (from slabLog in Database.SlabLogs
                                      where slabLog.SMSlabID.Equals(slab.SMSlabID) && slabLog.EventType == (int)SlabEventType.ModifyUnfinishConsumed && slabLog.WindowsDevice == ApplicationReferences.WindowsDeviceName
                                      orderby slabLog.DateTime descending
                                      select slabLog).FirstOrDefault();

                if (manualUnfinish != null) unconsumed = "Manual Unfinish.";
            }

            return unconsumed;
        }

        #endregion

        #region Machine stuff
        public MachineConfig CurrentMachine
        {
            get { return m_currentMachine; }
            set
            {
                if (Equals(m_currentMachine, value))
                    return;
                m_currentMachine = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentMachine)));
            }
        }

        /// <summary>
        /// The machines of the database; none without one.
        /// </summary>
        public List<MachineConfig> MachineConfigs
        {
            get { return Database == null ? new List<MachineConfig>() : Database.MachineConfigs.ToList(); }
        }
        #endregion

        /// <summary>
        /// A model for the database of the connection. The database context (SQL Server, a host) is
        /// set by whoever opens it.
        /// </summary>
        public LocatorModel(ConnectionParameters connection, bool fullVersion)
        {
            m_connection = connection;
        }

        public void RetrieveUpdatedDXFSettings()
        {
        }

        #region Dispose

        public void Dispose()
        {
            if (m_disposed)
                return;
            Database?.Dispose();
            Database = null;
            m_disposed = true;
        }

        public bool Disposed
        {
            get { return m_disposed; }
        }

        #endregion

        #region Measurements2

        public ContourCollection Contours
        {
            get { return m_contours; }
            set
            {
                if (Equals(m_contours, value))
                    return;
                m_contours = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Contours)));
            }
        }

        public List<IBasicGeometry> Geometry
        {
            get { return m_geometry; }
            private set
            {
                if (Equals(m_geometry, value))
                    return;
                m_geometry = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Geometry)));
            }
        }

        #region Nudge Amounts

        public Measurement NudgeAmount
        {
            get
            {
                return m_nudgeAmount;
            }
            set
            {
                // An equal value is ignored, so no change notification fires and bound views are
                // not refreshed needlessly.
                if (Equals(m_nudgeAmount, value))
                    return;
                m_nudgeAmount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(NudgeAmount)));
            }
        }

        public Measurement NudgeRotationAmountMagnified
        {
            get
            {
                return m_nudgeRotationAmountMagnified;
            }
            set
            {
                if (Equals(m_nudgeRotationAmountMagnified, value))
                    return;
                m_nudgeRotationAmountMagnified = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(NudgeRotationAmountMagnified)));
            }
        }

        public Measurement NudgeRotationAmount
        {
            get
            {
                return m_nudgeRotationAmount;
            }
            set
            {
                if (Equals(m_nudgeRotationAmount, value))
                    return;
                m_nudgeRotationAmount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(NudgeRotationAmount)));
            }
        }

        #endregion

        /// <summary>
        /// This are the locations of our metrology marks.  They provide a regularly spaced over grid
        /// of the bitmap which we can use for a lot of things.
        /// </summary>
        public List<BasicLocation> Pins
        {
            get { return m_pins; }
            // Unlike the other setters, this one raises a change notification even when the same
            // list is assigned again.
            private set
            {
                m_pins = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Pins)));
            }
        }

        public BasicMatrix GeometryTransform
        {
            // A null transform is reported as a new default BasicMatrix, so callers never receive
            // null. Note that each read then creates a separate instance.
            get { return (m_geometryTransform == null) ? new BasicMatrix() : m_geometryTransform; }
            set
            {
                if (Equals(m_geometryTransform, value))
                    return;
                m_geometryTransform = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GeometryTransform)));
            }
        }

        public bool GeometryHasTargets
        {
            get { return geometryHasTargets; }
            set
            {
                if (Equals(geometryHasTargets, value))
                    return;
                geometryHasTargets = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GeometryHasTargets)));
            }
        }

        public double PositioningError
        {
            get { return m_positioningError; }
            set
            {
                if (Equals(m_positioningError, value))
                    return;
                m_positioningError = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(PositioningError)));
            }
        }

        public BasicPoint TableOrigin
        {
            get { return m_tableOrigin; }
            set
            {
                if (Equals(m_tableOrigin, value))
                    return;
                m_tableOrigin = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TableOrigin)));
            }
        }

        public BasicVector TrimOriginShiftPixels
        {
            get { return m_trimOriginShiftPixels; }
            set
            {
                if (Equals(m_trimOriginShiftPixels, value))
                    return;
                m_trimOriginShiftPixels = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TrimOriginShiftPixels)));
            }
        }

        public MillimetersPerPixel TableResolution
        {
            get { return m_tableResolution; }
            set
            {
                if (Equals(m_tableResolution, value))
                    return;
                m_tableResolution = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TableResolution)));
            }
        }

        public MillimetersPerPixel SlabResolution
        {
            get { return m_slabResolution; }
            set
            {
                if (Equals(m_slabResolution, value))
                    return;
                m_slabResolution = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SlabResolution)));
            }
        }

        public EditableBitmap TableImage
        {
            get { return m_tableImage; }
            set
            {
                if (Equals(m_tableImage, value))
                    return;
                m_tableImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TableImage)));
            }
        }

        public EditableBitmap SlabImage
        {
            get { return m_slabImage; }
            set
            {
                if (Equals(m_slabImage, value))
                    return;
                m_slabImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SlabImage)));
            }
        }

        public EditableBitmap SlabMarkupImage
        {
            get { return m_slabMarkupImage; }
            set
            {
                if (Equals(m_slabMarkupImage, value))
                    return;
                m_slabMarkupImage = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SlabMarkupImage)));
            }
        }

        /// <summary>
        /// The current targets and alignment pattern.
        /// </summary>
        public List<Contour> Targets
        {
            get { return m_targets; }
            set
            {
                // Equals on lists compares references, so mutating the existing list in place
                // raises no notification; assigning a new list is needed for listeners to see a
                // change.
                if (Equals(m_targets, value))
                    return;
                m_targets = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Targets)));
            }
        }

        /// <summary>
        /// The table photo's extent, in pixels (as the pins are); null without a photo.
        /// </summary>
        public BoundingBox TableBounds
        {
            get { return TableImage == null ? null : new BoundingBox(0, 0, TableImage.Width, TableImage.Height); }
        }

        /// <summary>
        /// The extent of the geometry as drawn, in millimetres; null without geometry.
        /// </summary>
        public BoundingBox GeometryBounds
        {
            get
            {
                if (Geometry == null || Geometry.Count == 0)
                    return null;
                var bounds = new BoundingBox();
                foreach (var element in Geometry)
                    element.AddToBounds(bounds);
                return bounds;
            }
        }
        #endregion

        #region Contouring
        public void Reset(bool force = false)
        {
        }

        /// <summary>
        /// Return the target containing this location, or null if there are none.
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public Contour TargetAt(BasicPoint location)
        {
            // Returns the first target whose contour contains the point, so where targets overlap
            // the one earlier in the list wins.
            return Targets.Find(c => c.Contains(location.P));
        }

        /// <summary>
        /// This adds a target.
        /// </summary>
        /// <param name="location"></param>
        public void AddTarget(BasicPoint location)
        {
            // Storing the new target in NewTargetUndo lets the addition be undone later.
            NewTargetUndo = new NewTargetUndo(CreateTarget(location));
        }

        private double Distance(BasicPointSerialized p1, PointF p2)
        {
            return (p1.P - new Vector(p2.X, p2.Y)).Magnitude;
        }

        public Contour CreateTarget(PointF pixelLocation)
        {
            // We want to create the circle target in pixels then convert to millimeters.  The radius for the circle
            // is in milimeters, so we'll convert the center color to millimeters then back to a pixel measurement.
            var pixelsPerMM = PointFFromMillimetersPerPixel(TableResolution);
            // The radius is derived from the X component alone, which assumes the circle is drawn
            // with the horizontal scale. For example, a TargetRadius of 5 with an X factor of 4
            // gives a 20-pixel radius.
            var tableRadius = Settings.Default.TargetRadius * pixelsPerMM.X;

            // Only need to convert the X value, again because it's circular.
            var center = new PointF(pixelLocation.X, pixelLocation.Y);
            // The radius is truncated to an int and never drops below 2, so a tiny configured
            // radius or a coarse table resolution still yields a visible circle.
            var contour = Contour.Circle(center.ToBasicPoint(), (int)(tableRadius < 2 ? 2 : tableRadius));

            return CreateTarget(contour);
        }

        /// <summary>
        /// Builds a circular target centred on a table location and hands it to the contour
        /// overload that registers it.
        /// </summary>
        public Contour CreateTarget(BasicPoint targetLocation)
        {
            // We want to create the circle target in pixels then convert to millimeters.  The radius for the circle
            // is in milimeters, so we'll convert the center color to millimeters then back to a pixel measurement.
            var millimetersPerPixel = PointFFromMillimetersPerPixel(TableResolution);
            // This overload scales by the same X factor as the PointF overload but keeps the
            // radius as a double instead of truncating it.
            var tableRadius = Settings.Default.TargetRadius * millimetersPerPixel.X;

            // Only need to convert the X value, again because it's circular.
            var center = new BasicPoint(targetLocation.X, targetLocation.Y);
            // The lower bound of 2 matches the PointF overload, so both entry points produce
            // circles of at least that radius.
            var contour = Contour.Circle(center, tableRadius < 2 ? 2 : tableRadius);

            return CreateTarget(contour);
        }

        public List<BasicPoint> GetGeometryMarks()
        {
            // Collects every geometry element's points, converted from millimetres to pixels, into
            // a single flat list. An empty Geometry yields an empty list.
            return Geometry.Aggregate(new List<BasicPoint>(), (current, element) => current.Concat(GetGeometryPoints(element).Select(p => new BasicPoint(ConvertMillimetersToPixels(p.P)))).ToList());
        }
        #endregion

        public CalibrationData2 CurrentCalibration
        {
            get { return m_currentCalibration; }
            set
            {
                if (Equals(m_currentCalibration, value))
                    return;
                m_currentCalibration = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentCalibration)));
            }
        }

        /// <summary>
        /// Runs the background module's final offset search. A null result leaves pins, transform
        /// and calibration data untouched and is returned as-is.
        /// </summary>
        public Sample FindAlignment(bool noTransform = false)
        {
            // The pin undo state is cleared before searching, so an earlier pin edit can no longer
            // be undone once a new alignment is attempted.
            PinUndo = null;

            var result = (Sample)BackgroundModule.FindFinalOffset(false, noTransform);

            if (result != null)
            {
                // Set the Alignment error to our message.
                var message = "Found all " + result.Pins.Count + " pins in alignment color " + result.AlignmentColorMM + ", mm";
                logger.Debug(message);
                BasicPoint[] setPoints = new BasicPoint[result.Pins.Count];

                // First, clear out all of the actuals, we will reset them if we are successful.
                PinErrors();

                // The loop runs over Pins.Count while setPoints is sized by result.Pins.Count; the
                // two counts must agree for the indexes to line up.
                for (var i = 0; i < Pins.Count; i++)
                {
                    // PinColors is indexed in step with Pins, so it needs at least as many entries
                    // as there are pins.
                    Pins[i].Color = PinColors[i];
                    Pins[i].ClearActual();
                    setPoints[i] = ((BasicPointSerialized)result.Pins[i].Origin).P;
                }

                Pins.SetPositions(setPoints);

                // The master shift point is taken at the table's centroid, so it is only set when
                // table bounds are known.
                if (TableBounds != null)
                {
                    var tableCenter = TableBounds.Centroid;
                    result.Transform.SecondPoint = new BasicPointSerialized(Pins.GetMasterShiftPoint(tableCenter));

                    // Calibration data is only collected when the result carries no loss value.
                    if (!result.Loss.HasValue)
                    {
                            CollectCalibrationData(DateTime.Now, result.LaserLines);
                    }
                }
            }

            return result;
        }
        private void PinErrors()
        {
            for (var i = 0; i < Pins.Count; i++)
            {
                var pin = Pins[i];
                pin.ClearActual();
                pin.Color = GeometricErrorColor;
            }
        }

        public List<CalibrationRow> CalibrationRows
        {
            get { return m_calibrationRows; }
            set
            {
                if (Equals(m_calibrationRows, value))
                    return;
                m_calibrationRows = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CalibrationRows)));
            }
        }

        #region Barcodes

        /// <summary>
        /// The two fixed barcodes finish the current slab and start a job; any other names a layout.
        /// </summary>
        public void HandleBarcode(string barcode)
        {
            if (barcode == FinishSlabBarcode)
                FinishCurrentSlab();
            else if (barcode == StartJobBarcode)
                LoadNewJob = true;
            else
                SetLayout(barcode);
        }

        #endregion

        #region Calibration
        /// <summary>
        /// The calibrations switched on, in their order; none without calibrations.
        /// </summary>
        public List<CalibrationRow> EnabledCalibrations
        {
            get
            {
                return (CalibrationRows ?? new List<CalibrationRow>()).Where(row => row.Enabled).OrderBy(row => row.Ordinal).ToList();
            }
        }

        public void UpdateActiveCalibrations()
        {
        }

        /// <summary>
        /// A calibration was switched on or off: the enabled ones are read again.
        /// </summary>
        public void UpdateEnabledCalibrations()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(EnabledCalibrations)));
        }
        #endregion

        #region Persistent settings
        public void SaveCalibrations()
        {
        }

        /// <summary>
        /// Makes the layout of this barcode (its number) the current one. A barcode that is no
        /// number, or numbers no layout of the database, leaves the layout as it is.
        /// </summary>
        public void SetLayout(string layoutBarcodeID)
        {
            if (Database == null || !int.TryParse(layoutBarcodeID, out var barcodeID))
                return;
            var layout = Database.JobItems.FirstOrDefault(item => item.BarcodeID == barcodeID);
            if (layout != null)
                SetLayout(layout.JobItemID);
        }

        public void SetLayout(Guid layoutID)
        {
            if (Database == null)
                return;
            var layout = Database.JobItems.Find(layoutID);
            if (layout == null)
                return;
            CurrentLayout = layout;
            // The layout's slabs, as the database already holds them or read now.
            CurrentLayoutSlabs = layout.Slabs.Select(jobSlab => Database.GetDBSlab(jobSlab.SlabUID) ?? new DBSlab(Database, jobSlab.Slab)).ToList();
        }
        #endregion

        #region Database
        public ConnectionParameters ConnectionParameters
        {
            get { return m_connection; }
        }
        public GallevanDBDataContext Database { get; set; }

        /// <summary>
        /// This returns the connection parameters for the server.
        /// </summary>
        private ServiceContracts.GallevanDBDataContext.ConnectionParameters friendlyConnection { get; }

        #endregion

        #region GCode
        public GCodeFile GCodeFile
        {
            get { return m_gCodeFile; }
            set
            {
                if (Equals(m_gCodeFile, value))
                    return;
                m_gCodeFile = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GCodeFile)));
            }
        }

        /// <summary>
        /// Rewrites the program file through the geometry transform into the file named (the machine's MPG file
        /// when none is).
        /// </summary>
        public void WriteGCode(string gcodeFileName)
        {
            GCodeFile?.Rewrite(GeometryTransform, Metric, gcodeFileName);
        }

        /// <summary>
        /// Writes the geometry, placed by its transform, to a DXF file in the Locator's units.
        /// </summary>
        public void WriteDXF(string dxfFileName)
        {
            DXFFile.WriteGeometry(dxfFileName, Geometry.Select(g => g.BuildTransformed(GeometryTransform)).ToList(), Settings.Default.LocatorModuleInch);
        }

        /// <summary>
        /// The current machine's control works in millimetres (as a control does until set otherwise).
        /// </summary>
        private bool Metric => (CurrentMachine?.ControlSettings?.Units ?? GarviZo.Unit.UnitsType.Metric) == GarviZo.Unit.UnitsType.Metric;

        #endregion

        public bool DisableAutomaticPhoto
        {
            get { return m_disableAutomaticPhoto; }
            set
            {
                if (Equals(m_disableAutomaticPhoto, value))
                    return;
                m_disableAutomaticPhoto = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DisableAutomaticPhoto)));
            }
        }

        public event FireCameraHandler OnFireCamera;

        public string JobID
        {
            get { return m_jobID; }
            private set
            {
                if (Equals(m_jobID, value))
                    return;
                m_jobID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(JobID)));
            }
        }
        public string SlabInventoryID
        {
            get { return m_slabInventoryID; }
            private set
            {
                if (Equals(m_slabInventoryID, value))
                    return;
                m_slabInventoryID = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SlabInventoryID)));
            }
        }
        public Photostation CurrentPhotostation
        {
            get { return m_currentPhotostation; }
            set
            {
                if (Equals(m_currentPhotostation, value))
                    return;
                m_currentPhotostation = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CurrentPhotostation)));
            }
        }
    }
}
