using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json;
using SkiaSharp;

namespace GarteLio.Calibration.Models
{
    public class CalibrationPlane2
    {
        /// <summary>
        /// For calibration processing, optionally apply tapers about the center of this Image
        /// </summary>
        public List<Rectangle> DotRects;
        /// <summary>
        /// The index in this.BarRuns and this.DotRects that were pulled from dots that can be used to refer back to the source Dot Data, if there is one
        /// </summary>
        public int AlignmentDotReferenceDotIndex;

        /// <summary>
        /// The dot size in pixels on the scanner
        /// </summary>
        public int ScannerDotSize;

        /// <summary>
        /// Z axis height in mm
        /// </summary>
        public float ZHeight;


        /// <summary>
        /// Averages the colors of the given bar runs per channel, with outliers removed
        /// </summary>
        /// <param name="barRuns"></param>
        /// <param name="limitRange">when sampling, limit it to the optional range in the bar to avoid averaging in nearby test dots</param>
        /// <param name="sampleCenter">Optionally explicitly define the center of the stripe, by default, uses the calculated center</param>
        /// <returns></returns>
        public static SKColorF GetFilteredBarAverage(ColorBarRun2[] barRuns, int limitRange = 0, int sampleCenter = -1)
        {
            // With limitRange 0, barRuns must be non-empty because the first run sets the window
            // length.
            IEnumerable<ColorBarRun2> filteredRuns = barRuns;

            // Calculate optimal sampling range: use 60% of run length for good signal-to-noise ratio
            // while staying away from boundaries
            if (limitRange == 0)
                limitRange = (int)(barRuns[0].Length * 0.6);

            // For calibration, sample from the center of each run if we have a reference to the dots (their locations) used to create the color bars
            if (sampleCenter == -1)
                filteredRuns = filteredRuns.Select(run => new ColorBarRun2(run.Color, run.BeforeSeperationDistance, run.AfterSeperationDistance, limitRange, run.Direction, run.Start + (run.Length / 2) - (limitRange / 2)));

            // Runs shorter than two pixels are dropped before averaging.
            filteredRuns = filteredRuns.Where(run => run.Length >= 2);


            var redsummaries = filteredRuns.Select(s => s.red_avg);
            var greensummaries = filteredRuns.Select(s => s.green_avg);
            var bluesummaries = filteredRuns.Select(s => s.blue_avg);

            var outliermeans = redsummaries.ToArray().RemoveOutliers();
            // A channel with no remaining runs averages to 0, so an all-filtered input returns
            // black.
            double r = redsummaries.Any() ? outliermeans.Average() : 0;
            outliermeans = greensummaries.ToArray().RemoveOutliers();
            double g = greensummaries.Any() ? outliermeans.Average() : 0;
            outliermeans = bluesummaries.ToArray().RemoveOutliers();
            double b = bluesummaries.Any() ? outliermeans.Average() : 0;

            return new SKColorF((float)(r), (float)(g), (float)(b));
        }



        public CalibrationPlane2(float z)
        {
            ZHeight = z;
        }

        internal void Reset()
        {
            DotRects = new List<Rectangle>();
            AlignmentDotReferenceDotIndex = 0;
        }

        public CalibrationPlane2()
        {

        }
    }
}
