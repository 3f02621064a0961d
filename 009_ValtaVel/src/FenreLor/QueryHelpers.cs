using System;
using System.Collections.Generic;

namespace FenreLor
{
	public static class QueryHelpers
	{
		/// <summary>
		/// Shared search behind the public helpers. index starts at -1 for the case where nothing
		/// is chosen. threshold is by ref so the extreme value can be passed back, and inclusive
		/// controls whether a distance equal to threshold counts.
		/// </summary>
		private static TSource FindExtreme<TSource>(out int index, IEnumerable<TSource> source, Func<TSource, double> distanceFunc, bool maximize, ref double threshold, bool inclusive = false)
		{
			index = -1;
			TSource best = default(TSource);
			int i = 0;
			foreach (TSource item in source)
			{
				double d = distanceFunc(item);
				bool better = maximize ? (d > threshold || (inclusive && d == threshold)) : (d < threshold || (inclusive && d == threshold));
				if (better)
				{
					threshold = d;
					best = item;
					index = i;
				}
				i++;
			}
			return best;
		}

		/// <summary>
		/// The default threshold is double.MaxValue, so any finite distance qualifies.
		/// </summary>
		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, double threshold = 1.7976931348623157E+308)
		{
			return Closest(source, distanceFunc, ref threshold);
		}

		/// <summary>
		/// -1 when no element is nearer than threshold.
		/// </summary>
		public static int ClosestIndex<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, double threshold = 1.7976931348623157E+308)
		{
			FindExtreme(out int index, source, distanceFunc, false, ref threshold);
			return index;
		}

		/// <summary>
		/// threshold is by ref so the caller can read it back after the search.
		/// </summary>
		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, ref double threshold)
		{
			return Minimize(source, distanceFunc, default(TSource), ref threshold);
		}

		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc)
		{
			return Closest(source, distanceFunc, double.MaxValue);
		}

		/// <summary>
		/// The element of least distance below threshold, or defaultSource when there is none.
		/// </summary>
		public static TSource Minimize<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			TSource best = FindExtreme(out int index, source, distanceFunc, false, ref threshold);
			return index < 0 ? defaultSource : best;
		}

		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			return Minimize(source, distanceFunc, defaultSource, ref threshold);
		}

		/// <summary>
		/// The element of greatest distance above threshold, or defaultSource when there is none.
		/// </summary>
		public static TSource Maximize<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			TSource best = FindExtreme(out int index, source, distanceFunc, true, ref threshold);
			return index < 0 ? defaultSource : best;
		}

		public static TSource Furthest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			return Maximize(source, distanceFunc, defaultSource, ref threshold);
		}

		public static TSource Furthest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc)
		{
			double threshold = double.MinValue;
			return Maximize(source, distanceFunc, default(TSource), ref threshold);
		}
	}
}
