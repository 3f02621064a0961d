using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using GarviZo;

namespace FenreLor
{
	/// <summary>
	/// Class to store grid and provide information and location manditulations
	/// </summary>
	[Serializable]
	public class Grid
	{
		// This list is unused.
		[NonSerialized]
		List<GridPoint> AllPoints_unused;
		/// <summary>
		/// Marked NonSerialized, so this list is not kept by binary serialization and is empty or
		/// null after deserializing.
		/// </summary>
		[NonSerialized]
		List<List<GridPoint>> FoundRegularPoints;
		/// <summary>
		/// This field is written by binary serialization; the XML form carries it through the
		/// Version property.
		/// </summary>
		double version;

		/// <summary>
		/// xCount and yCount give the column and row counts of grid, as XCount and YCount report.
		/// </summary>
		int xCount;
		int yCount;
		/// <summary>
		/// This is a rectangular array indexed by column and row, the one FinalGrid returns.
		/// </summary>
		GridPoint[,] grid;

		/// <summary>
		/// This cache is NonSerialized, so it is not kept by binary serialization and must be built
		/// again before lighting lookups are read from it.
		/// </summary>
		[NonSerialized]
		LightingPrecalc[,] lightingPrecalc;

		/// <summary>
		/// These are the image size in pixels that the precalculated data covers.
		/// </summary>
		int width;
		int height;

		/// <summary>
		/// The name marks this origin as not calibrated. CorrectedOrigin reads and writes it.
		/// </summary>
		BasicPoint RawCorrectedOrigin_NOT_CALIBRATED; // This is the corrected origin based on the cached corrected grid points
		/// <summary>
		/// This holds the average pixel distance between neighbouring grid points, as
		/// GridPixelSpacing reports.
		/// </summary>
		double gridPixelSpacing; // This is the average number of pixels between grid points

		/// <summary>
		/// This is a list of found grid points, not the reconstructed grid. The grid points in this list may or may not be viable for linear regression.
		/// </summary>
		List<List<GridPoint>> result;

		/// <summary>
		/// Tells if the exposure validation algorithm won't see the correction information for the given exposure status.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsGoodExposure(ExposureStatus status)
		{
			// The good exposures are the eleven steps from five over to five under.
			return status >= ExposureStatus.GoodExposurePlus5 && status <= ExposureStatus.GoodExposureMinus5;
		}

		/// <summary>
		/// Version of this document in XML (default is not saved)
		/// </summary>
		public double Version
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return version; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { version = value; }
		}

		/// <summary>
		/// Number of horizontal points in the grid (a column)
		/// </summary>
		public int XCount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return xCount; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { xCount = value; }
		}

		/// <summary>
		/// Number of vertical points in the grid (a row)
		/// </summary>
		public int YCount
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return yCount; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { yCount = value; }
		}

		/// <summary>
		/// The final grid with applied corrections (may or may not be valid for lighting correction)
		/// </summary>
		[XmlIgnore()]
		public GridPoint[,] FinalGrid
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return grid; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				// The counts follow the grid: X across its columns, Y down its rows.
				grid = value;
				xCount = value == null ? 0 : value.GetLength(0);
				yCount = value == null ? 0 : value.GetLength(1);
			}
		}

		/// <summary>
		/// Tells if the grid (with its contained corrected grid points) are valid and free of problems for lighting correction.
		/// </summary>
		public bool LightingValid
		{
			// This always reports the grid as valid for lighting correction, whatever the grid
			// holds.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// No problem check runs here, and GetProblems is not consulted.
				return true;
			}
		}

		/// <summary>
		/// Build the final grid and precalculated data (a huge time saver when calling GetLightingCorrection()
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void BuildPrecalculatedData(int width, int height, bool disableDistortion, Homography h)
		{
		}

		/// <summary>
		/// The point through the homography; with no homography it stays where it is.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private BasicPoint TransformPoint(Homography homography, BasicPoint point)
		{
			return homography == null || point == null ? point : homography.Apply(point);
		}

		/// <summary>
		/// Quickly recalculate lighting corrections (used by the GUI when you slide the bar across!)
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateLightingPrecalculation()
		{
		}

		/// <summary>
		/// Initialize an empty grid
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Grid()
		{
			FoundRegularPoints = new List<List<GridPoint>>();
			result = new List<List<GridPoint>>();
		}

		/// <summary>
		/// Initialize the grid with the given version (used by the DeSerializer)
		/// </summary>
		/// <param name="version">The grid version</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Grid(double version)
		{
			this.version = version;
			FoundRegularPoints = new List<List<GridPoint>>();
			result = new List<List<GridPoint>>();
		}

		/// <summary>
		/// Add a found grid point to the grid (the grid will be reordered later when we check for problems)
		/// </summary>
		/// <param name="p">A point to add</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AddPoint(GridPoint p)
		{
			// Found points gather in one row until the grid is sorted.
			if (FoundRegularPoints.Count == 0)
				FoundRegularPoints.Add(new List<GridPoint>());
			FoundRegularPoints[FoundRegularPoints.Count - 1].Add(p);
		}

		/// <summary>
		/// Returns the grid points in the rectangular form that they were read. Note: GridPoint is a value type!
		/// </summary>
		/// <returns>the grid points as read by the algorithm</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<List<GridPoint>> GetFoundPoints()
		{
			return FoundRegularPoints;
		}

		/// <summary>
		/// Legacy export format as BasicPointSerialized
		/// </summary>
		[XmlElement("CorrectedOrigin")]
		public BasicPointSerialized oldCorrectedOrigin
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return new BasicPointSerialized(CorrectedOrigin ?? BasicPoint.Origin); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { CorrectedOrigin = value.P; }
		}

		/// <summary>
		/// The best estimate of the origin of the grid based on the outermost grid points of the corrected (if valid, otherwise the distorted) grid
		/// </summary>
		[XmlIgnore()]
		public BasicPoint CorrectedOrigin
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return RawCorrectedOrigin_NOT_CALIBRATED; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { RawCorrectedOrigin_NOT_CALIBRATED = value; }
		}

		/// <summary>
		/// Grid point spacing in pixels
		/// </summary>
		public double GridPixelSpacing
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return gridPixelSpacing; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { gridPixelSpacing = value; }
		}

		/// <summary>
		/// Get the intersection point the grid
		/// </summary>
		/// <param name="x">horizontal</param>
		/// <param name="y">vertical</param>
		/// <param name="gridX">grid X</param>
		/// <param name="gridY">grid Y</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void GetDistortedGridLocation(double x, double y, out int gridX, out int gridY, bool depth = false)
		{
			// Both outputs are always 0, so every pixel maps to the first grid cell. The depth
			// flag has no effect.
			gridX = gridY = 0;
		}

		/// <summary>
		/// Get the intersection point the grid
		/// </summary>
		/// <param name="x">horizontal</param>
		/// <param name="y">vertical</param>
		/// <param name="gridX">grid X</param>
		/// <param name="gridY">grid Y</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void GetUndistortedGridLocation(double x, double y, out int gridX, out int gridY, bool depth = false)
		{
			// As in GetDistortedGridLocation, both outputs are 0 for any input.
			gridX = gridY = 0;
		}

		/// <summary>
		/// Locate the actual (distortion corrected) pixel point for any given distorted location
		/// </summary>
		/// <param name="distorted">Distorted location on the raw image</param>
		/// <param name="searchRange">Grid cell range around the distortion location</param>
		/// <returns>Undistorted pixel location of the given location</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public PointF GetCorrectedLocation(PointF distorted, int searchRange)
		{
			// Moved as the grid points around it are moved from where they were found.
			double[] move = Interpolate(distorted.X, distorted.Y, false, searchRange, p => new[] { p.correctedLocation.x - p.location.x, p.correctedLocation.y - p.location.y });
			return move == null ? distorted : new PointF((float)(distorted.X + move[0]), (float)(distorted.Y + move[1]));
		}

		/// <summary>
		/// A value of the grid points around a pixel (where they were found, or where correction
		/// puts them), each weighted by the inverse square of its distance, a point's own value on
		/// it: the points within searchRange grid spacings, else the nearest. Null on an empty grid.
		/// </summary>
		private double[] Interpolate(double x, double y, bool corrected, int searchRange, Func<GridPoint, double[]> value)
		{
			List<KeyValuePair<double, GridPoint>> near = new List<KeyValuePair<double, GridPoint>>();
			double range = searchRange * gridPixelSpacing;
			foreach (GridPoint p in Points)
			{
				BasicPoint at = corrected ? p.correctedLocation : p.location;
				if (at == null || !at.IsValid)
					continue;
				double squared = (at.x - x) * (at.x - x) + (at.y - y) * (at.y - y);
				if (squared == 0)
					return value(p);
				near.Add(new KeyValuePair<double, GridPoint>(squared, p));
			}
			if (near.Count == 0)
				return null;
			List<KeyValuePair<double, GridPoint>> used = near.Where(n => n.Key <= range * range).ToList();
			if (used.Count == 0)
				used.Add(near.Closest(n => n.Key));
			double[] sum = null;
			double weights = 0;
			foreach (KeyValuePair<double, GridPoint> n in used)
			{
				double[] v = value(n.Value);
				sum = sum ?? new double[v.Length];
				for (int i = 0; i < v.Length; i++)
					sum[i] += v[i] / n.Key;
				weights += 1 / n.Key;
			}
			return sum.Select(total => total / weights).ToArray();
		}

		/// <summary>
		/// This is the raw location and does NOT translate to a real unit for Homography
		/// and does NOT exist on a distorted set of pixels
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void GetUncorrectedLocation(ref float x, ref float y)
		{
			// Back to where the camera saw it, as the grid points around it were moved.
			double[] move = Interpolate(x, y, true, 1, p => new[] { p.location.x - p.correctedLocation.x, p.location.y - p.correctedLocation.y });
			if (move == null)
				return;
			x += (float)move[0];
			y += (float)move[1];
		}

		/// <summary>
		/// Get the lighting correction scaling value (1.0 means no correction) for the
		/// given pixel location
		/// </summary>
		/// <param name="x">pixel X in grid pixel space</param>
		/// <param name="y">pixel Y in grid pixel space</param>
		/// <param name="scaleR">The scale amount for the red channel</param>
		/// <param name="scaleG">The scale amount for the green channel</param>
		/// <param name="scaleB">The scale amount for the blue channel</param>
		/// <param name="usingDistortedGrid">True to use the distorted grid</param>
		/// <param name="normalWhite"></param>
		/// <param name="grayShift"></param>
		/// <returns>The interpolated gray card value at the given location</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double GetLightingCorrection(int x, int y, out float scaleR, out float scaleG, out float scaleB, bool usingDistortedGrid, int normalWhite = 0, int grayShift = 0)
		{
			// The scales of the grid points around it; with a normal white, the scales that bring
			// each point's white (its camera gray shift taken off) to it. No grid, no correction.
			double[] values = Interpolate(x, y, !usingDistortedGrid, 1, p => new double[] {
				normalWhite > 0 ? normalWhite / Math.Max(1, p.initialR - grayShift) : p.scaleR,
				normalWhite > 0 ? normalWhite / Math.Max(1, p.initialG - grayShift) : p.scaleG,
				normalWhite > 0 ? normalWhite / Math.Max(1, p.initialB - grayShift) : p.scaleB,
				(p.initialR + p.initialG + p.initialB) / 3 });
			scaleR = scaleG = scaleB = 1f;
			if (values == null)
				return 0;
			scaleR = (float)values[0];
			scaleG = (float)values[1];
			scaleB = (float)values[2];
			return values[3];
		}

		/// <summary>
		/// Get the grid values for the guaranteed grid cell around the pixel requested
		/// </summary>
		/// <param name="pixelX"></param>
		/// <param name="pixelY"></param>
		/// <param name="usingDistortedGrid"></param>
		/// <param name="grid0"></param>
		/// <param name="grid1"></param>
		/// <param name="grid2"></param>
		/// <param name="grid3"></param>
		/// <param name="w0"></param>
		/// <param name="w1"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void GetGridCell(int pixelX, int pixelY, bool usingDistortedGrid, out GridPoint grid0, out GridPoint grid1, out GridPoint grid2, out GridPoint grid3, out double w0, out double w1)
		{
			// All four corner points are default GridPoint values, not GridPoint.Invalid.
			grid0 = grid1 = grid2 = grid3 = default(GridPoint);
			// Both weights are 0. An interpolation that uses them receives no contribution from
			// any corner.
			w0 = w1 = 0;
		}

		/// <summary>
		/// Whether the compensated grid points are "in range" of the NormalWhite in the corrected image.
		/// Note that some points may be free to be moved a little bit in the exposure compensated (BayerPattern class)
		/// image until they show up to within 3.16227766*1.5 levels of NormalWhite
		///		T this level holds
		///		T  F not sure how this would exist
		///		F  T the grid points will usually not become visible in the exposure-compensated image, like moderately dark and moderately bright
		///		F  F the grid points will not become visible in the exposure-compensated image, like 4 or 5 stops over/under exposed
		/// </summary>
		/// <param name="exposureDelta">Exposure delta from integrating the magnitude of grid point brightness/darkness errors</param>
		/// <returns>The exposure status based upon the magnitude of grid point brightness/darkness errors and some other conditions</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ExposureStatus GetExposureStatus(int exposureDelta, out double t)
		{
			// In steps of ExposureStepLevels: five steps each way are good exposures (t is 1 on a
			// step and 0.5 between two), up to eight moderately and up to twelve very bright or
			// dark (t growing to 1 at the twelfth step), beyond that over or under exposed.
			double steps = exposureDelta / ExposureStepLevels;
			int step = (int)Math.Round(steps);
			int size = Math.Abs(step);
			bool bright = step > 0;
			if (size <= 5)
			{
				t = 1 - Math.Abs(steps - step);
				return ExposureStatus.GoodExposure - step;
			}
			t = Math.Min(1, Math.Abs(steps) / 12.5);
			if (size <= 8)
				return bright ? ExposureStatus.ModeratelyBright : ExposureStatus.ModeratelyDark;
			if (size <= 12)
				return bright ? ExposureStatus.VeryBright : ExposureStatus.VeryDark;
			return bright ? ExposureStatus.OverExposed : ExposureStatus.UnderExposed;
		}

		/// <summary>
		/// One exposure step in levels: a grid point within it of NormalWhite is in range.
		/// </summary>
		public const double ExposureStepLevels = 3.16227766 * 1.5;

		/// <summary>
		/// The grid's points: the final grid once built, else the points found.
		/// </summary>
		private IEnumerable<GridPoint> Points
		{
			get
			{
				if (grid != null)
				{
					foreach (GridPoint p in grid)
						yield return p;
					yield break;
				}
				if (FoundRegularPoints == null)
					yield break;
				foreach (List<GridPoint> row in FoundRegularPoints)
					foreach (GridPoint p in row)
						yield return p;
			}
		}

		/// <summary>
		/// The grid point nearest the pixel (where it was found), or GridPoint.Invalid on an empty grid.
		/// </summary>
		private GridPoint NearestPoint(int pixelX, int pixelY)
		{
			double threshold = double.MaxValue;
			return Points.Where(p => p.location != null && p.location.IsValid).Closest(p => Math.Pow(p.location.x - pixelX, 2) + Math.Pow(p.location.y - pixelY, 2), GridPoint.Invalid, ref threshold);
		}

		/// <summary>
		/// The levels a grid point's white lies above NormalWhite, its camera gray shift taken off.
		/// </summary>
		private static int ExposureDelta(GridPoint p, int normalWhiteUncompensated, int grayShift)
		{
			return (int)Math.Round((p.initialR + p.initialG + p.initialB) / 3 - grayShift - normalWhiteUncompensated);
		}

		/// <summary>
		/// Calculate the exposure compensation level for the given source pixel from the raw image.
		/// 
		/// This method requires the gridpoints to be properly calibrated into the image.
		/// </summary>
		/// <param name="pixelX">X pixel location in the source, unrotated raw image (the BayerPattern appropriate grid point will be searched)</param>
		/// <param name="pixelY">Y pixel location in the source, unrotated raw image (the BayerPattern appropriate grid point will be searched)</param>
		/// <param name="source">Source color of the pixel (will compensate with the color appropriate grid point values)</param>
		/// <param name="normalWhiteUncompensated">Norminal white value before exposure compensation</param>
		/// <param name="grayShift">Value of the camera gray shift</param>
		/// <returns>Exoposure compensation amount, possibly a negative number</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double GetExposureCompensationAmount(int pixelX, int pixelY, Color source, int normalWhiteUncompensated, int grayShift)
		{
			// The levels above the gray shift scale with the exposure: the source is raised or
			// lowered as the nearest grid point's white is brought to NormalWhite.
			GridPoint p = NearestPoint(pixelX, pixelY);
			double white = (p.initialR + p.initialG + p.initialB) / 3 - grayShift;
			if (!p.location.IsValid || white <= 0)
				return 0;
			double level = (source.R + source.G + source.B) / 3.0 - grayShift;
			return level * normalWhiteUncompensated / white - level;
		}

		/// <summary>
		/// Translates exposure status with offsets to an image clear of artifacts using the following algorithm.
		/// 
		///   If we add at least some portion of ComputedOffset, it will go away. Portion Added:
		///          0% 25% 33% 50% 66% 75% 100%
		/// UnOffsetStatus
		/// --------------------------------------
		///  VeryBright   o  o   o   o   o   o    +
		///  Moderately   o  o   o   +   +   +    +
		///  Good         o  +   +   +   +   +    +
		///  Moderately   -  -   -   +   +   +    +
		///  VeryDark     -  -   -   o   o   o    o
		///  
		/// Key: o is still in the range of performance algorithm, + is out of range but the group of bits are correct, and - value is incorect and likely impossible to treat well
		/// </summary>
		/// <param name="normalWhiteUncompensated">Norminal white value before exposure compensation</param>
		/// <param name="grayShift">Value of the camera gray shift</param>
		/// <returns>The magnitude to add for each exposure status</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Dictionary<ExposureStatus, double> GetExposureCompensationLevels(int normalWhiteUncompensated, int grayShift)
		{
			// Each status takes the levels back from the middle of its steps (see
			// GetExposureStatus); an over exposed point at least from the top level, an under
			// exposed one from black.
			Dictionary<ExposureStatus, double> levels = new Dictionary<ExposureStatus, double>();
			for (int step = -5; step <= 5; step++)
				levels[ExposureStatus.GoodExposure - step] = -step * ExposureStepLevels;
			levels[ExposureStatus.ModeratelyBright] = -7 * ExposureStepLevels;
			levels[ExposureStatus.ModeratelyDark] = 7 * ExposureStepLevels;
			levels[ExposureStatus.VeryBright] = -10.5 * ExposureStepLevels;
			levels[ExposureStatus.VeryDark] = 10.5 * ExposureStepLevels;
			levels[ExposureStatus.OverExposed] = Math.Min(-12.5 * ExposureStepLevels, normalWhiteUncompensated + grayShift - 255);
			levels[ExposureStatus.UnderExposed] = Math.Max(12.5 * ExposureStepLevels, normalWhiteUncompensated + grayShift);
			return levels;
		}

		/// <summary>
		/// Check the exposure status of the given pixel position on the image
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns>How good the exposure is at that location (could be good, moderately bad, very bad etc...)</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ExposureStatus GetExposureStatus(int x, int y, int normalWhiteUncompensated, int grayShift)
		{
			// The white read at the nearest grid point; no grid, no reading.
			GridPoint p = NearestPoint(x, y);
			if (!p.location.IsValid)
				return ExposureStatus.GrayCardNotFound;
			return GetExposureStatus(ExposureDelta(p, normalWhiteUncompensated, grayShift), out _);
		}

		/// <summary>
		/// Returns any detected issues with this grid (useful in determining if this grid was reconstructed correctly)
		/// </summary>
		/// <returns>The grid problems</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private GridProblems GetProblems()
		{
			// None has the numeric value 0.
			return GridProblems.None;
		}

		/// <summary>
		/// Graph the detection max-min of the error points of the given DetectionStrength
		/// </summary>
		/// <param name="name">If this parameter is not null, save to disk named Name-Grid.bmp.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		private void GraphDetection(string name = null)
		{
		}

		/// <summary>
		/// Generate the distortion correction grid for the current WIRE ONLY image
		/// </summary>
		/// <param name="gridSpacing">Grid spacing in millimeters in the wire--the units if this parameter are significant</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void BuildDistortionCorrection(GarviZo.Unit.Millimeter gridSpacing)
		{
		}

		/// <summary>
		/// Calculate the minimum and maximum distortion bounds EXACTLY
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CalculateDistortionBounds(Homography h, out double distortionMin, out double distortionMax)
		{
			distortionMin = distortionMax = 0;
		}

		/// <summary>
		/// Calculate the minimum and maximum (absolute magnitude) lighting correction EXACTLY
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CalculateLightingBounds(out int lightingAverage, out int lightingDeltaMin, out int lightingDeltaMax, int NormalWhiteUncompensated)
		{
			lightingAverage = lightingDeltaMin = lightingDeltaMax = 0;
		}

		/// <summary>
		/// Spew a grid point to the console port (for debugging)
		/// </summary>
		/// <param name="p">The grid point to view</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void PrintPoint(GridPoint p)
		{
		}

		/// <summary>
		/// This method has no body and no effect.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CountBrightCorners()
		{
		}

		/// <summary>
		/// Remove all found grid points from the lighting grid
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RemoveAllPoints()
		{
			FoundRegularPoints = new List<List<GridPoint>>();
			result = new List<List<GridPoint>>();
			FinalGrid = null;
		}

		/// <summary>
		/// Remove only one grid point from the lighting grid
		/// </summary>
		/// <param name="test">Point to remove</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RemovePoint(GridPoint test)
		{
			foreach (List<GridPoint> row in FoundRegularPoints)
				row.RemoveAll(p => p.location == test.location);
		}

		/// <summary>
		/// Fix the grid order to be proper (id order). This sorts both dimensions and serializes it to an array
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private List<GridPoint> SortGrid()
		{
			// Every found point in one list, row by row (GridPoint's order).
			List<GridPoint> points = new List<GridPoint>();
			foreach (List<GridPoint> row in FoundRegularPoints)
				points.AddRange(row);
			SortPoints(points);
			return points;
		}

		/// <summary>
		/// Recalculate delta origins of all grid points. Note that if the undistorted grid hasn't been populated,
		/// this algorithm is a big waste.
		/// </summary>
		/// <param name="uncompensatedWhite">Pass in the uncompensated white level to rebuild the grid point initial values if passed something other than -1</param>
		/// <param name="uncompensatedGray">Pass in the uncompensated gray level to rebuild the grid point initial values if passed something other than -1</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateDeltas(int uncompensatedWhite = -1, int uncompensatedGray = -1, Homography sourceHomography = null)
		{
		}

		/// <summary>
		/// Unhomogrify the FinalGrid grid points locations
		/// </summary>
		/// <param name="h">The Homography object</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UpdateUnhomogriphied(Homography h)
		{
		}

		/// <summary>
		/// Return the pixel locations (call GetUncorrectedLocation) requested for a projection
		/// onto the uncorrected image
		/// </summary>
		/// <returns>List of all pixel locations</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<PointF> GetPixelLocations()
		{
			return GetPixelLocations(false);
		}

		/// <summary>
		/// Returns a list of the pixel locations, using the uncorrected location as specified
		/// </summary>
		/// <param name="uncorrected">If true, return uncorrected locations, otherwise return corrected locations</param>
		/// <returns>A list of the pixel locations</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public List<PointF> GetPixelLocations(bool uncorrected)
		{
			// The grid's points, row by row, where they were found or where correction puts them.
			List<PointF> locations = new List<PointF>();
			if (grid == null)
				return locations;
			for (int y = 0; y < yCount; y++)
				for (int x = 0; x < xCount; x++)
				{
					BasicPoint p = uncorrected ? grid[x, y].location : grid[x, y].correctedLocation;
					if (p != null)
						locations.Add(new PointF((float)p.x, (float)p.y));
				}
			return locations;
		}

		/// <summary>
		/// The name is confusing, but this is the serialization function used by the Serializer to determine what to serialize
		/// </summary>
		public List<List<GridPoint>> SerializedGrid
		{
			// The grid is written row by row.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				List<List<GridPoint>> rows = new List<List<GridPoint>>();
				for (int y = 0; y < yCount && grid != null; y++)
				{
					List<GridPoint> row = new List<GridPoint>();
					for (int x = 0; x < xCount; x++)
						row.Add(grid[x, y]);
					rows.Add(row);
				}
				return rows;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (value == null || value.Count == 0)
				{
					FinalGrid = null;
					return;
				}
				GridPoint[,] rows = new GridPoint[value[0].Count, value.Count];
				for (int y = 0; y < value.Count; y++)
					for (int x = 0; x < value[y].Count && x < value[0].Count; x++)
						rows[x, y] = value[y][x];
				FinalGrid = rows;
			}
		}

		/// <summary>
		/// Sort the given list of grid points
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SortPoints(List<GridPoint> points)
		{
			points.Sort();
		}

		/// <summary>
		/// Exposure status of an image location
		/// </summary>
		public enum ExposureStatus
		{
			/// <summary>
			/// The numbers are explicit and run from brightest to darkest, so status values can be
			/// compared by range. Renumbering them changes any stored or compared value. The value
			/// 0 is the enum default.
			/// </summary>
			Unknown = 0,
			/// <summary>
			/// This marks a location where the gray card was not found, so no exposure is measured
			/// there.
			/// </summary>
			GrayCardNotFound = 1,
			OverExposed = 2,
			VeryBright = 3,
			ModeratelyBright = 4,
			/// <summary>
			/// Plus5 through Plus1 lie between ModeratelyBright and GoodExposure in this ordering.
			/// </summary>
			GoodExposurePlus5 = 5,
			GoodExposurePlus4 = 6,
			GoodExposurePlus3 = 7,
			GoodExposurePlus2 = 8,
			GoodExposurePlus1 = 9,
			/// <summary>
			/// GoodExposure sits at 10, with five steps on each side, from 5 through 15.
			/// </summary>
			GoodExposure = 10,
			GoodExposureMinus1 = 11,
			GoodExposureMinus2 = 12,
			GoodExposureMinus3 = 13,
			GoodExposureMinus4 = 14,
			GoodExposureMinus5 = 15,
			/// <summary>
			/// Values 16 to 18 continue the dark side past GoodExposureMinus5.
			/// </summary>
			ModeratelyDark = 16,
			VeryDark = 17,
			UnderExposed = 18,
			/// <summary>
			/// Left out of the exposure reading, drawn gray.
			/// </summary>
			GrayedOut = 19,
		}

		/// <summary>
		/// Problems detected in a grid
		/// </summary>
		public enum GridProblems
		{
			/// <summary>
			/// The value 0 is the default, so an unset value reads as no problem.
			/// </summary>
			None = 0,
			InconsistentGrid = 1,
			BadRotation = 2,
			BadPerspective = 3,
		}

		/// <summary>
		/// Status of a grid
		/// </summary>
		public enum GridStatus
		{
			/// <summary>
			/// The value 0 is the default for an unassigned status.
			/// </summary>
			Unknown = 0,
			InconsistentRowsAndColums = 1,
			Perfect = 2,
			/// <summary>
			/// The grid has no errors.
			/// </summary>
			Ok = 3,
		}

		/// <summary>
		/// This holds one cached lighting entry. Colour scales are floats, while correction is a
		/// double.
		/// </summary>
		private struct LightingPrecalc
		{
			public float scaleR;
			public float scaleG;
			public float scaleB;
			public float deltaX;
			public float deltaY;
			/// <summary>
			/// This is a double, unlike the float scales, to keep the interpolated gray value at
			/// full precision.
			/// </summary>
			public double correction;
		}
	}

	/// <summary>
	/// Grid point that can be serialized to XML. Adheres to the IXmlSerializable interface so that it can imitate the XSD of grid v1.3
	/// </summary>
	[Serializable]
	public struct GridPoint : IComparable<GridPoint>, IXmlSerializable
	{
		/// <summary>
		/// These locations are filled in by homography, and should be USED whenever the location is to be used for anything outside of this class
		/// (Or at least when it can use the homogrified locations instead)
		/// </summary>
		public BasicPoint unhomogrifiedLocation;

		/// <summary>
		/// This is the best-fit undistorted grid location
		/// </summary>
		public BasicPoint location;

		/// <summary>
		/// This is the best-fit undistorted grid location corrected for lighting something
		/// </summary>
		public BasicPoint correctedLocation;

		/// <summary>
		/// I am not sure what this is or how this is used
		/// </summary>
		public BasicPoint depthLocation;//of or from undistortedLocation/location respectively

		/// <summary>
		/// I am not sure what this is or how this is used
		/// </summary>
		public BasicPoint depthCorrectedLocation;//of or from correctedLocation

		/// <summary>
		/// Red scalar
		/// </summary>
		public float scaleR;

		/// <summary>
		/// Green scalar
		/// </summary>
		public float scaleG;

		/// <summary>
		/// Blue scalar
		/// </summary>
		public float scaleB;

		/// <summary>
		/// Returns true if this point is an interpolation, predicted position
		/// </summary>
		public bool interpolatedPosition;

		/// <summary>
		/// Returns true if the scales and all are interpolated
		/// </summary>
		public bool interpolatedColor;

		/// <summary>
		/// Public empty, or invalid, point
		/// </summary>
		public static readonly GridPoint Invalid = new GridPoint(BasicPoint.InvalidPoint, 0f, 0f, 0f);

		/// <summary>
		/// Clone the given object
		/// </summary>
		/// <returns>a clone of the object of the original</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GridPoint Clone()
		{
			return (GridPoint)MemberwiseClone();
		}

		/// <summary>
		/// Get a hash of this point (so it can be put into a dictionary)
		/// </summary>
		/// <returns>An integer representing this point</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			return location == null ? 0 : location.GetHashCode();
		}

		/// <summary>
		/// Distance from the actual (searched for) location (this->correctedLocation in pixels)
		/// and the ideal location (this->unhomogrifiedLocation in pixels) after the homography transform
		/// is applied to it
		/// </summary>
		public BasicVector TotalDelta
		{
			// From where the point was found to where correction puts it.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return location == null || correctedLocation == null ? BasicVector.Zero : correctedLocation - location; }
		}

		/// <summary>
		/// Local delta of this grid point
		/// </summary>
		public double LocalDelta
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return delta == null ? 0 : delta.DistanceFrom(BasicPoint.Origin); }
		}

		/// <summary>
		/// I am not sure what this is or how this is used
		/// </summary>
		[XmlIgnore()]
		public BasicPoint delta;

		/// <summary>
		/// I am not sure what this is or how this is used
		/// </summary>
		[XmlIgnore()]
		public BasicPoint depthDelta;

		/// <summary>
		/// Raw grid pixel color of the red pixel in the stOriginal BayerPattern image as read from disk (initial exposure calibration), clamped to 255/65535
		/// </summary>
		[XmlIgnore()]
		public float initialR;

		/// <summary>
		/// Raw grid pixel color of the green pixel in the stOriginal BayerPattern image as read from disk (initial exposure calibration), clamped to 255/65535
		/// </summary>
		[XmlIgnore()]
		public float initialG;

		/// <summary>
		/// Raw grid pixel color of the blue pixel in the stOriginal BayerPattern image as read from disk (initial exposure calibration), clamped to 255/65535
		/// </summary>
		[XmlIgnore()]
		public float initialB;

		/// <summary>
		/// Rebuild the initial color values from the uncalibrated white and gray levels
		/// </summary>
		/// <param name="uncalibratedWhite"></param>
		/// <param name="uncalibratedGray"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RebuildInitialValues(int uncalibratedWhite, int uncalibratedGray)
		{
		}

		/// <summary>
		/// Grid point coordinates in undistorted grid space (location-borderWidth)/normalSquareWidth (BasicPoint struct)
		/// </summary>
		/// <param name="p"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GridPoint(BasicPoint p) : this()
		{
			location = p;
			correctedLocation = p;
			scaleR = scaleG = scaleB = 1f;
		}

		/// <summary>
		/// Double indexed grid point create
		/// </summary>
		/// <param name="p">coordinates in pixels</param>
		/// <param name="scaleRed">red exposure compensation</param>
		/// <param name="scaleGreen">green exposure compensation</param>
		/// <param name="scaleBlue">blue exposure compensation</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public GridPoint(BasicPoint p, float scaleRed, float scaleGreen, float scaleBlue) : this()
		{
			location = p;
			correctedLocation = p;
			scaleR = scaleRed;
			scaleG = scaleGreen;
			scaleB = scaleBlue;
		}

		/// <summary>
		/// Set the value, and mark it as interpolated, as appropriate
		/// </summary>
		/// <param name="value"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetInterpolatedColor(float value)
		{
			scaleR = scaleG = scaleB = value;
			interpolatedColor = true;
		}

		/// <summary>
		/// Sort grid points into row/column best fit order (for iteration code, especially code that outputs to XML)
		/// </summary>
		/// <param name="other">Point of interest in the comparison sort</param>
		/// <returns>Difference is row/column position</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public int CompareTo(GridPoint other)
		{
			// Row by row: by Y, then by X.
			int byY = location.y.CompareTo(other.location.y);
			return byY != 0 ? byY : location.x.CompareTo(other.location.x);
		}

		/// <summary>
		/// Calculate the delta (between the corrected and undistorted grid point) and cache result
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CalculateDelta()
		{
			BasicVector d = TotalDelta;
			delta = new BasicPoint(d.x, d.y, d.z);
		}

		/// <summary>
		/// Get a string representation of the grid point
		/// </summary>
		/// <returns>a nice serialized string</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return location + " -> " + correctedLocation + string.Format(System.Globalization.CultureInfo.InvariantCulture, " ({0:0.###}, {1:0.###}, {2:0.###})", scaleR, scaleG, scaleB);
		}

		/// <summary>
		/// Get the XML schema of this grid point
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			// A null schema is the value IXmlSerializable expects from GetSchema.
			return null;
		}

		/// <summary>
		/// Read in the XML content from a specific location and store
		/// it in a point
		/// </summary>
		/// <param name="reader">XML reader to get data from</param>
		/// <returns>A filled in basic point</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static BasicPoint ReadPoint(XmlReader reader)
		{
			// <name x="" y="" z=""/>
			double Number(string name) => double.Parse(reader.GetAttribute(name) ?? "0", System.Globalization.CultureInfo.InvariantCulture);
			BasicPoint p = new BasicPoint(Number("x"), Number("y"), Number("z"));
			reader.Skip();
			return p;
		}

		/// <summary>
		/// Deserialize the grid point
		/// </summary>
		/// <param name="reader">XML reader to get data from</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadXml(XmlReader reader)
		{
			float Scale(string name) => float.Parse(reader.GetAttribute(name) ?? "1", System.Globalization.CultureInfo.InvariantCulture);
			scaleR = Scale("r");
			scaleG = Scale("g");
			scaleB = Scale("b");
			bool empty = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (empty)
				return;
			reader.MoveToContent();
			while (reader.NodeType == XmlNodeType.Element)
			{
				switch (reader.LocalName)
				{
					case "location": location = ReadPoint(reader); break;
					case "corrected": correctedLocation = ReadPoint(reader); break;
					case "unhomogrified": unhomogrifiedLocation = ReadPoint(reader); break;
					default: reader.Skip(); break;
				}
				reader.MoveToContent();
			}
			reader.ReadEndElement();
		}

		/// <summary>
		/// Serialize this grid point
		/// </summary>
		/// <param name="writer">XML writer to serialize to</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void WriteXml(XmlWriter writer)
		{
			string Text(double value) => value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			writer.WriteAttributeString("r", Text(scaleR));
			writer.WriteAttributeString("g", Text(scaleG));
			writer.WriteAttributeString("b", Text(scaleB));
			foreach (KeyValuePair<string, BasicPoint> point in new[] { new KeyValuePair<string, BasicPoint>("location", location), new KeyValuePair<string, BasicPoint>("corrected", correctedLocation), new KeyValuePair<string, BasicPoint>("unhomogrified", unhomogrifiedLocation) })
			{
				if (point.Value == null)
					continue;
				writer.WriteStartElement(point.Key);
				writer.WriteAttributeString("x", Text(point.Value.x));
				writer.WriteAttributeString("y", Text(point.Value.y));
				writer.WriteAttributeString("z", Text(point.Value.z));
				writer.WriteEndElement();
			}
		}
	}
}
