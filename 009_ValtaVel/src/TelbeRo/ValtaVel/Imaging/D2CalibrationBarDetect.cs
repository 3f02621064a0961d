/*
 * Finds a line in an EditableBitmap and measures intensity profiles around it for scale
 * calibration. The public async entry points (progress, callback and timeout) all run the
 * synchronous GetBarScale on the thread pool through GetBarScaleAsync. GetBarScale builds a
 * BitImage and a SumTable from the same source and asks FindLineFragment for a bounding box. If
 * there is no box it returns null; otherwise it derives column-mean series, thresholded copies and
 * mark groups from that box. FindLineFragment scans the BitImage for pixels where At is false,
 * refines the bounds with TryGetLineMean, then widens them and checks them with InRange.
 * FindLongestStreak walks a column profile and keeps the longest run of samples at or above an
 * adaptive density level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using Imaging;
using TelbeRo;
using TelbeRo.ValtaVel;
using TelbeRo.ValtaVel.Imaging;

namespace TelbeRo.ValtaVel.Imaging
{
    public static partial class D2CalibrationBarDetect
    {
        /// <summary>
        /// Resultat mit Festkommarechnung damit die Skala als 1/x angezeigt werden kann. 
        /// 1:200 = 1/200 = 0,005m/px 
        /// </summary>
        public class D2CalibrationBar
        {
            /// <summary>
            /// Result returned by every public method here; GetBarScale hands back the instance it
            /// creates at its start.
            /// </summary>
            public global::ValtaVel.MillimetersPerPixel PixelScale { get; set; }
            public global::ValtaVel.Pixel ArUcoDistance { get; set; }
            /// <summary>
            /// Null until assigned, because the property has no initializer that creates the list.
            /// </summary>
            public List<PointF> ArUcoTargets { get; set; }

        }

        /// <summary>
        /// Asynchroner Kalibrierungsvorgang mit Fortschrittsanzeige
        /// </summary>
        /// <param name="source">Quellbild mit dem die Kalibrierung durchgeführt werden soll</param>
        /// <param name="cancellationToken">Optionales Token zum Abbrechen</param>
        /// <param name="progress">Optionaler Parameter mit dem Fortschritt</param>
        /// <returns>Ergebnis der Skalenbestimmung oder null, wenn keine Linie gefunden wurde</returns>
        public static async Task<D2CalibrationBar> GetBarScaleAsync(EditableBitmap source, CancellationToken cancellationToken = default, IProgress<string> progress = null)
        {
            // The token is passed to Task.Run, so a token cancelled before the work starts ends
            // the task as cancelled without running it. Once GetBarScale is running, the token is
            // no longer checked.
            return await Task.Run(() =>
            {
                // This covers a cancellation that arrives after the work is queued but before it
                // starts on a pool thread.
                cancellationToken.ThrowIfCancellationRequested();
                progress?.Report("Starte Skalenbestimmung...");
                return GetBarScale(source);
            }, cancellationToken);
        }

        /// <summary>
        /// Startet die Skalenbestimmung im Hintergrund, ohne den aufrufenden Thread zu blockieren.
        /// </summary>
        /// <param name="image">Bild als EditableBitmap</param>
        /// <param name="onComplete">Ein Callback wird aufgerufen, sobald das Ergebnis fertig ist</param>
        public static async void StartBackgroundCalibration(EditableBitmap image, Action<D2CalibrationBar> onComplete)
        {
            // Because this is async void, the caller cannot await it or catch its exceptions. A
            // failure in GetBarScaleAsync is treated like "no line found", and onComplete then
            // receives null.
            D2CalibrationBar result;
            try
            {
                result = await GetBarScaleAsync(image);
            }
            catch (Exception)
            {
                result = null;
            }
            onComplete?.Invoke(result);
        }

        /// <summary>
        /// Kalibrierunsmethode für d2 Messgrafiken mit dynamischer Fortschrittsanzeige
        /// </summary>
        public static async Task<D2CalibrationBar> GetCalibrationWithProgress(EditableBitmap image, IProgress<string> progressReporter)
        {
            // progressReporter must not be null because Report is called on it directly. It is not
            // passed on to GetBarScaleAsync, so only this message and "Fertig!" reach it; if
            // GetBarScaleAsync throws, "Fertig!" is never reported.
            progressReporter.Report("Kalibriere...");

            D2CalibrationBar result = await GetBarScaleAsync(image);

            progressReporter.Report("Fertig!");
            return result;
        }

        /// <summary>
        /// Erkennen der Skala im Bild mit Timeout
        /// </summary>
        /// <param name="image">Bild als EditableBitmap</param>
        /// <param name="timeout">Zeitüberschreitung als TimeSpan</param>
        /// <returns>Timeout überschritten ergibt null als Rückgabewert.</returns>
        public static async Task<D2CalibrationBar> GetCalibrationWithTimeout(EditableBitmap image, TimeSpan timeout)
        {
            // The timer starts when the source is created, so the timeout includes the time spent
            // waiting for a thread-pool slot. The source is disposed when this method returns.
            using (var cts = new CancellationTokenSource(timeout))
            {
                try
                {
                    var task = GetBarScaleAsync(image, cts.Token);
                    // Task.Delay and the token source use the same timeout. If the delay finishes
                    // first, null is returned and GetBarScale may keep running on its pool thread,
                    // since it never reads the token.
                    if (await Task.WhenAny(task, Task.Delay(timeout)) != task)
                        return null; // Timeout
                    // A task that the token cancelled before it started throws
                    // OperationCanceledException here, which the catch turns into null; any other
                    // exception propagates to the caller.
                    return await task;
                }
                catch (OperationCanceledException)
                {
                    return null; // Timeout
                }
            }
        }

        /// <summary>
        /// Synchrone Kalibrierung, kann Zeit dauern je Bild. Das Laufzeitverhalten sollte auf dem UI-Thread ermittelt und der Vorgang per await erfolgen.
        /// </summary>
        /// <param name="source">Quellbild</param>
        public static D2CalibrationBar GetBarScale(EditableBitmap source)
        {
            // BitImage and SumTable are both built from the same source, and FindLineFragment
            // indexes the BitImage using the SumTable's width and height.
            var bi = new BitImage(source);
            var barScale = new D2CalibrationBar();
            var sumTable = new SumTable(source, bi);

            // "Vorfilterung", Beschränkung der Diagonalen
            // es reicht für die Kalibrierung wenn ein Teil der Linie im Bild ist
            var fragments = FindLineFragment(sumTable, bi);
            // A null result is the only way this method returns null; any other path returns
            // barScale.
            if(fragments == null)
            {
                return null;
            }

            // Bereich der gefundenen Linie
            var diagCenter = fragments;

            // xSeries passes diagCenter.Bottom as both the top and the bottom bound, while ySeries
            // spans Top to Bottom. Both cover columns from Left up to but not including Right, so
            // a box with Right equal to Left gives empty series, and GetMidRange then throws
            // ArgumentException.
            var xSeries = GetColumnMeans(sumTable, diagCenter.Bottom, diagCenter.Left, diagCenter.Bottom, diagCenter.Right);
            var ySeries = GetColumnMeans(sumTable, diagCenter.Top, diagCenter.Left, diagCenter.Bottom, diagCenter.Right);

            // Blasen entfernen
            var xFit = RemoveBubbles(xSeries.Select(x => x).ToArray(), GetThresholdX(xSeries));
            var yFit = RemoveBubbles(ySeries.Select(x => x).ToArray(), GetThresholdY(ySeries));

            var indexesX = FindMarkIndexes(xFit.ToArray());
            var indexesY = FindMarkIndexes(yFit.ToArray());

            // Strichmarkierungsgruppen suchen
            var midAreaX = FindMarkGroup(sumTable, diagCenter.Left, diagCenter.Bottom);
            // Here diagCenter.Top is passed as the column index and diagCenter.Right as the lower
            // row bound of the profile.
            var midAreaY = FindMarkGroup(sumTable, diagCenter.Top, diagCenter.Right);

            return barScale;

        }

        /// <summary>
        /// Returns null when no hit produced all four TryGetLineMean matches, or when the widened
        /// box plus its buffer fails InRange. Otherwise it returns a box with Left ≤ Right and Top
        /// ≤ Bottom.
        /// </summary>
        private static LineFragment FindLineFragment(SumTable sumTable, BitImage bitImage)
        {
            var fragments = new LineFragment();

            // The lock and the nullable bounds are shared by the loop body; null means no
            // TryGetLineMean match has been recorded yet.
            var lockObject = new object();
            var diag2outer = false;
            int? minColDiag = null;
            int? minRowDiag = null;
            int? maxColDiag = null;
            int? maxRowDiag = null;
            // Columns are scanned one at a time, and every iteration reads and writes the same
            // fragments object. The Left/Top/Right/Bottom values seen by one column are those left
            // by the columns before it.
            Parallel.For(0, sumTable.getWidthPixel(), new ParallelOptions { MaxDegreeOfParallelism = 1 }, (x, loopState) =>
            {

                lock (lockObject)
                {
                    if (diag2outer)
                    {
                        loopState.Break();
                    }
                }
                // The inner scan keeps going after a hit, so every false pixel in the column
                // starts a new refinement and overwrites fragments and the recorded bounds.
                for (int y = 0; y < sumTable.getHeightPixel(); y++)
                {

                    // A hit sets Left/Top to this pixel. Right comes from the rightmost false
                    // pixel on row y, and Bottom from the lowest false pixel in column Right,
                    // which replaces the value found in column x.
                    if (!bitImage.At(x, y))
                    {
                        fragments.Left = x;
                        fragments.Top = y;

                        // Scanning from the right edge leaves Right at the value from an earlier
                        // hit if row y has no false pixel to the right of x.
                        for (int x2 = sumTable.getWidthPixel() - 1; x2 >= 0; x2--)
                        {
                            if (!bitImage.At(x2, y))
                            {
                                fragments.Right = x2;
                                break;
                            }
                        }

                        for (int y2 = sumTable.getHeightPixel() - 1; y2 >= 0; y2--)
                        {
                            if (!bitImage.At(x, y2))
                            {
                                fragments.Bottom = y2;
                                break;
                            }
                        }

                        for (int y2 = sumTable.getHeightPixel() - 1; y2 >= 0; y2--)
                        {
                            if (!bitImage.At(fragments.Right, y2))
                            {
                                fragments.Bottom = y2;
                                break;
                            }
                        }

                        lock (lockObject)
                        {

                            diag2outer = true;
                        }

                        // Each probe is a one-column fragment between the current Top and Bottom.
                        // The first column with a TryGetLineMean match becomes minColDiag. The ±2
                        // steps below change Top/Bottom for all later probes in this hit.
                        for (int x2 = fragments.Left; x2 <= fragments.Right; x2++)
                        {
                            if (TryGetLineMean(sumTable, new LineFragment { Left = x2, Right = x2, Top = fragments.Top, Bottom = fragments.Bottom }, out double mean5))
                            {

                               
                                // Example: Bottom 50 and mean 51 give -1 ≤ 0, so Bottom becomes
                                // 52; Top 10 and mean 9 give 1 ≥ 0, so Top becomes 8.
                                if (fragments.Bottom - mean5 <= 0.0)
                                {
                                    fragments.Bottom += 2;
                                    
                                }
                                if (fragments.Top - mean5 >= 0.0)
                                {
                                    fragments.Top -= 2;
                                   
                                }


                                lock (lockObject)
                                {
                                    minColDiag = x2;
                                }
                                break;
                            }
                        }

                        // Same probe scanned from Right toward Left; the first match from that
                        // side becomes maxColDiag.
                        for (int x2 = fragments.Right; x2 >= fragments.Left; x2--)
                        {
                            if (TryGetLineMean(sumTable, new LineFragment { Left = x2, Right = x2, Top = fragments.Top, Bottom = fragments.Bottom }, out double mean6))
                            {

                                if (fragments.Bottom - mean6 <= 0.0)
                                {
                                    fragments.Bottom += 2;

                                }
                                if (fragments.Top - mean6 >= 0.0)
                                {
                                    fragments.Top -= 2;

                                }

                                lock (lockObject)
                                {
                                    maxColDiag = x2;
                                }
                                break;
                            }

                        }

                        // Row probes span the current Left to Right. The first matching row
                        // becomes minRowDiag, and a match can widen Right or Left by 2 using the
                        // same comparison as the column probes.
                        for (int y2 = fragments.Top; y2 <= fragments.Bottom; y2++)
                        {
                            if (TryGetLineMean(sumTable, new LineFragment { Left = fragments.Left, Right = fragments.Right, Top = y2, Bottom = y2 }, out double mean7))
                            {

                                if (fragments.Right - mean7 <= 0.0)
                                {
                                    fragments.Right += 2;

                                }
                                if (fragments.Left - mean7 >= 0.0)
                                {
                                    fragments.Left -= 2;

                                }

                                lock (lockObject)
                                {
                                    minRowDiag = y2;
                                }
                                break;
                            }
                        }

                        // Same row probe scanned from Bottom upward; the first match becomes
                        // maxRowDiag.
                        for (int y2 = fragments.Bottom; y2 >= fragments.Top; y2--)
                        {
                            if (TryGetLineMean(sumTable, new LineFragment { Left = fragments.Left, Right = fragments.Right, Top = y2, Bottom = y2 }, out double mean9))
                            {

                                if (fragments.Right - mean9 <= 0.0)
                                {
                                    fragments.Right += 2;

                                }
                                if (fragments.Left - mean9 >= 0.0)
                                {
                                    fragments.Left -= 2;

                                }

                                lock (lockObject)
                                {
                                    maxRowDiag = y2;
                                }
                                break;
                            }
                        }


                        lock (lockObject)
                        {
                            diag2outer = false;
                        }
                    }


                }

            });


            // All four bounds must have been found at least once. Because later hits overwrite
            // them, they hold the values from the last hit that matched on each side.
            if (minRowDiag == null || maxRowDiag == null || minColDiag == null || maxColDiag == null)
            {
                return null;
            }

            fragments.Left = minColDiag.Value;
            fragments.Right = maxColDiag.Value;
            fragments.Top = minRowDiag.Value;
            fragments.Bottom = maxRowDiag.Value;


            // die Randabschnitte zu vererrngern um die markanten
            // stumpfere Ecken der Linie im Bild auf den erweiterten Bereich zu projezieren
            fragments.Left = (int)(fragments.Left * 0.8);
            // Left and Top move 20% closer to 0, and Right and Bottom move 20% of the remaining
            // distance toward the last pixel. Example with width 1000: Left 100 becomes 80, and
            // Right 800 becomes (int)(800 + 199 * 0.2) = 839.
            fragments.Right = (int)(fragments.Right + (sumTable.getWidthPixel() - 1 - fragments.Right) * 0.2);

            fragments.Top = (int)(fragments.Top * 0.8);
            fragments.Bottom = (int)(fragments.Bottom + (sumTable.getHeightPixel() - 1 - fragments.Bottom) * 0.2);

            // The candidates are ascending, so the first one below the span is 20 whenever the
            // span exceeds 20. A span of 20 or less, including a negative one, leaves the sequence
            // empty and gives 50. Example: span 759 gives 20, span 15 gives 50.
            var bufferX = new[] { 20, 100, 250, 450, 1000, 4600 }
            .Where(size => size < (fragments.Right - fragments.Left))
            .DefaultIfEmpty(50)
            .FirstOrDefault();

            var bufferY = new[] { 20, 100, 250, 450, 1000, 4600 }
            .Where(size => size < (fragments.Bottom - fragments.Top))
            .DefaultIfEmpty(50)
            .FirstOrDefault();

            // Both corners, pushed outward by the buffers, must pass sumTable.InRange, otherwise
            // no fragment is returned. This check runs before the swap below, so it uses the
            // bounds as they are.
            if(!sumTable.InRange(fragments.Left - bufferX, fragments.Top - bufferY)
                || !sumTable.InRange(fragments.Right + bufferX, fragments.Bottom + bufferY))
                return null;

            // Fragment richtig rum drehen, evtl mathematisch charmanter
            if (fragments.Left > fragments.Right)
            {
                // The swap gives callers Left ≤ Right and Top ≤ Bottom. GetColumnMeans depends on
                // this, because a negative right - left makes its array allocation throw
                // OverflowException.
                var tmp = fragments.Left;
                fragments.Left = fragments.Right;
                fragments.Right = tmp;
            }

            if(fragments.Top > fragments.Bottom)
            {
                var tmp = fragments.Top;
                fragments.Top = fragments.Bottom;
                fragments.Bottom = tmp;
            }

            return fragments;

        }

        private static double[] GetColumnMeans(SumTable sumTable, int top, int left, int bottom, int right)
        {
            // One entry per column from left inclusive to right exclusive; result[0] belongs to
            // column left.
            var result = new double[right - left];

            for (int x = left; x < right; x++)
            {
                // vertikaler Schnitt je Spalte zwischen oberer und unterer Grenze
                var column = sumTable.getColResult(x, top, bottom);

                // Mittelwert der Spalte
                var mediumCol = (double)column.Sum() / column.Count;

                // The cast to double before dividing keeps the fraction. A column with Count 0
                // yields NaN, because the division is done in floating point.
                result[x - left] = mediumCol;
            }

            return result;
        }

        /// <summary>
        /// Threshold is 5% of the midrange. Example: min 10 and max 210 give a midrange of 110 and
        /// a threshold of 5.5.
        /// </summary>
        private static double GetThresholdX(IReadOnlyList<double> series)
        {
            return GetMidRange(series.Select(x => x).ToArray()) * 0.05;
        }

        /// <summary>
        /// Midrange is (min + max) / 2 over a single pass; a one-element series returns that
        /// element.
        /// </summary>
        private static double GetMidRange(double[] series)
        {
            // Empty input throws ArgumentException, which propagates through both thresholds and
            // FindLongestStreak.
            if (series.Length == 0)
                throw new ArgumentException("Series is empty");

            double min = series[0];
            double max = series[0];

            foreach (var value in series)
            {
                if (value < min) min = value;
                if (value > max) max = value;
            }

            return (min + max) / 2.0;
        }

        /// <summary>
        /// The parameter order is startX, endX, startY, endY, not two x/y pairs. Example: (0, 3, 0,
        /// 4) returns 5.
        /// </summary>
        private static double GetDistance(double startX, double endX, double startY, double endY)
        {
            var dx = endX - startX;
            var dy = endY - startY;

            // Wurzel aus x² + y²
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Same formula as GetThresholdX, so both axes share the 5%-of-midrange rule.
        /// </summary>
        private static double GetThresholdY(IReadOnlyList<double> series)
        {
            return GetMidRange(series.Select(x => x).ToArray()) * 0.05;
        }

        private static Streak FindMarkGroup(SumTable sumTable, int column, int bottom)
        {
            // The profile covers the given column from row 0 down to bottom, so its length depends
            // on bottom.
            var resultX = sumTable.getColResult(column, 0, bottom);

            // The same list is passed as both values and otherValues, and isColumn is true, so
            // each sample is read from its own index.
            var resulting = FindLongestStreak(resultX, resultX, true);

            return resulting;
        }

        /// <summary>
        /// Returns a Streak whose Length is the longest run found. Its Start, End, Values and
        /// Segments stay at their defaults, and an empty values list throws ArgumentException from
        /// GetMidRange.
        /// </summary>
        private static Streak FindLongestStreak(List<int> values, List<int> otherValues, bool isColumn)
        {

            var highestFoundStreak = new Streak();

            var densityChanged = false;

            // The starting level is midrange * 0.05 * 0.55. Example: min 0 and max 200 give a
            // midrange of 100, a threshold of 5 and a start level of 2.75.
            var currentHighestDensity = GetThresholdX(values.Select(x => (double)x).ToArray()) * 0.55;

            var currentStreak = new Streak();

            // Streaks determination
            for (var i = 0; i < values.Count; i++)
            {
                var density = 0.0;

                // With isColumn true, sample i is used. Otherwise sample i + 1 is used, and the
                // loop stops before that index would run past the end.
                if (isColumn)
                {
                    density = isColumn ? values[i] : values[i + 1];

                }
                else
                {
                    if (i + 1 >= values.Count())
                        break;

                    density = values[i + 1];
                }

                // A sample below the current level closes the running streak. It is kept only if
                // the level was raised since the last reset and the streak has more than one
                // sample, and only if it is longer than the best so far.
                if (density < currentHighestDensity)
                {

                    // Example with start level 2.75 and samples [10, 10, 10, 1], assuming
                    // IsDensityConfirmed accepts index 0: index 0 raises the level to 10, indexes
                    // 1 and 2 grow the streak to 2, and index 3 records a streak of length 2.
                    var streakOrEmpty = densityChanged && currentStreak.Length > 1 ? currentStreak : new Streak();

                    // on empty streak { size 0  }, size greater 1 filled streak
                    if (highestFoundStreak == null || highestFoundStreak.Length < streakOrEmpty.Length)
                    {
                        highestFoundStreak = streakOrEmpty;
                    }

                    // After the reset, a streak counts again only once a later sample raises the
                    // level. A streak still open when the loop ends is never compared with the
                    // best one.
                    currentStreak = new Streak();
                    densityChanged = false;
                    continue;
                }

                // new density
                if (density > currentHighestDensity * 1.2
                    // two and more since we check previous one.
                    && IsDensityConfirmed(new SumTable(values, otherValues), (int)density, new Streak()
                    {
                        StartX = isColumn ? i : 0,
                        StartY = isColumn ? 0 : i,
                        Values = isColumn ? otherValues : values,
                        Length = 2,

                    },
                        1,
                        2
                        ))
                {
                    // A sample that raises the level is not counted in the streak. The level can
                    // only go up here, and it must exceed 120% of the current level and pass
                    // IsDensityConfirmed on a two-sample window built from a fresh SumTable of the
                    // two lists.
                    currentHighestDensity = density;
                    densityChanged = true;
                    continue;
                }

                // increment current streak
                currentStreak.Length++;
            }

            // If no streak was closed, this is the Streak created at the start, with Length 0.
            return highestFoundStreak;
        }

        private static int FindLineStart(SumTable sumTable, int bottom, Streak streak, int column)
        {
            return 0;
        }

        private static int MeasureLineWidth(SumTable sumTable, int column, Streak streak, int width, int height)
        {
            return -1;
        }
        
        private static LineFragment FindLineQuadrant(Streak streak, int column, int row, BitImage bitImage)
        {
            return null;
        }

        /// <summary>
        /// Run of samples found by FindLongestStreak. Length counts the samples that stayed at or
        /// above the density level, and StartX, StartY and Values also describe the window passed
        /// to IsDensityConfirmed.
        /// </summary>
        private class Streak
        {
            public int StartY { get; set; }
            public int StartX { get; set; }
            public int EndY { get; set; }
            public int EndX { get; set; }
            public int Length { get; set; }
            public List<int> Values { get; set; }
            public List<Segment> Segments { get; set; }
        }

        /// <summary>
        /// Pixel bounding box produced by FindLineFragment. GetBarScale reads only Left, Right, Top
        /// and Bottom from it.
        /// </summary>
        private class LineFragment
        {
            public int Left { get; set; }
            public int Right { get; set; }
            public int Top { get; set; }
            public int Bottom { get; set; }

            public int Height { get; set; }
            public int Width { get; set; }
            public Rectangle Bounds { get; set; }
            public Rectangle SearchArea { get; set; }

        }

        /// <summary>
        /// Size paired with a single-or-combined flag.
        /// </summary>
        private class Segment
        {
            public int Size { get; set; }
            public bool IsCombined { get; set; }

            /// <summary>
            /// Example: Size 12 with IsCombined true prints "12 combined".
            /// </summary>
            public override string ToString() => $"{Size} {(IsCombined ? "combined" : "single")}";
        }
    }
}
