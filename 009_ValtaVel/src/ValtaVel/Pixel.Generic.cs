using System;
using System.Collections.Generic;
using System.Linq;
using GarviZo;

namespace ValtaVel
{
	/// <summary>
	/// A position in an image, in pixels (whole or fractional).
	/// </summary>
	public class Pixel<T>
	{
		public T X { get; set; }

		public T Y { get; set; }

		public Pixel() { }

		public Pixel(T x, T y)
		{
			X = x;
			Y = y;
		}

		/// <summary>
		/// The pixel with each coordinate converted to U (rounded to the nearest whole number when
		/// U is an integer type).
		/// </summary>
		public Pixel<U> ConvertTo<U>()
		{
			return new Pixel<U>(Convert<U>(X), Convert<U>(Y));
		}

		private static U Convert<U>(T value)
		{
			double d = System.Convert.ToDouble(value);
			return (U)System.Convert.ChangeType(typeof(U) == typeof(double) || typeof(U) == typeof(float) ? d : Math.Round(d), typeof(U));
		}
	}

	/// <summary>
	/// Conversions between points in millimetres and pixels of an image.
	/// </summary>
	public static class PixelPointListExtensions
	{
		/// <summary>
		/// The point (in millimetres) as a pixel position at the given pixel size.
		/// </summary>
		public static Pixel<double> ConvertTo(this BasicPoint point, MillimetersPerPixel pixelSize)
		{
			return new Pixel<double>(point.X / pixelSize.WidthMillimeters, point.Y / pixelSize.HeightMillimeters);
		}

		/// <summary>
		/// The points (in millimetres) as pixel positions counted from origin.
		/// </summary>
		public static List<Pixel<double>> ConvertToPixel(this List<BasicPoint> points, MillimetersPerPixel pixelSize, BasicPoint origin)
		{
			return points.Select(p => new Pixel<double>((p.X - origin.X) / pixelSize.WidthMillimeters, (p.Y - origin.Y) / pixelSize.HeightMillimeters)).ToList();
		}

		/// <summary>
		/// The pixel positions rounded to whole pixels.
		/// </summary>
		public static List<Pixel<int>> ConvertTo(this List<Pixel<double>> pixels)
		{
			return pixels.Select(p => p.ConvertTo<int>()).ToList();
		}

		/// <summary>
		/// The points rounded to whole-numbered drawing points.
		/// </summary>
		public static List<System.Drawing.Point> ConvertTo(this List<BasicPoint> points)
		{
			return points.Select(p => p.ToPoint()).ToList();
		}
	}
}
