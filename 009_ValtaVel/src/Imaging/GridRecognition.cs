using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
using Prism.Mvvm;
using PririRen;
using GarviZo;
using GarviZo.Unit;
using ValtaVel;
using CalvoTia;
using FenreLor;

namespace Imaging
{
	public class GridRecognition : BindableBase
	{
		#region Dynamic Properties --------------------------

		public PointF[] Corners { [MethodImpl(MethodImplOptions.NoInlining)] get { return corners; } [MethodImpl(MethodImplOptions.NoInlining)] set { corners = value; } }
		public Millimeter DotPitch { [MethodImpl(MethodImplOptions.NoInlining)] get { return dotPitch; } [MethodImpl(MethodImplOptions.NoInlining)] set { dotPitch = value; } }
		public MillimetersPerPixel PixelScale { [MethodImpl(MethodImplOptions.NoInlining)] get { return pixelScale; } [MethodImpl(MethodImplOptions.NoInlining)] set { pixelScale = value; } }
		public MillimetersPerPixel TopLeftPixelScale { [MethodImpl(MethodImplOptions.NoInlining)] get { return topLeftPixelScale; } [MethodImpl(MethodImplOptions.NoInlining)] private set { topLeftPixelScale = value; } }
		public EditableBitmap WorkingImage { [MethodImpl(MethodImplOptions.NoInlining)] get { return workingImage; } [MethodImpl(MethodImplOptions.NoInlining)] set { workingImage = value; } }
		public List<PointF> ScannerDots { [MethodImpl(MethodImplOptions.NoInlining)] get { return scannerDots; } [MethodImpl(MethodImplOptions.NoInlining)] private set { scannerDots = value; } }
		public List<Rectangle> ScannerDotRects { [MethodImpl(MethodImplOptions.NoInlining)] get { return scannerDotRects; } [MethodImpl(MethodImplOptions.NoInlining)] set { scannerDotRects = value; } }

		bool findingCorners = true;
		public bool FindingCorners
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return findingCorners; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != findingCorners)
				{
					findingCorners = value;
					RaisePropertyChanged(nameof(FindingCorners));
				}
			}
		}

		#endregion Dynamic Properties ----------------------------

		bool _newImage;

		PointF _scopeTopLeft, _scopeBottomRight;

		private Millimeter dotPitch;
		private EditableBitmap workingImage;
		private PointF[] corners;
		private MillimetersPerPixel pixelScale;
		private readonly bool isScanner;
		private Task cornerTask;
		private MillimetersPerPixel topLeftPixelScale;
		private List<PointF> scannerDots;
		private List<Rectangle> scannerDotRects;
		private bool isSingleRow;
		private bool cancelRequested;


		/// <summary>
		/// Initializes a new instance of the <see cref="GridRecognition"/> class.
		/// </summary>
		/// <param name="workingImage">The working image.</param>
		/// <param name="dotPitch">The dot pitch.</param>
		/// <param name="deferCornerDetection">The defer corner detection.</param>
		/// <param name="scanner">if set to <c>true</c> [scanner].</param>
		/// <param name="pixelScale">The pixel scale.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public GridRecognition(EditableBitmap workingImage, Millimeter dotPitch, bool deferCornerDetection, bool scanner, MillimetersPerPixel pixelScale = null)
		{
			ResetCornerData();

			this.workingImage = workingImage;
			this.dotPitch = dotPitch;
			this.pixelScale = pixelScale;
			this.scannerDots = new List<PointF>(5000);
			this.scannerDotRects = new List<Rectangle>(5000);
			isScanner = scanner;

			// the corners are searched in the whole working image
			_scopeTopLeft = new PointF(0, 0);
			_scopeBottomRight = new PointF(workingImage.Width - 1, workingImage.Height - 1);

			if (!deferCornerDetection)
				FindCorners();
			else
				FindingCorners = false;
		}

		/// <summary>
		/// Resets the corners.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetCorners()
		{
			ResetCornerData();
			RaisePropertyChanged(nameof(Corners));
		}

		/// <summary>
		/// Best effort finding the "scan lines" around the grid
		/// </summary>
		/// <param name="start">The start point.</param>
		/// <param name="corner">The found corner.</param>
		/// <param name="count">The number of found corners.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void BestEffortScanLines(Point start, out PointF corner, out int count)
		{
			// lines across the scope's diagonal move in from the start corner; the dots the first
			// line to touch any crosses are counted and the first is the corner (two at once leave
			// the corner undecided)
			corner = PointF.Empty;
			count = 0;
			int sx = start.X <= (_scopeTopLeft.X + _scopeBottomRight.X) / 2 ? 1 : -1;
			int sy = start.Y <= (_scopeTopLeft.Y + _scopeBottomRight.Y) / 2 ? 1 : -1;
			int reach = (int)(_scopeBottomRight.X - _scopeTopLeft.X + _scopeBottomRight.Y - _scopeTopLeft.Y) / 2;
			var found = new List<Rectangle>();
			for (int k = 0; k <= reach && found.Count == 0 && !cancelRequested; ++k)
			{
				for (int i = 0; i <= k; ++i)
				{
					int x = start.X + sx * i, y = start.Y + sy * (k - i);
					if (!InScope(x, y) || !IsBright(x, y) || found.Any(r => Rectangle.Inflate(r, 1, 1).Contains(x, y)))
						continue;
					PointF centre = DotCentre(x, y, out Rectangle rect);
					if (found.Count == 0)
						corner = centre;
					found.Add(rect);
				}
			}
			count = found.Count;
		}

		bool InScope(float x, float y) => x >= _scopeTopLeft.X && y >= _scopeTopLeft.Y && x <= _scopeBottomRight.X && y <= _scopeBottomRight.Y;

		bool IsBright(int x, int y) => workingImage.ContainsPoint(x, y) && workingImage.NPixelIntensity((uint)x, (uint)y) >= 0.5;

		/// <summary>
		/// The centre of the dot holding the bright pixel (x, y): its extents across and along
		/// the image axes, measured again from their middles until they settle.
		/// </summary>
		PointF DotCentre(int x, int y, out Rectangle rect)
		{
			rect = Rectangle.Empty;
			for (int pass = 0; pass < 3; ++pass)
			{
				int left = x, right = x, top = y, bottom = y;
				while (IsBright(left - 1, y)) --left;
				while (IsBright(right + 1, y)) ++right;
				x = (left + right) / 2;
				while (IsBright(x, top - 1)) --top;
				while (IsBright(x, bottom + 1)) ++bottom;
				y = (top + bottom) / 2;
				rect = new Rectangle(left, top, right - left + 1, bottom - top + 1);
			}
			return new PointF(rect.X + (rect.Width - 1) / 2f, rect.Y + (rect.Height - 1) / 2f);
		}

		/// <summary>
		/// Once we have the corners, fix the coordinate system for the grid
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void FixCoordinateSystem(int scopeX, PointF start, PointF end, BasicVector direction, PointF[] points)
		{
			// the dots between two corners give the pixels of one pitch along that side: with a
			// known pitch, the pixel size across (a side along x) or down (along y)
			var dots = new List<PointF>();
			var rects = new List<Rectangle>();
			ScanDotsOnLine(new BasicLine(start.ToBasicPoint(), end.ToBasicPoint()), dots, rects, false, true, -1, 50);
			scannerDots.AddRange(dots);
			scannerDotRects.AddRange(rects);
			if (dots.Count < 2 || dotPitch == null)
				return;

			double pixels = MeasureScopeOffsetFromCorner(dots[0], dots[dots.Count - 1]) / (dots.Count - 1);
			double size = dotPitch.value / pixels;
			bool across = Math.Abs(direction.X) >= Math.Abs(direction.Y);
			if (across)
			{
				TopLeftPixelScale = new MillimetersPerPixel(size, size);
				pixelScale = new MillimetersPerPixel(size, pixelScale?.MillimetersPerPixelY ?? size);
			}
			else
				pixelScale = new MillimetersPerPixel(pixelScale?.MillimetersPerPixelX ?? size, size);
			RaisePropertyChanged(nameof(PixelScale));
		}

		/// <summary>
		/// Finds the single row corner.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void FindSingleRowCorner(int scopeX, PointF start, PointF end, BasicVector direction, PointF[] points)
		{
			// one row: the first dot from the top along the left side is both left corners, and
			// the right corners are the top right one
			var dots = new List<PointF>();
			ScanDotsOnLine(new BasicLine(start.ToBasicPoint(), end.ToBasicPoint()), dots, new List<Rectangle>());
			if (dots.Count > 0)
				points[0] = points[3] = dots[0];
			points[2] = points[1];
		}

		/// <summary>
		/// Starts the specified action as a task.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		Task Start(Action action)
		{
			return Task.Factory.StartNew(action);
		}

		/// <summary>
		/// Gets the found corners as a PointF array
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private PointF[] GetCornerArray()
		{
			return corners;
		}

		/// <summary>
		/// Runs the grid recognition asynchronously
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task FindCorners()
		{
			FindingCorners = true;
			cancelRequested = false;

			cornerTask = Start(() =>
			{
				BestEffortScanLines(new Point((int)_scopeTopLeft.X, (int)_scopeTopLeft.Y), out PointF topLeft, out int countTop);
				BestEffortScanLines(new Point((int)_scopeBottomRight.X, (int)_scopeTopLeft.Y), out PointF topRight, out int countRight);
				BestEffortScanLines(new Point((int)_scopeTopLeft.X, (int)_scopeBottomRight.Y), out PointF bottomLeft, out int countLeft);
				BestEffortScanLines(new Point((int)_scopeBottomRight.X, (int)_scopeBottomRight.Y), out PointF bottomRight, out int countBottom);

				corners = new PointF[] { topLeft, topRight, bottomRight, bottomLeft };

				if (!cancelRequested && countTop == 1 && countBottom == 1 && countLeft == 1 && countRight == 1)
				{
					if (IsSingleRow)
					{
						//if we have just one row we need to parse the sprocket search area
						//from top to bottom, and use the corner with the first dot from top to
						//bottom

						OrganizeConers();

						var scopeDir = new BasicVector(topLeft, topRight);
						var leftDir = new BasicVector(topLeft, bottomLeft);
						scopeDir = scopeDir.Normalized();
						leftDir = leftDir.Normalized();

						FixCoordinateSystem((int)_scopeTopLeft.X, topLeft, topRight, scopeDir, corners);
						FindSingleRowCorner((int)_scopeTopLeft.X, topLeft, bottomLeft, leftDir, corners);
					}
					else
					{
						//REMEMBER: when aligning the grid coordinate system, we always want to use to left width (should be a calibrated value, etc)
						var scopeDir = new BasicVector(topLeft, topRight);
						var leftDir = new BasicVector(topLeft, bottomLeft);
						scopeDir = scopeDir.Normalized();
						leftDir = leftDir.Normalized();

						FixCoordinateSystem((int)_scopeTopLeft.X, topLeft, topRight, scopeDir, corners);
						FixCoordinateSystem((int)_scopeTopLeft.X, topLeft, bottomLeft, leftDir, corners);
					}
				}

				FindingCorners = false;
				return;
			});

			await cornerTask;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is single row.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is single row; otherwise, <c>false</c>.
		/// </value>
		public bool IsSingleRow { [MethodImpl(MethodImplOptions.NoInlining)] get { return isSingleRow; } [MethodImpl(MethodImplOptions.NoInlining)] set { isSingleRow = value; } }

		/// <summary>
		/// Organizes the conners.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OrganizeConers()
		{
			BestEffortScanLines(new Point((int)_scopeTopLeft.X, (int)_scopeTopLeft.Y), out PointF topLeft, out int countTop);
			BestEffortScanLines(new Point((int)_scopeBottomRight.X, (int)_scopeTopLeft.Y), out PointF topRight, out int countRight);
			BestEffortScanLines(new Point((int)_scopeTopLeft.X, (int)_scopeBottomRight.Y), out PointF bottomLeft, out int countLeft);
			BestEffortScanLines(new Point((int)_scopeBottomRight.X, (int)_scopeBottomRight.Y), out PointF bottomRight, out int countBottom);

			corners = new PointF[] { topLeft, topRight, bottomRight, bottomLeft };

			if (countTop == 1 && countBottom == 1 && countLeft == 1 && countRight == 1)
			{
				var scopeDir = new BasicVector(topLeft, topRight);
				scopeDir = scopeDir.Normalized();

				FixCoordinateSystem((int)_scopeTopLeft.X, topLeft, topRight, scopeDir, corners);
			}

			FindingCorners = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ApproximateMissingPoint(out PointF first, out PointF second, out int count)
		{
			// rows of the scope from the top: the first to cross dots gives its first two dots
			// and how many it crosses
			first = PointF.Empty;
			second = PointF.Empty;
			count = 0;
			var dots = new List<PointF>();
			for (float y = _scopeTopLeft.Y; y <= _scopeBottomRight.Y && dots.Count == 0 && !cancelRequested; ++y)
				ScanDotsOnLine(new BasicLine(new BasicPoint(_scopeTopLeft.X, y), new BasicPoint(_scopeBottomRight.X, y)), dots, new List<Rectangle>());
			count = dots.Count;
			if (count > 0)
				first = dots[0];
			if (count > 1)
				second = dots[1];
		}

		/// <summary>
		/// Scans inward along the specified direction starting at startPoint and counting bright dots until the scope
		/// rectangle is reached, or we hit the max # of iterations (to skip clear margins/blank spaces)
		/// </summary>
		/// <param name="countToGridBoundary">The count to grid boundary.</param>
		/// <param name="dotWidth">Width of the dot.</param>
		/// <param name="dotHeight">Height of the dot.</param>
		/// <param name="integral">The integral.</param>
		/// <param name="pt">The point.</param>
		/// <param name="xOffset">The x offset.</param>
		/// <param name="yOffset">The y offset.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void ScanToGridBoundary(ref int countToGridBoundary, uint dotWidth, uint dotHeight, SumTableGrayscale integral, ref PointF pt, uint xOffset, uint yOffset)
		{
			const int maxIterations = 1000;
			var step = new PointF(xOffset, yOffset);
			for (int i = 0; i < maxIterations && !cancelRequested; ++i)
			{
				if (!InScope(pt.X, pt.Y) || pt.X + dotWidth > integral.Width || pt.Y + dotHeight > integral.Height)
					return;
				// a window mostly bright is a dot: the grid starts here
				if (integral.HistogramRect((uint)pt.X, (uint)pt.Y, dotWidth, dotHeight) >= 128)
					return;
				pt = new PointF(pt.X + step.X, pt.Y + step.Y);
				++countToGridBoundary;
			}
		}

		/// <summary>
		/// Scans for dots assuming that the grid is only 1 line tall - finds the y value that is the 
		/// top edge of the dots assuming the region is scanned from top to bottom
		/// </summary>
		/// <param name="first">The first point.</param>
		/// <param name="second">The second point.</param>
		/// <param name="count">The count.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		void ApproximateSingleRowOffset(out PointF first, out PointF second, out int count)
		{
			ApproximateMissingPoint(out first, out second, out count);
		}

		/// <summary>
		/// Measures the distance between points
		/// </summary>
		/// <param name="startLoc">The start loc.</param>
		/// <param name="endLoc">The end loc.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static double MeasureScopeOffsetFromCorner(PointF startLoc, PointF endLoc)
		{
			return BasicPoint.GetDistanceBetween(endLoc.ToBasicPoint(), startLoc.ToBasicPoint());
		}

		/// <summary>
		/// Gets the basic point.
		/// </summary>
		/// <param name="point">The point.</param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static BasicPoint GetBasicPoint(PointF point)
		{
			return point.ToBasicPoint();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		PointF ApproximateMissingPoint(int scopeX, PointF start, ref BasicVector direction, bool reverse = false, double tolerance = 0.4)
		{
			// one step of direction (one pitch) from start, backwards with reverse; a dot within
			// tolerance of a step from there is the point, and the direction follows it
			BasicVector step = reverse ? -direction : direction;
			var guess = new PointF((float)(start.X + step.X), (float)(start.Y + step.Y));
			int radius = (int)Math.Ceiling(step.Length * tolerance);
			for (int r = 0; r <= radius; ++r)
				for (int dy = -r; dy <= r; ++dy)
					for (int dx = -r; dx <= r; ++dx)
					{
						int x = (int)Math.Round(guess.X) + dx, y = (int)Math.Round(guess.Y) + dy;
						if (Math.Max(Math.Abs(dx), Math.Abs(dy)) != r || !IsBright(x, y))
							continue;
						PointF dot = DotCentre(x, y, out Rectangle _);
						var found = new BasicVector(start, dot);
						direction = reverse ? -found : found;
						return dot;
					}
			return guess;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static void SortDotList(List<PointF> dots)
		{
			// rows from the top (a new row where y jumps by more than half the pitch, the least
			// distance between two dots), each row from the left
			if (dots.Count < 2)
				return;
			double pitch = double.MaxValue;
			for (int i = 0; i < dots.Count; ++i)
				for (int j = i + 1; j < dots.Count; ++j)
					pitch = Math.Min(pitch, MeasureScopeOffsetFromCorner(dots[i], dots[j]));
			dots.Sort((a, b) => a.Y.CompareTo(b.Y));
			double rowGap = pitch / 2;
			var rows = new List<List<PointF>> { new List<PointF> { dots[0] } };
			for (int i = 1; i < dots.Count; ++i)
			{
				if (dots[i].Y - dots[i - 1].Y > rowGap)
					rows.Add(new List<PointF>());
				rows[rows.Count - 1].Add(dots[i]);
			}
			dots.Clear();
			foreach (var row in rows)
				dots.AddRange(row.OrderBy(p => p.X));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		int WinningTargetSize(List<Rectangle> rs)
		{
			// the dot width found most often, -1 without dots
			return rs.Count == 0 ? -1 : rs.GroupBy(r => r.Width).OrderByDescending(g => g.Count()).First().Key;
		}

		/// <summary>
		/// Scans dots on a scan line. If the line is in the middle of the dots is has the chance to 
		/// find the dot width and height, the width to dot pitch and xdpi, and use that to figure 
		/// out the dot pitch and xdpi (which are both unknown at this time)
		/// </summary>
		/// <param name="scanLine">The scan line.</param>
		/// <param name="foundPoints">The found points.</param>
		/// <param name="foundRects">The found rects.</param>
		/// <param name="addLineStartEnd">if set to <c>true</c> [add line start end].</param>
		/// <param name="insertMissingGuesses">if set to <c>true</c> [insert missing guesses].</param>
		/// <param name="targetSize">Size of the target.</param>
		/// <param name="targetSizeTolerancePercent">The target size tolerance percent.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ScanDotsOnLine(BasicLine scanLine, List<PointF> foundPoints, List<Rectangle> foundRects, bool addLineStartEnd = false, bool insertMissingGuesses = false, int targetSize = -1, double targetSizeTolerancePercent = -1)
		{
			Func<int, int, bool> Bright = IsBright;

			// each run of bright pixels the line crosses is a dot; its extent is measured across
			// and along the image axes from the middle of the run
			var rects = new List<Rectangle>();
			int steps = (int)Math.Ceiling(scanLine.Length);
			int runStart = -1;
			for (int i = 0; i <= steps + 1; ++i)
			{
				BasicPoint p = scanLine.PointAt(Math.Min(i, steps) / (double)Math.Max(steps, 1));
				bool bright = i <= steps && Bright((int)Math.Round(p.X), (int)Math.Round(p.Y));
				if (bright && runStart < 0)
					runStart = i;
				else if (!bright && runStart >= 0)
				{
					BasicPoint mid = scanLine.PointAt((runStart + i - 1) / 2.0 / Math.Max(steps, 1));
					int cx = (int)Math.Round(mid.X), cy = (int)Math.Round(mid.Y);
					int left = cx, right = cx, top = cy, bottom = cy;
					while (Bright(left - 1, cy)) --left;
					while (Bright(right + 1, cy)) ++right;
					while (Bright(cx, top - 1)) --top;
					while (Bright(cx, bottom + 1)) ++bottom;
					rects.Add(new Rectangle(left, top, right - left + 1, bottom - top + 1));
					runStart = -1;
				}
			}

			// without a given size the size most dots share is the target
			if (targetSize < 0 && targetSizeTolerancePercent > 0)
				targetSize = WinningTargetSize(rects);
			if (targetSize > 0 && targetSizeTolerancePercent > 0)
				rects = rects.Where(r => Math.Abs(r.Width - targetSize) <= targetSize * targetSizeTolerancePercent / 100).ToList();

			var points = rects.Select(r => new PointF(r.X + (r.Width - 1) / 2f, r.Y + (r.Height - 1) / 2f)).ToList();

			// a gap of about n pitches (the smallest gap being one) gets n - 1 guessed dots
			if (insertMissingGuesses && points.Count > 2)
			{
				var gaps = points.Zip(points.Skip(1), (a, b) => MeasureScopeOffsetFromCorner(a, b)).ToList();
				double pitch = gaps.Min();
				for (int i = points.Count - 2; i >= 0; --i)
				{
					int missing = (int)Math.Round(gaps[i] / pitch) - 1;
					for (int m = missing; m >= 1; --m)
					{
						float t = m / (float)(missing + 1);
						var guess = new PointF(points[i].X + (points[i + 1].X - points[i].X) * t, points[i].Y + (points[i + 1].Y - points[i].Y) * t);
						points.Insert(i + 1, guess);
						rects.Insert(i + 1, Rectangle.Empty);
					}
				}
			}

			if (addLineStartEnd)
			{
				points.Insert(0, new PointF((float)scanLine.Start.X, (float)scanLine.Start.Y));
				rects.Insert(0, Rectangle.Empty);
				points.Add(new PointF((float)scanLine.End.X, (float)scanLine.End.Y));
				rects.Add(Rectangle.Empty);
			}

			foundPoints.AddRange(points);
			foundRects.AddRange(rects);
		}

		/// <summary>
		/// Cancels this object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CancelCornerFinding()
		{
			cancelRequested = true;
			ResetCornerData();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ResetCornerData()
		{
			corners = new PointF[4];
		}
	}

	public static partial class HomographyFilter
	{
		// To recapitulate:
		// Call HomographyTransform(homography) on an EditableBitmap to transform the image in place using h.
		// Call HomographyTransform(homography, null, editableBitmapSource) to transform the source editableBitmapSource
		//   into a target image, using a resize origin so that all of the warped image is visible.
		//   This allows source and target to be different sizes.
		// Call HomographyTransform(homography, editableBitmapTarget, editableBitmapSource) to transform the source editableBitmapSource
		//   into target editableBitmapTarget, using a resize origin so that all of the warped image is visible.
		//   This allows source and target to be different sizes.
		// Each returns the warped image: target itself, or, when target is null or not of the size the
		//   warp needs, a new bitmap made in its place (the given target is then disposed).

		// resizeOriginX : virtual origin for the resulting image when source is not null.  Specify in source pixels.
		//              Set to -1 for "automatic"
		// resizeOriginY : virtual origin for the resulting image when source is not null.  Specify in source pixels.
		//              Set to -1 for "automatic"

		#region -------------- Public API --------------

		/// <summary>
		/// Homography transform single thread
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="h">The h.</param>
		/// <param name="source">The source.</param>
		/// <param name="statusFunc">The status func.</param>
		/// <param name="resizeOriginX">The resize origin x.</param>
		/// <param name="resizeOriginY">The resize origin y.</param>
		/// <param name="scopes">The scopes.</param>
		/// <returns>The warped image: target, or the bitmap made in its place.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static EditableBitmap HomographyTransform(this EditableBitmap target,
											   Homography h,
											   EditableBitmap source = null,
										       UpdateStatus statusFunc = null,
											   int resizeOriginX = -1,
											   int resizeOriginY = -1,
											   List<Rectangle> scopes = null)
		{
			uint x, y, srcx, srcy, targetcol, srccol;
			var bm = (source ?? target);
			var bmh = h.Clone();

            // If we have a source image, but no resize origin, then approximate one.
            // The One being the upper left corner of the entire image after warp.
            // We basically just check the results of applying the homography to the four corners
            // of the original, and use those coordinates with the least magnitude
            // to determine the image origin in the warped image.
            if (source != null && (resizeOriginX < 0 || resizeOriginY < 0))
			{
				var hl = new List<BasicPoint>
				{
					h.Apply(new BasicPoint(0, 0)),
					h.Apply(new BasicPoint(bm.Width-1, 0)),
					h.Apply(new BasicPoint(bm.Width-1, bm.Height-1)),
					h.Apply(new BasicPoint(0, bm.Height-1))
				};

				var hc = hl.GetCentroid();
				var leftmost = hc.X > 0 ? (float)hl.Min(bp => bp.X) : (float)hl.Max(bp => bp.X);
				var topmost = hc.Y > 0 ? (float)hl.Min(bp => bp.Y) : (float)hl.Max(bp => bp.Y);

                // Can save time on dimensioning the image by simply checking if one of the points is 0,0
                // But checking the centroid of the corner points also covers the case that they are
                // all mostly on positive x and negative y.
                if (hc.X > 0 && hc.Y > 0 && hl.Contains(new BasicPoint(0, 0)))
                {
                    resizeOriginX = 0;
                    resizeOriginY = 0;
                }
                else
                {
                    resizeOriginX = leftmost.RoundToInt() - 1;
                    resizeOriginY = topmost.RoundToInt() - 1;
                }
            }

            // Then we need to add the resizeOrigin differences to 
            // the 6 appropriate coefficients of the matrix to get
            // it to work out.
            bmh.Add(0, 0, -resizeOriginX);
			bmh.Add(1, 0, -resizeOriginY);
			bmh.Add(0, 1, -resizeOriginX);
			bmh.Add(1, 1, -resizeOriginY);
			bmh.Add(0, 2, -resizeOriginX);
			bmh.Add(1, 2, -resizeOriginY);

			// A shift by the origin leaves the determinant as it is, so h's own decides
			if (h.Determinant <= 0.0)
				return target;


            // Currently only allocating target if the function call
			// has only a source specified.  Default all other cases
			// to no warp until the image size is confirmed

			// ToSrc maps back through the inverse itself, so the in-place warp takes h as the source warp does
			bmh = h;

            // Allocate only in case where no target is already supplied
            // with size matching source.
            if (source != null &&
				 (target == null ||
				  target.Width != (uint)(source.Width - resizeOriginX + 1) ||
				  target.Height != (uint)(source.Height - resizeOriginY + 1)))
			{
                if (target != null)
                    target.Dispose();

                target = new EditableBitmap((source.Width - resizeOriginX + 1), (source.Height - resizeOriginY + 1));
			}

            // Make sure that target is not larger than it needs to be to do the
            // requested transform (given the origin).
            if (source != null)
            {
                if (target.Width > source.Width - resizeOriginX)
                    target.Crop(0, 0, source.Width - resizeOriginX, target.Height);
                if (target.Height > source.Height - resizeOriginY)
                    target.Crop(0, 0, target.Width, source.Height - resizeOriginY);
            }

            if (scopes != null && scopes.Count > 0)
            {
				target.Fill(Color.White);
            }

			var yro = source == null ? 0u : (uint)resizeOriginY;
			var xro = source == null ? 0u : (uint)resizeOriginX;

			unsafe 
			{
				// If source is null, just warp target onto itself
				if (source == null)
				{
					var bd = target.GetBitmapData();

					List<Rectangle> localScopes = scopes;
					if (localScopes == null)
						localScopes = new List<Rectangle>{ new Rectangle(0, 0, target.Width, target.Height) };

					foreach (var scope in localScopes) 
					{
						for (y = (uint)Math.Max(0, scope.Top); y < (uint)Math.Min(target.Height, scope.Bottom); y++)
						{
							var b = (byte*)bd.Scan0 + (y * bd.Stride) + Math.Max(0, scope.Left) * target.BytesPerPixel;
							for (x = (uint)Math.Max(0, scope.Left); x < (uint)Math.Min(target.Width, scope.Right);
							x++, b += target.BytesPerPixel)
							{
                                bmh.ToSrc(x, y, out uint xp, out uint yp);

								if (!target.ContainsPoint((int)xp, (int)yp))
								{
									*(uint*)b = (uint)Color.Blue.ToArgb();
								}
								else
								{
									target.GetPixel((int)xp, (int)yp, out *(uint*)b);
								}
							}
						}
					}

					target.FreeBitmapData(bd);
                }
				else
				{
					// Else warp source to target
					srccol = (uint)source.BytesPerPixel;
					targetcol = (uint)target.BytesPerPixel;

					// Iterate across the target rectangle and calculate the source value at each point
					for (y = 0; y < target.Height; y++)
					{
						for (x = 0; x < target.Width; x++)
						{
                            h.ToSrc(x + xro, y + yro, out srcx, out srcy);

							if (source.ContainsPoint(srcx, srcy))
							{
                                TranBpp(srcx, srcy, x, y, srccol, targetcol);
							}
						}
					}

					void TranBpp(uint sx, uint sy, uint tx, uint ty, uint bppsrc, uint bpptarget)
					{
                        source.GetPixel(sx, sy, out uint s);
						target.SetPixel(tx, ty, s);
                    }
				}
			}

			return target;
		}

        #endregion -------------- Public API --------------
    }

    /// <summary>
    /// Image Optimizer
    /// </summary>
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    /// <seealso cref="System.IDisposable" />
    public partial class ImageOptimizer : INotifyPropertyChanged, IDisposable
	{
		public enum OptimizeFor { Nothing, PixelDimensions, Quality }

		#region INotifyPropertyChanged Implementation - Required for databound properties

		public event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
				return false;

			storage = value;
			RaisePropertyChanged(propertyName);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
		{
			OnPropertyChanged(propertyName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion INotifyPropertyChanged Implementation

		#region Iptional Interface Implementation

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			Dispose(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
				encodedResult?.Dispose();
				resizedSource?.Dispose();
			}

			disposed = true;
		}

		#endregion Iptional Interface Implementation

		bool disposed;
		public bool Disposed { get { return disposed; } }

		#region Complex setters/getters

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImageOptimizer CloneWithImage(EditableBitmap source)
		{
			return new ImageOptimizer(source)
			{
				ImageFormat = ImageFormat,
				JPGSizeLimited = JPGSizeLimited,
				MaxDiskSize = MaxDiskSize
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ImageOptimizer GetOptimizedDisk(EditableBitmap source, int quality, long diskSize)
		{
			ImageOptimizer io = new ImageOptimizer(source)
			{
				Quality = quality,
				MaxDiskSize = diskSize
			};
			io.UpdateEncodedResult(false);
			return io;
		}

		// JPGSizeLimited states whether we are using either of the max specifications above when converting to JPEG
		bool jpgSizeLimited;
		public bool JPGSizeLimited
		{
			get { return jpgSizeLimited; }
			set
			{
				if (value != jpgSizeLimited)
				{
					jpgSizeLimited = value;
					UpdateEncodedResult(true, false);
				}
			}
		}

		ImageFormat imageFormat;
		public ImageFormat ImageFormat
		{
			get { return imageFormat; }
			set
			{
				if (value != imageFormat)
				{
					imageFormat = value;
					Optimize = OptimizeFor.Nothing;
					UpdateEncodedResult(true, false);
				}
			}
		}

		int quality = -1;
		int width;
		int height;

		// Normally limits the width/height of our encoding, but is only used when JPGSizeLimited == true
		long maxEncodedDiskSize = 0;
		public long MaxEncodedDiskSize
		{
			get { return maxEncodedDiskSize; }
		}

		// Normally stuffs the encoder quality until it goes under MaxEncodedDiskSize, but is only used when JPGSizeLimited == false
		long maxDiskSize = 0;
		public long MaxDiskSize
		{
			get { return maxDiskSize; }
			set
			{
				if (value != maxDiskSize)
				{
					maxDiskSize = value;
					RaisePropertyChanged(nameof(MaxDiskSize));
				}
			}
		}

		long diskSize = 0;

		// Most recently generated encoded version of our source, with all of its options applied
		EditableBitmap encodedResult;

		// Base bitmap that is to be encoded...never touches the UI unless 
		// they want to over-ride the image source in the view
		EditableBitmap source;

		public EditableBitmap Optimized
		{
			get { return encodedResult; }
		}

		OptimizeFor optimize =
#if DEBUG
		OptimizeFor.Quality;
#else
		OptimizeFor.Nothing;
#endif

		EditableBitmap resizedSource;

		public OptimizeFor Optimize
		{
			get { return optimize; }
			private set
			{
				if (value != optimize)
				{
					optimize = value;
					RaisePropertyChanged(nameof(Optimize));
				}
			}
		}


		// Not really used for anything, but could be used to get the quality used once Encoded has been updated by SetupResult...
		public int Quality
		{
			get { return quality; }
			set
			{
				if (value != quality)
				{
					quality = value;
					RaisePropertyChanged(nameof(Quality));
					RaisePropertyChanged(nameof(DiskSize));
					Optimize = OptimizeFor.Quality;
					UpdateEncodedResult();
				}
			}
		}

		public int Width
		{
			get { return width; }
			set
			{
				if (value != width)
				{
					width = value;
					maxEncodedDiskSize = width;
					RaisePropertyChanged(nameof(Width));
				}
			}
		}

		public int Height
		{
			get { return height; }
			set
			{
				if (value != height)
				{
					height = value;
					maxEncodedDiskSize = height;
					RaisePropertyChanged(nameof(Height));
				}
			}
		}

		public long DiskSize
		{
			get { return diskSize; }
		}

		public EditableBitmap Source
		{
			get { return source; }

			set
			{
				if (value != source)
				{
					source = value;
					UpdateEncodedResult(JPGSizeLimited, false);
				}
			}
		}

		#endregion 

		#region --- Constructors ---

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImageOptimizer(EditableBitmap source = null)
		{
			this.source = source;
		}

		#endregion --- Constructors ---

		#region --- Setup code for changing quality/diskSize/etc to satisfy optimizer ---

		// Used only if jpgSizeLimited, to control the dimension of the width/height of the image going into the encoder
		// Uses significant thresholds to eliminate dimension updates that are smaller than what could make any difference
		// Updates encoded result
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void UpdateDimension(int dimension, int quality)
		{
			// a change of under one percent of the present longer side makes no difference
			if (resizedSource != null && encodedResult != null)
			{
				int present = Math.Max(resizedSource.Width, resizedSource.Height);
				if (Math.Abs(dimension - present) * 100 < present)
					return;
			}
			EncodeSize(dimension, quality, 0, true);
			ApplyEncodedResult();
		}

		/// <summary>
		/// The encoded size of the source scaled so that its longer side is dimension (never
		/// enlarged) at the quality; with preserve the scaled source and its encoding become the
		/// result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		long EncodeSize(int dimension, int quality, int port, bool preserve = false)
		{
			double scale = Math.Min(1.0, dimension / (double)Math.Max(source.Width, source.Height));
			int w = Math.Max(1, (int)Math.Round(source.Width * scale)), h = Math.Max(1, (int)Math.Round(source.Height * scale));
			var scaled = new Bitmap(w, h);
			using (var graphics = Graphics.FromImage(scaled))
			using (var original = source.ToBitmap())
				graphics.DrawImage(original, 0, 0, w, h);
			var resized = new EditableBitmap(scaled);
			byte[] encoded = Encode(quality, resized);
			if (preserve)
			{
				resizedSource?.Dispose();
				resizedSource = resized;
				ResetEncodedResult();
				encodedResult = new EditableBitmap(encoded);
				diskSize = encoded.Length;
				width = w;
				height = h;
			}
			else
				resized.Dispose();
			return encoded.Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		bool SetupDimensionResult(IteratedRange iter, CancellationTokenSource cts)
		{
			// binary search for the largest dimension of the range whose encoding fits the disk size
			long low = Math.Min(iter.first, iter.last), high = Math.Max(iter.first, iter.last), best = low;
			while (low <= high)
			{
				if (cts.IsCancellationRequested)
					return false;
				long mid = (low + high) / 2;
				if (EncodeSize((int)mid, quality < 0 ? 100 : quality, 0) <= maxDiskSize)
				{
					best = mid;
					low = mid + 1;
				}
				else
					high = mid - 1;
			}
			UpdateDimension((int)best, quality < 0 ? 100 : quality);
			return true;
		}

		// Sets up the encoded result both when the maxDiskSize != 0 (and byte dimension is approximated), then then quality is stuffed to match the desired disk size
		// OR when we are using the image dimensions (maxDiskSize == 0) as specified by the optimization control fields, and just using the specified quality
		[MethodImpl(MethodImplOptions.NoInlining)]
		bool SetupEncodedResult(IteratedRange iter, CancellationTokenSource cts)
		{
			if (maxDiskSize != 0)
			{
				if (!SetupDimensionResult(iter, cts))
					return false;
				UpdateQualityForEncodedSize();
			}
			else
				UpdateDimension((int)Math.Max(iter.first, iter.last), quality < 0 ? 100 : quality);
			return !cts.IsCancellationRequested;
		}

		// Stuffs the quality until the encoded size is within a threshold of the desired disk size
		// This can cause severe performance problems depending on what disk size is required, since
		// it will force many reencodings to get an exact output size.
		[MethodImpl(MethodImplOptions.NoInlining)]
		bool StuffQualityToDiskSize(long diskSize)
		{
			// binary search for the highest quality whose encoding fits; none fitting leaves 0
			int low = 0, high = (quality < 0 || quality > 100 ? 100 : quality) - 1;
			bool fits = Encode(0).Length <= diskSize;
			quality = 0;
			while (low <= high)
			{
				int mid = (low + high) / 2;
				if (Encode(mid).Length <= diskSize)
				{
					fits = true;
					quality = mid;
					low = mid + 1;
				}
				else
					high = mid - 1;
			}
			return fits;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ApplyEncodedResult()
		{
			RaisePropertyChanged(nameof(Optimized));
			RaisePropertyChanged(nameof(DiskSize));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		float GetCompressionRatio()
		{
			// the source's pixel bytes to the encoded bytes; 0 before an encoding
			return diskSize == 0 || source == null ? 0 : (float)source.Width * source.Height * source.BytesPerPixel / diskSize;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void ResetEncodedResult()
		{
			encodedResult?.Dispose();
			encodedResult = null;
			diskSize = 0;
		}

		// Update the quality to match maxEncodedDiskSize based on binary search of encoded results and quality
		[MethodImpl(MethodImplOptions.NoInlining)]
		void UpdateQualityForEncodedSize()
		{
			// the size-limited encoding still over the disk size is encoded again at the highest
			// quality that fits
			if (resizedSource == null || maxDiskSize <= 0 || diskSize <= maxDiskSize)
				return;
			StuffQualityToDiskSize(maxDiskSize);
			EncodeSize(Math.Max(width, height), quality, 0, true);
		}

		// Update the quality to match maxDiskSize ~= diskSize, using a binary search for 
		// the quality using soft requirements on its stopping behavior.
		[MethodImpl(MethodImplOptions.NoInlining)]
		void UpdateQualityForDiskSize()
		{
			if (source != null && maxDiskSize > 0 && IsJpeg)
			{
				StuffQualityToDiskSize(maxDiskSize);
				RaisePropertyChanged(nameof(Quality));
			}
		}

        #endregion --- Setup code for changing quality/diskSize/etc to satisfy optimizer ---
    }
}
