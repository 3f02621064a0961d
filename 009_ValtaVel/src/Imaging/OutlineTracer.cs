/*
 * Prepares an EditableBitmap for contour tracing and holds the state a trace uses. BuildContour
 * fills holes in the bitmap returned by Clone, records the background's red byte and resets the
 * trace state through LockForRead, which also converts the working bitmap to 24 bits per pixel.
 * FindLeftEdge walks a row to find the edge a trace starts from, and AddOutlinePoint marks each
 * outline pixel and records it in the current outline. NestingBounds gives an outline's bounding
 * box, padded on every side.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;


namespace Imaging {
	public class OutlineTracer
	{
		//Internal state variables for contour tracing
		private EditableBitmap bmpSrc;
		/// <summary>
		/// Points of the outline being traced, in the order AddOutlinePoint adds them; LockForRead
		/// replaces it with an empty list with room for 1000 points.
		/// </summary>
		private List<Point> oc;
		private List<List<Point>> contours;
		private Point oSrcPoint;
		private Color blobColor;
		private Color neighborColor;
		private Color contourColor;
		private Color pureContour;
		private int targetR;
		private int targetG;
		private enum SearchDirection
		{
			Left = 0,
			Right = 2
		}
		private SearchDirection currentDir;
		private Point startPoint;
		private Point lastPoint;
		private Point previousPoint;
		private Point nextPoint;
		private Point turnPoint;
		private Point loopStart;
		private Point loopCheck;
		private Point loopEnd;
		private List<Point> blobs;
		private List<Point> contourOut;
		private List<NestingBounds> nestingTree;
		/// <summary>
		/// Red byte of the background colour given to BuildContour, which FindLeftEdge compares
		/// with each pixel's red byte.
		/// </summary>
		private int background;

		/// <summary>
		/// The traced contours.
		/// </summary>
		public List<List<Point>> Trace => contours;

		public EditableBitmap WorkingBitmap => bmpSrc;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public OutlineTracer(EditableBitmap source) {
			bmpSrc = source;
			contours = new List<List<Point>>(4);
		}

		/// <summary>
		/// Sets up the initial state of the outline tracer
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LockForRead() {
			contourColor = Color.FromArgb(66, 244, 200);
			pureContour = Color.FromArgb(66, 66, 66);

			// Pixels are read from a 24 bits per pixel bitmap; any other format is replaced by the
			// result of ToFormat, so WorkingBitmap then returns that new bitmap.
			if (bmpSrc.BitmapFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
				bmpSrc = bmpSrc.ToFormat(System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			startPoint = new Point();
			oc = new List<Point>(1000);

			// fill target RG
			targetR = blobColor.R;
			targetG = blobColor.G;
			// Outlines that are null or have no points are dropped before a new trace; outlines
			// with points stay.
			contours.RemoveAll(v => v is null || v.Count == 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildContour(Color background, UpdateStatus statusFunc) => BuildContour(background, statusFunc, true);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildContour(Color background, UpdateStatus statusFunc, bool ignoreNested, bool keepOnlyLargest = false) {
			if (bmpSrc is null)
				return;

			// A null status callback becomes one that does nothing, so later steps can call it
			// without checking.
			if (statusFunc is null)
				statusFunc = p => { };

			// Hole filling and outline marking then work on the bitmap returned by Clone, and
			// WorkingBitmap returns that bitmap, not the one passed to the constructor.
			bmpSrc = bmpSrc.Clone();

			// fill holes
			bmpSrc.FillHoles(95, Color.Transparent, statusFunc);
			// LockForRead copies this colour's red and green bytes into targetR and targetG, so it
			// must be set before LockForRead runs.
			this.blobColor = Color.Transparent;

			// Stored as the red byte, which FindLeftEdge compares against each pixel's red byte.
			this.background = background.R;

			// On a fresh tracer currentDir is Left, the enum's default, so this call leaves it
			// Right.
			ToggleDirection();
			LockForRead();
		}

		/// <summary>
		/// Bounding box of an outline widened by 20 pixels on each side: points with X from 100 to
		/// 150 give minX 80 and maxX 170.
		/// </summary>
		class NestingBounds
		{
			List<GarviZo.BasicPoint> points;
			int minX;
			int maxX;
			int minY;
			int maxY;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public NestingBounds(List<Point> outline) {
				points = new List<GarviZo.BasicPoint>(from v in outline select new GarviZo.BasicPoint(v));
				minX = (from v in points select v.X).Min() - 20;
				maxX = (from v in points select v.X).Max() + 20;
				minY = (from v in points select v.Y).Min() - 20;
				maxY = (from v in points select v.Y).Max() + 20;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool Contains(int y, int x) {
				return !(x < minX || x > maxX || y < minY || y > maxY);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public bool ContainsX(int x) => !(x < minX || x > maxX);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsLoopClosed() {
            return Math.Abs(startPoint.X - lastPoint.X) + Math.Abs(startPoint.Y - lastPoint.Y) <= 10 || MatchesTarget(-1, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		private bool MatchesTarget(int offset, int previousDirection)
        {
            return true;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ToggleDirection() {
			currentDir = currentDir == SearchDirection.Left ? SearchDirection.Right : SearchDirection.Left;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SampleNeighbor(int index) {
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BeginTrace(int index, bool checkDistance = false) {
			currentDir = SearchDirection.Left;

			AddOutlinePoint(startPoint);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private Point FindLeftEdge(Point point, UpdateStatus statusFunc) {
			// check if we're inside of a blob

            if (point.X < 0 || point.Y < 0 || point.X >= bmpSrc.Width || point.Y >= bmpSrc.Height)
                return point;

			// The search for the background's right end runs only when the pixel's red byte
			// matches background and the point is off the first row and the first column.
			if (bmpSrc.At(point).R == background && point.X != 0 && point.Y != 0) {
				statusFunc(80);
				// we're outside the intended image
				// search for the left edge

				point.X = 0;

				// X is raised before each test, so the scan starts at column 1 and column 0 is
				// never tested; if every tested pixel matches up to Width - 1, the point at that
				// column is returned.
				do {
					if (point.X >= bmpSrc.Width - 1) {
						statusFunc(90);
						return point;
					} 
					point.X += 1;
				} while (bmpSrc.At(point).R == background);
				statusFunc(100);
			}
			background = 0;
                
                var initial_point = point.X;
			// Walks left from the point; a pure blue pixel ends the walk and the column just right
			// of it is returned, so blue at X 0 gives X 1.
			while (point.X > 0) {
				point.X -= 1;

				if (bmpSrc.At(point.X, point.Y).ToArgb() == Color.Blue.ToArgb()) {
					// return one pixel after
					point.X += 1;
					return point;
				} else if (point.X == 0 && bmpSrc.At(point.X, point.Y).ToArgb() != background)
					// no blue line found, keep original
					return new Point(initial_point, point.Y);

				// this is very slow
				if (statusFunc is not null) {
					// Progress is reported only within two columns of the middle: with Width 100,
					// X 51 reports 92, X 50 reports 95 and X 49 reports 97.
					if (bmpSrc.Width / 2 - 2 < point.X && point.X < bmpSrc.Width / 2 + 2)
						statusFunc((int)(90 + 10 * ((float)(bmpSrc.Width / 2 - point.X + 2) / 4)));
				}
			}
			// Reached when the start X is 0, or when the walk reaches column 0 on a pixel whose
			// whole ARGB value equals background.
			return new Point(0, 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddOutlinePoint(Point point) {
			// A pixel already in pureContour keeps that colour and any other is painted
			// contourColor; every point is added to oc, repeats included, and targetR and targetG
			// take contourColor's bytes.
			if (bmpSrc.At(point.X, point.Y).ToArgb() != pureContour.ToArgb())
				bmpSrc.SetPixel(point.X, point.Y, contourColor);

			oc.Add(point);

			targetR = contourColor.R;
			targetG = contourColor.G;
		}
    }
}
