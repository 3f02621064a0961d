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
			return default(TSource);
		}

		/// <summary>
		/// The default threshold is double.MaxValue, so any finite distance qualifies.
		/// </summary>
		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, double threshold = 1.7976931348623157E+308)
		{
			return default(TSource);
		}

		public static int ClosestIndex<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, double threshold = 1.7976931348623157E+308)
		{
			return 0;
		}

		/// <summary>
		/// threshold is by ref so the caller can read it back after the search.
		/// </summary>
		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, ref double threshold)
		{
			return default(TSource);
		}

		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc)
		{
			return default(TSource);
		}

		public static TSource Minimize<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			return default(TSource);
		}

		public static TSource Closest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			return default(TSource);
		}

		public static TSource Maximize<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			return default(TSource);
		}

		public static TSource Furthest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc, TSource defaultSource, ref double threshold)
		{
			return default(TSource);
		}

		public static TSource Furthest<TSource>(this IEnumerable<TSource> source, Func<TSource, double> distanceFunc)
		{
			return default(TSource);
		}
	}
}
