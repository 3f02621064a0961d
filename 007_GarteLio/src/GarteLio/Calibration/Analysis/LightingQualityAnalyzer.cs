/*
 * Scores how evenly a calibration target is lit by comparing the measured gray/black, white/gray
 * and white/black ratios of detected bar runs against the same ratios taken from nominal reference
 * colors. AnalyzePlane derives the reference ratios once, calls AnalyzeLine for each of 20 lines,
 * and gathers the poor lines through FindProblemRegions into a PlaneAnalysis. GenerateReport and
 * ExportToCSV only read a finished PlaneAnalysis and format it as a fixed-width text table or as
 * CSV rows. The two readonly thresholds are shared by every AnalyzeLine call and decide how
 * deviations turn into pass/fail and into a confidence score.
 */
using SkiaSharp;
using GarteLio.Calibration.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GarteLio.Calibration.Analysis
{
    /// <summary>
    /// Analyzes the quality of clear glass illumination across line scan calibration targets.
    /// Evaluates lighting consistency using black, gray, and white calibration bars.
    /// </summary>
    public class LightingQualityAnalyzer
    {
        /// <summary>
        /// Deviation sum, in percent, at which a line's confidence reaches 0; AnalyzeLine divides
        /// by it, so confidence drops linearly as the summed deviations grow.
        /// </summary>
        private readonly float _confidenceThresholdPercent;
        /// <summary>
        /// Per-ratio tolerance in percent: a line counts as good only if each of its three ratio
        /// deviations is at or below this value.
        /// </summary>
        private readonly float _maxChannelDeviation;

        /// <summary>
        /// Analysis results for a single line
        /// </summary>
        public class LineAnalysis
        {
            /// <summary>
            /// Zero-based line index; the status text and reports show it as Y + 1.
            /// </summary>
            public int Y { get; set; }

            // Gray to Black ratios
            public float GrayToBlackRatio { get; set; }

            // White to Gray ratios
            public float WhiteToGrayRatio { get; set; }

            // White to Black ratios (long-distance reference)
            public float WhiteToBlackRatio { get; set; }

            // Deviation from reference ratios
            public float GrayToBlackDeviation { get; set; }
            public float WhiteToGrayDeviation { get; set; }
            public float WhiteToBlackDeviation { get; set; }

            // Lighting quality confidence (0-100%)
            public float LightingQualityConfidence { get; set; }

            // Is lighting acceptable (deviation under tolerance)
            public bool IsLightingGood { get; set; } = true;

            /// <summary>
            /// Human-readable status of the line.
            /// </summary>
            public string StatusDescription { get; set; }

            // Individual channel ratios for debugging
            public float BlackG { get; set; }
            public float GrayG { get; set; }
            public float WhiteG { get; set; }
        }

        /// <summary>
        /// Overall analysis results for a target plane (top or bottom).
        /// ReferenceGrayToBlackRatio/ReferenceWhiteToGrayRatio store the plane-level "expected"
        /// ratios derived from nominal reflectances.
        /// </summary>
        public class PlaneAnalysis
        {
            /// <summary>
            /// Holds 20 entries when built by AnalyzePlane, indexed by line.
            /// </summary>
            public LineAnalysis[] Lines { get; set; }
            public float ReferenceGrayToBlackRatio { get; set; }
            public float ReferenceWhiteToGrayRatio { get; set; }
            public float ReferenceWhiteToBlackRatio { get; set; }

            // Lighting quality assessment
            public int GoodLightingCount { get; set; }
            /// <summary>
            /// Equals Lines.Length minus GoodLightingCount; ProblemRegions below is the flat list
            /// of the poor line indices, not start/end pairs.
            /// </summary>
            public int PoorLightingCount { get; set; }

            // Indices of poor lighting zones
            public int[] ProblemRegions { get; set; }
        }

        /// <summary>
        /// Analyzes a single plane (top or bottom of chassis zone)
        /// </summary>
        public PlaneAnalysis AnalyzePlane(
            ColorBarRun2[] blackBars,
            ColorBarRun2[] grayBars,
            ColorBarRun2[] whiteBars,
            SKColorF referenceBlack,
            SKColorF referenceGray,
            SKColorF referenceWhite)
        {
            // Each bar array must hold at least 40 runs or an ArgumentException is thrown,
            // although only indices 0 to 19 are read below; a null array throws
            // NullReferenceException here.
            if (blackBars.Length < 40)
                throw new ArgumentException("No detected black bars");
            if (grayBars.Length < 40)
                throw new ArgumentException("No detected gray bars");
            if (whiteBars.Length < 40)
                throw new ArgumentException("No detected white bars");

            // Convert nominal reflectances to 16-bit space
            const float scale = 65535f;
            // Scaling every channel by the same factor cancels in the ratios below, so they equal
            // the plain reflectance ratios.
            float refBlackR = referenceBlack.Red * scale;
            float refBlackG = referenceBlack.Green * scale;
            float refBlackB = referenceBlack.Blue * scale;

            float refGrayR = referenceGray.Red * scale;
            float refGrayG = referenceGray.Green * scale;
            float refGrayB = referenceGray.Blue * scale;

            float refWhiteR = referenceWhite.Red * scale;
            float refWhiteG = referenceWhite.Green * scale;
            float refWhiteB = referenceWhite.Blue * scale;

            // Expected (long-distance) ratios from nominal patch reflectances
            float refGrayToBlackR = refGrayR / refBlackR;
            // Each ratio is taken per channel and then averaged over R, G and B. Example: black
            // 0.05, gray 0.2 and white 0.9 in every channel give gray/black 4, white/gray 4.5 and
            // white/black 18. A zero black or gray channel yields Infinity or NaN rather than an
            // exception.
            float refGrayToBlackG = refGrayG / refBlackG;
            float refGrayToBlackB = refGrayB / refBlackB;
            float refGrayToBlack = (refGrayToBlackR + refGrayToBlackG + refGrayToBlackB) / 3f;

            float refWhiteToGrayR = refWhiteR / refGrayR;
            float refWhiteToGrayG = refWhiteG / refGrayG;
            float refWhiteToGrayB = refWhiteB / refGrayB;
            float refWhiteToGray = (refWhiteToGrayR + refWhiteToGrayG + refWhiteToGrayB) / 3f;

            float refWhiteToBlackR = refWhiteR / refBlackR;
            float refWhiteToBlackG = refWhiteG / refBlackG;
            float refWhiteToBlackB = refWhiteB / refBlackB;
            float refWhiteToBlack = (refWhiteToBlackR + refWhiteToBlackG + refWhiteToBlackB) / 3f;

            // Plane-level references used for deviation and confidence scoring
            // Analyze each line
            var lines = new LineAnalysis[20];
            // Line i pairs the i-th black, gray and white runs, so the three arrays must be
            // ordered the same way by line.
            for (int i = 0; i < 20; i++)
            {
                var l = AnalyzeLine(i, blackBars[i], grayBars[i], whiteBars[i],
                                   refGrayToBlack, refWhiteToGray, refWhiteToBlack);
                lines[i] = l;
            }

            // Assess quality - identify problem regions
            var goodCount = lines.Count(l => l.IsLightingGood);
            var poorCount = lines.Length - goodCount;

            // Find contiguous problem regions
            var problemRegions = FindProblemRegions(lines.Select(l => l.IsLightingGood ? 0 : 1).ToArray());

            // FindProblemRegions returns inclusive [start, end] pairs over poor lines, and
            // SelectMany expands each pair back into its indices. Example: flags 0, 1, 1, 0, 1
            // give pairs [1,2] and [4,4], so ProblemRegions is 1, 2, 4.
            return new PlaneAnalysis
            {
                Lines = lines,
                GoodLightingCount = goodCount,
                PoorLightingCount = poorCount,
                ProblemRegions = problemRegions.SelectMany(r => Enumerable.Range(r[0], r[1] - r[0] + 1)).ToArray(),
                ReferenceGrayToBlackRatio = refGrayToBlack,
                ReferenceWhiteToGrayRatio = refWhiteToGray,
                ReferenceWhiteToBlackRatio = refWhiteToBlack
            };
        }

        /// <summary>
        /// Evaluates lighting quality for a single line
        /// </summary>
        private LineAnalysis AnalyzeLine(
            int y,
            ColorBarRun2 black, ColorBarRun2 gray, ColorBarRun2 white,
            float refGrayToBlack,
            float refWhiteToGray,
            float refWhiteToBlack)
        {
            // --- Gray/Black ratios ---
            float GR = gray.R / (float)black.R;
            // A zero black channel makes these ratios Infinity or NaN, which then carries into the
            // deviations and the confidence.
            float GG = gray.G / (float)black.G;
            float GB = gray.B / (float)black.B;
            float gbr = (GR + GG + GB) / 3f;

            // Deviation is the absolute gap relative to the reference, in percent. Example:
            // gray/black 4.2 against reference 4 gives 0.2 / 4 × 100 = 5%.
            float gbrDev = Math.Abs(gbr - refGrayToBlack) / refGrayToBlack * 100f;

            // --- White/Gray ratios ---
            float WRr = white.R / (float)gray.R;
            float WGr = white.G / (float)gray.G;
            float WBr = white.B / (float)gray.B;
            float wgr = (WRr + WGr + WBr) / 3f;

            float wgrDev = Math.Abs(wgr - refWhiteToGray) / refWhiteToGray * 100f;

            // --- White/Black ratios ---
            float WRb = white.R / (float)black.R;
            // Compares white with black directly, independent of the gray measurement.
            float WGb = white.G / (float)black.G;
            float WBb = white.B / (float)black.B;
            float wlb = (WRb + WGb + WBb) / 3f;

            float wlbDev = Math.Abs(wlb - refWhiteToBlack) / refWhiteToBlack * 100f;

            // --- Confidence ---
            // Lighting is "good" if all three core deviations are within tolerance.
            bool grayBlackOk = gbrDev <= _maxChannelDeviation;
            bool whiteGrayOk = wgrDev <= _maxChannelDeviation;
            bool whiteBlackOk = wlbDev <= _maxChannelDeviation;
            bool lightingGood = grayBlackOk && whiteGrayOk && whiteBlackOk;

            // Confidence in [0, 100]
            float deviationSum = gbrDev + wgrDev + wlbDev;
            // Example: with _confidenceThresholdPercent 30 and deviations 5, 3 and 2, the sum 10
            // gives 100 − 10/30 × 100 ≈ 66.7; a sum of 30 or more ends at 0 after the clamp.
            float baseConfidence = 100f - (deviationSum / _confidenceThresholdPercent * 100f);
            float confidence = Math.Min(100f, Math.Max(0f, baseConfidence));

            const float watchlistThreshold = 90f;
            // Human-readable one-line status
            string statusDesc;
            // Three outcomes: passing lines with confidence of at least 90 are GOOD, passing lines
            // below 90 get a recommendation for more light, and failing lines get a check message
            // whatever their confidence. Line numbers in the text are one-based.
            if (lightingGood && confidence >= watchlistThreshold)
                statusDesc = $"Lighting is GOOD on line {y + 1} (confidence {confidence:F0}%).";
            else if (lightingGood)
                statusDesc = $"Lighting should be OK on line {y + 1}. Increased lighting is recommended to improve McOR results. Confidence {confidence:F0}%).";
            else
                statusDesc = $"Lighting issues on line {y + 1}. Check positioning and illumination and lens focus. Confidence {confidence:F0}%).";

            // Only the green channel of each run is kept raw, for debugging.
            return new LineAnalysis
            {
                Y = y,
                GrayToBlackRatio = gbr,
                WhiteToGrayRatio = wgr,
                WhiteToBlackRatio = wlb,
                GrayToBlackDeviation = gbrDev,
                WhiteToGrayDeviation = wgrDev,
                WhiteToBlackDeviation = wlbDev,
                LightingQualityConfidence = confidence,
                IsLightingGood = lightingGood,
                StatusDescription = statusDesc,
                BlackG = black.G,
                GrayG = gray.G,
                WhiteG = white.G
            };
        }

        /// <summary>
        /// Builds a fixed-width text report from an already computed PlaneAnalysis; the /20 in the
        /// summary matches the 20 lines AnalyzePlane produces.
        /// </summary>
        public string GenerateReport(
            LightingQualityAnalyzer.PlaneAnalysis analysis,
            string planeName,
            int cameraIndex)
        {
            var sb = new StringBuilder();

            sb.AppendLine("═══════════════════════════════════════════════════════════════");
            sb.AppendLine($"CHASSIS {cameraIndex} LIGHTING QUALITY REPORT");
            sb.AppendLine($"{planeName}");
            sb.AppendLine("═══════════════════════════════════════════════════════════════");
            sb.AppendLine();

            sb.AppendLine("Reference Ratios (Expected):");
            sb.AppendLine($"  Gray/Black:  {analysis.ReferenceGrayToBlackRatio:F3}");
            sb.AppendLine($"  White/Gray:  {analysis.ReferenceWhiteToGrayRatio:F3}");
            sb.AppendLine($"  White/Black: {analysis.ReferenceWhiteToBlackRatio:F3}");
            sb.AppendLine();

            sb.AppendLine("Lighting Quality Summary:");
            sb.AppendLine($"  Good: {analysis.GoodLightingCount}/20 lines");
            sb.AppendLine($"  Poor: {analysis.PoorLightingCount}/20 lines");
            sb.AppendLine();

            // The problem section is written only when at least one poor line exists, and it lists
            // each poor line's status text by scanning Lines rather than ProblemRegions.
            if (analysis.ProblemRegions != null && analysis.ProblemRegions.Length > 0)
            {
                sb.AppendLine("Problem Regions (by line segment):");
                foreach (var region in analysis.Lines)
                {
                    if (!region.IsLightingGood)
                        sb.AppendLine($"  Line {region.Y + 1}: {region.StatusDescription}");
                }
                sb.AppendLine();
            }

            sb.AppendLine("Detailed Line Analysis:");
            // Column widths in this header must match the format widths in the rows below so the
            // table stays aligned.
            sb.AppendLine($"{"Line",4} {"G/B",7} {"W/G",7} {"W/B",7} {"ΔG/B%",7} {"ΔW/G%",7} {"ΔW/B%",7} {"Conf%",6} {"Status",8}");
            sb.AppendLine(new string('─', 76));

            // Add reference row
            sb.AppendLine($"{"Ref",4} {analysis.ReferenceGrayToBlackRatio,7:F3} {analysis.ReferenceWhiteToGrayRatio,7:F3} {analysis.ReferenceWhiteToBlackRatio,7:F3}         0.000   0.000   0.000 100      Ref");

            // Each line row shows ratios to three decimals, deviations to two and confidence to
            // one, with GOOD or POOR taken from IsLightingGood.
            foreach (var line in analysis.Lines)
            {
                sb.AppendLine($"{line.Y + 1,4} {line.GrayToBlackRatio,7:F3} {line.WhiteToGrayRatio,7:F3} {line.WhiteToBlackRatio,7:F3} {line.GrayToBlackDeviation,7:F2} {line.WhiteToGrayDeviation,7:F2} {line.WhiteToBlackDeviation,7:F2} {line.LightingQualityConfidence,6:F1} {(line.IsLightingGood ? "GOOD" : "POOR"),8}");
            }

            sb.AppendLine(new string('═', 76));

            return sb.ToString();
        }

        /// <summary>
        /// Writes the same data as GenerateReport in CSV form: a header, one Ref row with the
        /// plane's reference ratios, then one Data row per line.
        /// </summary>
        public string ExportToCSV(
            LightingQualityAnalyzer.PlaneAnalysis analysis,
            string planeName,
            int cameraIndex)
        {
            var sb = new StringBuilder();

            // The first column tags each row as Ref or Data so the two kinds can be filtered
            // apart. Values use the invariant culture's number format.
            sb.AppendLine("DetailedLightingQuality,Camera,Plane,Line,G_B,W_G,W_B,ΔG/B%,ΔW/G%,ΔW/B%,Conf%,Status");
            sb.AppendLine(FormattableString.Invariant($"Ref,{cameraIndex},{planeName},REF,{analysis.ReferenceGrayToBlackRatio:F4},{analysis.ReferenceWhiteToGrayRatio:F4},{analysis.ReferenceWhiteToBlackRatio:F4},0,0,0,100,Ref"));

            foreach (var line in analysis.Lines)
            {
                // Line is written one-based to match the text report; ratios use four decimals and
                // deviations two.
                sb.AppendLine(FormattableString.Invariant($"Data,{cameraIndex},{planeName},{line.Y + 1},{line.GrayToBlackRatio:F4},{line.WhiteToGrayRatio:F4},{line.WhiteToBlackRatio:F4},{line.GrayToBlackDeviation:F2},{line.WhiteToGrayDeviation:F2},{line.WhiteToBlackDeviation:F2},{line.LightingQualityConfidence:F1},{(line.IsLightingGood ? "GOOD" : "POOR")}"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Find contiguous regions of poor lighting
        /// </summary>
        private List<int[]> FindProblemRegions(int[] flags)
        {
            // Scans the 0/1 flags once, opening a region at a 1 while none is open and closing it
            // at the next 0; start stays -1 while outside a region, and each pair holds inclusive
            // start and end indices.
            var regions = new List<int[]>();
            int start = -1;

            for (int i = 0; i < flags.Length; i++)
            {
                if (flags[i] == 1 && start == -1)
                {
                    start = i;
                }
                else if (flags[i] == 0 && start != -1)
                {
                    regions.Add(new[] { start, i - 1 });
                    start = -1;
                }
            }

            // Closes a region that runs through the final flag, since the loop meets no 0 after
            // it.
            if (start != -1)
                regions.Add(new[] { start, flags.Length - 1 });

            return regions;
        }

        /// <summary>
        /// Centered moving average: each output sums the values within window / 2 on either side,
        /// and the divisor shrinks near the start of the array. Example: window 3 on 1, 2, 3, 4
        /// gives 1.5 at index 0 and 2 at index 1.
        /// </summary>
        private static float[] MovingAverage(float[] values, int window)
        {
            var output = new float[values.Length];
            int radius = window / 2;

            for (int i = 0; i < values.Length; i++)
            {
                float sum = 0;
                for (int j = Math.Max(0, i - radius); j <= Math.Min(values.Length - 1, i + radius); j++)
                    sum += values[j];
                output[i] = sum / Math.Min(window, i + radius + 1 - Math.Max(0, i - radius));
            }

            return output;
        }
    }
}
