using System.Collections.Generic;
using System.Linq;
using Imaging;

namespace TelbeRo.ValtaVel.Imaging
{
    public static partial class D2CalibrationBarDetect
    {
        /// <summary>
        /// Blasen entfernen: a single value on the other side of the threshold than both of its
        /// neighbours is a bubble (a light speck in the line or a dark speck beside it) and is
        /// replaced by the mean of its neighbours. The series keeps its length, so indexes stay
        /// column positions.
        /// </summary>
        private static List<double> RemoveBubbles(double[] series, double threshold)
        {
            var result = series.ToList();
            for (int i = 1; i < series.Length - 1; i++)
            {
                bool above = series[i] >= threshold;
                if (above != series[i - 1] >= threshold && above != series[i + 1] >= threshold)
                {
                    result[i] = (series[i - 1] + series[i + 1]) / 2.0;
                }
            }
            return result;
        }

        /// <summary>
        /// Strichmarkierungen: the index where each run of values below the series' midrange
        /// begins. Marks are dark, so they give low column means.
        /// </summary>
        private static List<int> FindMarkIndexes(double[] series)
        {
            var midRange = GetMidRange(series);
            var indexes = new List<int>();
            for (int i = 0; i < series.Length; i++)
            {
                if (series[i] < midRange && (i == 0 || series[i - 1] >= midRange))
                {
                    indexes.Add(i);
                }
            }
            return indexes;
        }

        /// <summary>
        /// Mean row of the line pixels (those that count 0 in the sum table) inside the fragment,
        /// clipped to the table. False when the fragment holds no line pixel.
        /// </summary>
        private static bool TryGetLineMean(SumTable sumTable, LineFragment fragment, out double mean)
        {
            long sum = 0;
            int count = 0;
            int top = System.Math.Max(0, System.Math.Min(fragment.Top, fragment.Bottom));
            int bottom = System.Math.Min(sumTable.getHeightPixel() - 1, System.Math.Max(fragment.Top, fragment.Bottom));
            int left = System.Math.Max(0, System.Math.Min(fragment.Left, fragment.Right));
            int right = System.Math.Min(sumTable.getWidthPixel() - 1, System.Math.Max(fragment.Left, fragment.Right));
            for (int x = left; x <= right && top <= bottom; x++)
            {
                var column = sumTable.getColResult(x, top, bottom);
                for (int i = 0; i < column.Count; i++)
                {
                    if (column[i] == 0)
                    {
                        sum += top + i;
                        count++;
                    }
                }
            }
            mean = count == 0 ? 0.0 : (double)sum / count;
            return count > 0;
        }

        /// <summary>
        /// A new density is confirmed when at least <paramref name="required"/> of the
        /// streak's Length values, read from the table every <paramref name="step"/> pixels from the
        /// streak's start along its row, reach it.
        /// </summary>
        private static bool IsDensityConfirmed(SumTable sumTable, int density, Streak streak, int step, int required)
        {
            int hits = 0;
            for (int k = 0; k < streak.Length; k++)
            {
                int x = streak.StartX + k * step;
                if (!sumTable.InRange(x, streak.StartY))
                    break;
                if (sumTable.getColResult(x, streak.StartY, streak.StartY)[0] >= density)
                    hits++;
            }
            return hits >= required;
        }
    }
}
