/*
 * Prepares detection over one bitmap. The constructor builds a grayscale sum table from the
 * source, fixes a threshold, and precomputes rectangle parameters on that table for a circle, a
 * cross, a point and three line shapes, sized from the pixel scale. The remaining members take or
 * return lists of points.
 */
using GarviZo;
using GarviZo.Unit;
using ValtaVel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Imaging
{
	public sealed class TargetDetect : IDisposable
	{
		#region Fields
		private EditableBitmap _source;
		private SumTableGrayscale _sumTable;
		private MillimetersPerPixel _pixelScale;
		private uint _areaSize;
		private uint _threshold;
		private Millimeter _stepSize;
		private bool _validation;
		private SumTableGrayscale.PrecalculatedRectParams _circleParams;
		private SumTableGrayscale.PrecalculatedRectParams _crossParams;
		private SumTableGrayscale.PrecalculatedRectParams _pointParams;
		private SumTableGrayscale.PrecalculatedRectParams _horizontalLineParams;
		private SumTableGrayscale.PrecalculatedRectParams _verticalLineParams;
		private SumTableGrayscale.PrecalculatedRectParams _lineParams;
		private bool _disposed;
		#endregion
		#region Constructor
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TargetDetect(EditableBitmap source, MillimetersPerPixel pixelScale, bool validation = false,
			int threshold = -1)
		{
			// Checked first, since the sum table built next reads the source.
			if (source == null) throw new ArgumentNullException("source");
			_source = source;
			_sumTable = new SumTableGrayscale(source);
			_pixelScale = pixelScale;
			_validation = validation;
			// Pixel counts come from dividing by one pixel's length in millimetres and truncating:
			// at 0.5 mm per pixel, _areaSize is 600 and _stepSize is 1.5 mm, three pixels.
			_areaSize = (uint)(300 / pixelScale.OnePixel.Millimeters);
			_stepSize = new Millimeter { Millimeters = 3 * pixelScale.OnePixel.Millimeters };
			// A negative threshold, as with the default -1, takes Otsu's threshold over the sum
			// table's histogram plus 10. Zero or above is used as given, so 40 stays 40, while an
			// Otsu result of 120 becomes 130.
			_threshold = threshold >= 0
				? (uint)threshold
				: Otsu.BestThreshold(Otsu.CreateHistogram(_sumTable)) + 10U;
			var targetShape = SumTableGrayscale.TargetShape.Circle(
				new Millimeter(0.5 * pixelScale.OnePixel.Millimeters),
				pixelScale);
			_circleParams = _sumTable.PrecalculateRectValues(targetShape);
			// The first length is a fixed 2.5 + 2.5√5 mm, about 8.09 mm, whatever the scale. The
			// second is three pixels.
			_crossParams = _sumTable.PrecalculateRectValues(
				new Millimeter { Millimeters = 2.5 + 2.5 * Math.Sqrt(5) },
				new Millimeter { Millimeters = 3 * pixelScale.OnePixel.Millimeters },
				pixelScale);
			targetShape = SumTableGrayscale.TargetShape.Rectangle(
				new Millimeter(0.01 * pixelScale.OnePixel.Millimeters),
				new Millimeter(0.01 * pixelScale.OnePixel.Millimeters),
				pixelScale);
			_pointParams = _sumTable.PrecalculateRectValues(targetShape);
			// These lengths are multiples of one pixel's millimetres, so they keep the same size
			// in pixels at any scale: a 0.01-pixel side against 1.5√5 pixels here, and 2.5√5
			// against 0.01 pixels below.
			targetShape = SumTableGrayscale.TargetShape.Rectangle(
				new Millimeter(0.01 * pixelScale.OnePixel.Millimeters),
				new Millimeter(1.5 * Math.Sqrt(5) * pixelScale.OnePixel.Millimeters),
				pixelScale);
			_horizontalLineParams = _sumTable.PrecalculateRectValues(targetShape);
			targetShape = SumTableGrayscale.TargetShape.Rectangle(
				new Millimeter(2.5 * Math.Sqrt(5) * pixelScale.OnePixel.Millimeters),
				new Millimeter(0.01 * pixelScale.OnePixel.Millimeters),
				pixelScale);
			_verticalLineParams = _sumTable.PrecalculateRectValues(targetShape);
			// Unlike the shapes above, these lengths are plain millimetres, so their size in
			// pixels changes with the scale.
			_lineParams = _sumTable.PrecalculateRectValues(
				new Millimeter(2.5 * Math.Sqrt(5)),
				new Millimeter(0.01),
				pixelScale);
		}

		#endregion
		#region Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static PointF GetCenter(List<PointF> points)
		{
			return default(PointF);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<PointF> FindCandidates()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<PointF> GetTargetAreas(List<PointF> found, double tolerance)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private List<PointF> ValidateTargets(List<PointF> candidates)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Sort(List<PointF> centers, int sourceHeight)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<PointF> Search()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<PointF> Search(EditableBitmap source, MillimetersPerPixel pixelScale, bool validation = false)
		{
			return null;
		}

		#endregion
		#region IDisposable
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
		}

		public bool Disposed
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dispose(bool disposing)
		{
		}
	}
}
