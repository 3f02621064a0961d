using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using FenreLor;
using GarteLio;
using GarteLio.GallevanDatabase;
using Imaging;
using GarviZo;
using PririRen;
using ValtaVel;
using Locator.Properties;
using QuantumBitDesigns.Core;

namespace Locator.Model
{
    /// <summary>
    /// Represents the LocatorModel class.
    /// </summary>
    public sealed partial class LocatorModel : DomainObject, IDisposable
    {
        #region Fields
        private Measurement m_nudgeAmount;
        private Measurement m_nudgeRotationAmountMagnified;
        private Measurement m_nudgeRotationAmount;
        private List<BasicLocation> m_pins = new List<BasicLocation>();
        private BasicMatrix m_geometryTransform;
        private BasicPoint m_tableOrigin;
        private BasicVector m_trimOriginShiftPixels;
        private List<Contour> m_targets = new List<Contour>();
        private bool m_promptModeSwitch;
        private bool m_loadNewJob;
        private JobItem m_currentLayout;
        private List<DBSlab> m_currentLayoutSlabs;
        private DBSlab m_currentSlab;
        private MachineConfig m_currentMachine;
        private ContourCollection m_contours;
        private List<IBasicGeometry> m_geometry = new List<IBasicGeometry>();
        private double m_positioningError;
        private MillimetersPerPixel m_tableResolution;
        private MillimetersPerPixel m_slabResolution;
        private EditableBitmap m_tableImage;
        private EditableBitmap m_slabImage;
        private EditableBitmap m_slabMarkupImage;
        private CalibrationData2 m_currentCalibration;
        private List<CalibrationRow> m_calibrationRows;
        private GCodeFile m_gCodeFile;
        private bool m_disableAutomaticPhoto;
        private string m_jobID;
        private string m_slabInventoryID;
        private Photostation m_currentPhotostation;
        private ConnectionParameters m_connection;
        private bool m_disposed;
        private readonly HashSet<Guid> m_finishedSlabs = new HashSet<Guid>();
        private static readonly Logger logger = new Logger();
        #endregion

        /// <summary>
        /// The colour a pin is drawn in while it is not found.
        /// </summary>
        public static readonly Color GeometricErrorColor = Color.Red;

        /// <summary>
        /// The colour each pin is drawn in once found, in pin order (the last repeats).
        /// </summary>
        public List<Color> PinColors => m_pins.Select((pin, i) => i == 0 ? Color.Lime : Color.Yellow).ToList();

        /// <summary>
        /// Undoes the last target added; null when there is none.
        /// </summary>
        public NewTargetUndo NewTargetUndo { get; private set; }

        /// <summary>
        /// The pins before the last pin edit; null when there is nothing to undo.
        /// </summary>
        public List<BasicLocation> PinUndo { get; private set; }

        /// <summary>
        /// Searches the table photo for the pins in the background.
        /// </summary>
        public BackgroundModule BackgroundModule { get; } = new BackgroundModule();

        /// <summary>
        /// The calibration measurements collected at each alignment (when, and the laser lines found).
        /// </summary>
        public List<Tuple<DateTime, List<BasicLine>>> CollectedCalibrationData { get; } = new List<Tuple<DateTime, List<BasicLine>>>();

        private void CollectCalibrationData(DateTime time, List<BasicLine> laserLines)
        {
            CollectedCalibrationData.Add(Tuple.Create(time, laserLines));
        }

        /// <summary>
        /// Pixels per millimetre on each axis, from a millimetres-per-pixel resolution.
        /// </summary>
        private static PointF PointFFromMillimetersPerPixel(MillimetersPerPixel resolution)
        {
            return new PointF((float)(1 / resolution.MillimetersPerPixelX), (float)(1 / resolution.MillimetersPerPixelY));
        }

        /// <summary>
        /// Adds the target to the current ones and returns it.
        /// </summary>
        public Contour CreateTarget(Contour target)
        {
            Targets = new List<Contour>(Targets ?? new List<Contour>()) { target };
            return target;
        }

        /// <summary>
        /// Places a pin at the table location (in pixels); the pins before stay in PinUndo.
        /// </summary>
        public BasicLocation AddPin(BasicPoint location)
        {
            var pin = new BasicLocation(location) { Color = GeometricErrorColor };
            PinUndo = new List<BasicLocation>(Pins);
            Pins = new List<BasicLocation>(Pins) { pin };
            return pin;
        }

        /// <summary>
        /// Removes the pin nearest the table location (in pixels) when it lies within a target's
        /// radius of it; the pins before stay in PinUndo. Returns the pin removed, or null.
        /// </summary>
        public BasicLocation RemovePinAt(BasicPoint location)
        {
            var radius = Settings.Default.TargetRadius * PointFFromMillimetersPerPixel(TableResolution).X;
            var pin = Pins.Where(p => p.Origin.DistanceTo(location) <= Math.Max(radius, 2))
                          .OrderBy(p => p.Origin.DistanceTo(location)).FirstOrDefault();
            if (pin == null)
                return null;
            PinUndo = new List<BasicLocation>(Pins);
            Pins = Pins.Where(p => p != pin).ToList();
            return pin;
        }

        /// <summary>
        /// Moves the geometry on the table by (dx, dy) millimetres and turns it by degrees about
        /// the table's z axis, after the transform it has.
        /// </summary>
        public void NudgeGeometry(double dx, double dy, double degrees)
        {
            GeometryTransform = GeometryTransform * BasicMatrix.CreateAngleAxis(degrees, 0, 0, 1) * BasicMatrix.MakeTranslation(dx, dy, 0);
        }

        /// <summary>
        /// Asks whoever holds the table camera to take a photo.
        /// </summary>
        public void FireCamera()
        {
            OnFireCamera?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads a part drawing: its geometry is the one to place on the table, untransformed.
        /// False when the file can't be read.
        /// </summary>
        public bool OpenDXF(string fileName)
        {
            var geometry = ReadDXF(fileName);
            if (geometry == null)
                return false;
            GeometryTransform = null;
            Geometry = geometry;
            return true;
        }

        /// <summary>
        /// Reads a slab drawing: its outline is the slab's contour. False when the file can't be read.
        /// </summary>
        public bool OpenSlabDXF(string fileName)
        {
            var geometry = ReadDXF(fileName);
            if (geometry == null)
                return false;
            Contours = new ContourCollection(new ObservableList<Contour> { new Contour(geometry) });
            return true;
        }

        /// <summary>
        /// The geometry of a DXF file in the Locator's units, or null when it can't be read.
        /// </summary>
        private static List<IBasicGeometry> ReadDXF(string fileName)
        {
            var geometry = new List<IBasicGeometry>();
            var dxf = new ZENTAREN.DXFFile(fileName) { IsMetric = !Settings.Default.LocatorModuleInch };
            dxf.GeometryHandler += geometry.Add;
            return dxf.Read() ? geometry : null;
        }

        /// <summary>
        /// A table point in millimetres, in pixels of the table image.
        /// </summary>
        private BasicPoint ConvertMillimetersToPixels(BasicPoint millimeters)
        {
            var pixelsPerMM = PointFFromMillimetersPerPixel(TableResolution);
            return new BasicPoint(millimeters.x * pixelsPerMM.X, millimeters.y * pixelsPerMM.Y);
        }

        /// <summary>
        /// The points of a geometry element, tessellated.
        /// </summary>
        private static List<BasicPointSerialized> GetGeometryPoints(IBasicGeometry element)
        {
            var points = new BasicTesselation();
            element.Tessellate(points);
            return points.Points.Select(p => (BasicPointSerialized)p).ToList();
        }

        /// <summary>
        /// The Locator's log, written to the trace.
        /// </summary>
        private sealed class Logger
        {
            public void Debug(string message) => Trace.WriteLine(message, "Locator");
        }

        #region Nested Types

        public partial struct Sample : IComparable
        {
            /// <summary>
            /// The sample that stands for none found.
            /// </summary>
            public static readonly Sample BadSample;

            /// <summary>
            /// The best fit's distance from the pins' design positions; -1 for the bad sample.
            /// </summary>
            public double bestFitDist;

            public Sample()
            {
                bestFitDist = 0;
                Pins = new List<BasicLocation>();
                LaserLines = new List<BasicLine>();
                Transform = new SampleTransform();
                Loss = null;
                AlignmentColorMM = 0;
            }

            /// <summary>
            /// The pins found, at their measured places.
            /// </summary>
            public List<BasicLocation> Pins { get; set; }

            /// <summary>
            /// The laser lines found in the photo.
            /// </summary>
            public List<BasicLine> LaserLines { get; set; }

            /// <summary>
            /// The transform the sample fits the geometry with.
            /// </summary>
            public SampleTransform Transform { get; set; }

            /// <summary>
            /// How much of the fit was lost; null when nothing was.
            /// </summary>
            public double? Loss { get; set; }

            /// <summary>
            /// The spread of the pins' alignment, in millimetres.
            /// </summary>
            public double AlignmentColorMM { get; set; }

            public static bool operator ==(Sample a, Sample b) => a.bestFitDist == b.bestFitDist && ReferenceEquals(a.Pins, b.Pins);

            public static bool operator !=(Sample a, Sample b) => !(a == b);

            public override bool Equals(object obj) => obj is Sample other && this == other;

            public override int GetHashCode() => bestFitDist.GetHashCode();

            #region Lifecycle & IO
            public void CalculateGeometryBounds(List<PririRen.IBasicGeometry> geometry)
            {
            }

            /// <summary>
            /// The best fit's distance: the mean distance of the measured pins from their design
            /// places (pins not measured left out; 0 when none is).
            /// </summary>
            public void CalculateAveragePositionError()
            {
                var measured = Pins.Where(pin => pin.Actual != null).ToList();
                bestFitDist = measured.Count == 0 ? 0 : measured.Average(pin => pin.Origin.DistanceTo(pin.Actual));
            }

            public void BuildTransform()
            {

            }

            #endregion
            #region IO & Persistence

            /// <summary>
            /// The closer fit first.
            /// </summary>
            public int CompareTo(object obj) { return obj is Sample other ? bestFitDist.CompareTo(other.bestFitDist) : 1; }
            #endregion IO & Persistence

            /// <summary>
            /// The static constructor runs once, before any member of Sample is first used, so
            /// BadSample is always set before code reads it.
            /// </summary>
            static Sample()
            {
                // A bestFitDist of -1 marks this shared sample as invalid, since a real best-fit
                // distance cannot be negative.
                BadSample = new LocatorModel.Sample { bestFitDist = -1d };
            }
        }
        #endregion
    }

    /// <summary>
    /// A sample's transform: the shift it fits the geometry with and the second point it turns about.
    /// </summary>
    public class SampleTransform
    {
        public BasicPointSerialized SecondPoint { get; set; }
    }

    /// <summary>
    /// Undoes the adding of a target: removes it again.
    /// </summary>
    public class NewTargetUndo
    {
        public NewTargetUndo(Contour target)
        {
            Target = target;
        }

        public Contour Target { get; }
    }

    /// <summary>
    /// Searches the table photo for the pins in the background: it finds none.
    /// </summary>
    public class BackgroundModule
    {
        /// <summary>
        /// The final offset search: the bad sample, as no pins are found.
        /// </summary>
        public object FindFinalOffset(bool refine, bool noTransform)
        {
            return LocatorModel.Sample.BadSample;
        }
    }
}
