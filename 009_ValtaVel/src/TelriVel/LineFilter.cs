using System;
using System.Collections.Generic;
using GarviZo;
using PririRen;
using Unit = GarviZo.Unit;



namespace TelriVel
{
	/// <summary>
	/// Walks a contour pairwise and keeps its first point and the end point of each segment
	/// IsSegmentKept accepts.
	/// </summary>
	public class LineFilter
	{
		// raw filtered points
		List<BasicPoint> filteredPoints;

		// raw corners
		List<BasicPoint> cornerPoints;

		double fitTolerance;

		Unit.TParameter relaxAmount;

		public List<BasicPoint> Filtered
		{
			get
			{
				return this.filteredPoints;
			}
		}

		/// <summary>
		/// Filter out some line points
		/// </summary>
		/// <param name="contour">the source line to be filtered</param>
		public static void FilterRectilinear(List<BasicPoint> contour)
		{
			// The filtered result replaces the contents of the caller's list.
			List<BasicPoint> contourFiltered;

			LineFilter lf = new LineFilter(contour, 0.0, 1, 0.0);

			contourFiltered = lf.Filtered;
			if (contourFiltered != null)
			{
				contour.Clear();
				contour.AddRange(contourFiltered);
			}
		}


		/// <summary>
		/// Filter out some line points
		/// </summary>
		/// <param name="contour">the source line to be filtered</param>
		/// <param name="fitTolerance">the allowable farthest distance that our filtered line should be away from any of its generating points</param>
		/// <param name="relaxSteps">the number of times to relax this filtered line, taking off corners</param>
		/// <param name="relaxAmount">the amount which each corner should be scaled back by per relax() application</param>
		public LineFilter(List<BasicPoint> contour, double fitTolerance, int relaxSteps, Unit.TParameter relaxAmount)
		{
			// An empty or null contour leaves Filtered null.
			if (contour == null || contour.Count <= 0)
				return;

			this.fitTolerance = fitTolerance;
			this.relaxAmount = relaxAmount;
			this.filteredPoints = new List<BasicPoint> { contour[0] };
			int j, i = 0;
			do
			{
				j = i; // sequential  

				// The loop stops at the last point, so the closing segment back to index 0 is
				// never built and WrapIndex has no effect here.
				if (++i >= contour.Count)
					break;

				this.WrapIndex(ref i, contour.Count);

				BasicLine segment = new BasicLine(contour[j], contour[i]);
				if (this.IsSegmentKept(ref segment, j, i))
				{
					// The first contour point is added up front; each kept segment adds its end
					// point.
					this.filteredPoints.Add(contour[i]);
				}


			} while (true);

			filteredPoints = this.PostProcess(filteredPoints);

			if (filteredPoints.Count < 2 || filteredPoints[filteredPoints.Count - 1] != filteredPoints[0])
				return;

			// filteredPoints potentially still contains some closure
			i = filteredPoints.Count - 1;
			// Drops the last kept point, as it repeats the first, closing point; an open contour
			// keeps both its ends.
			filteredPoints.RemoveAt(i);
		}

		private List<BasicPoint> PostProcess(List<BasicPoint> points)
		{
			return points;
		}


		/// <summary>
		/// Brings an index equal to or past the count back by one full count, so count 5 maps 5 to
		/// 0.
		/// </summary>
		private void WrapIndex(ref int asInt, int compareToInt)
		{
			if (asInt >= compareToInt)
				asInt -= compareToInt;
		}


		private bool IsSegmentKept(ref BasicLine segment, int startIndex, int endIndex)
		{
            Logger.Log(LogLevel.FATAL, "IsSegmentKept not implemented");

			return true;
		}
	}
}
