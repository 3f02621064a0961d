using System;
using System.Linq;
using GarteLio.Calibration.Correction;
using GarteLio.Calibration.Detection;
using Xunit;

namespace Desktop.Tests
{
    public class CalibrationMathsTests
    {
        [Fact]
        public void LightingTablesBuiltFromExposuresEvenOutAMadeImage()
        {
            // made exposures of a grey card, 8 rows lit less towards the bottom (row r gets
            // 1 - r/20 of the light), one EV apart
            const int rows = 8, width = 16;
            double Light(int row) => 1 - row / 20.0;
            float[] exposures = { 0.05f, 0.1f, 0.2f, 0.4f, 0.8f };
            var shots = exposures.Select(e =>
            {
                var shot = new Imaging.Image12(width, rows);
                for (int y = 0; y < rows; y++)
                    for (int x = 0; x < width; x++)
                    {
                        ushort v = (ushort)Math.Round(4095 * e * Light(y));
                        shot.SetPixel(x, y, v, v, v);
                    }
                return shot;
            }).ToArray();

            // per row and channel, the EV curve maps what the row measured back onto the exposures
            var dense = new ushort[rows * 3][];
            var rgb = new float[3];
            for (int row = 0; row < rows; row++)
                for (int channel = 0; channel < 3; channel++)
                {
                    float[] measured = shots.Select(shot => { shot.GetPixelFloat(width / 2, row, rgb); return rgb[channel]; }).ToArray();
                    float[] curve = new EVCurveGenerator().GenerateLinearCurve(measured, exposures, 4096);
                    dense[row * 3 + channel] = curve.Select(v => (ushort)Math.Round(v * 4095)).ToArray();
                }
            // all rows share the segment count that keeps each within 1 DN
            int segments = IntegerLUTBuilder.DetermineOptimalSegmentCount(dense);
            var luts = new PlaneLightingLUTs12(rows, segments, 0);
            for (int i = 0; i < dense.Length; i++)
                luts.SetRowChannelLUT(i / 3, i % 3, IntegerLUTBuilder.Build(dense[i], segments));

            // a made slab image (a ramp left to right) under the same light comes out even
            for (int row = 0; row < rows; row++)
                for (int x = 0; x < width; x++)
                {
                    int slab = 200 + 100 * x, seen = (int)Math.Round(slab * Light(row));
                    for (int channel = 0; channel < 3; channel++)
                        Assert.InRange(luts.Evaluate(row, channel, seen), slab - 3, slab + 3);
                }
            Assert.Equal(rows * 3 * (segments + 1) * 2, luts.MemoryUsageBytes);
        }

        [Fact]
        public void PiecewiseTablesFollowTheDenseTableWithinTheErrorLimit()
        {
            var identity = PiecewiseLUT12.CreateIdentity();
            Assert.Equal(0, identity.Evaluate(0));
            Assert.Equal(2049, identity.Evaluate(2049));
            Assert.Equal(4095, identity.Evaluate(4095));

            // a steep gamma curve needs more than the default 64 segments to stay within 1 DN
            ushort[] gamma = Enumerable.Range(0, 4096).Select(i => (ushort)Math.Round(4095 * Math.Pow(i / 4095.0, 0.3))).ToArray();
            Assert.True(PiecewiseLUT12.FromDenseLUT(gamma).MeasureMaxError(gamma) > 1);
            var result = IntegerLUTBuilder.BuildWithMetrics(gamma);
            Assert.True(result.SegmentCount > 64);
            Assert.Equal(result.MaxDnError <= 1, result.ThresholdMet);
            Assert.Equal(result.LUT.MeasureMaxError(gamma), result.MaxDnError);
            Assert.Equal(IntegerLUTBuilder.MaxSegmentCount, IntegerLUTBuilder.BuildWithMetrics(gamma, 64, 0).SegmentCount);
            Assert.Equal(result.SegmentCount, IntegerLUTBuilder.DetermineOptimalSegmentCount(new[] { Enumerable.Range(0, 4096).Select(i => (ushort)i).ToArray(), gamma }));
        }

        [Fact]
        public void CurvesKeepEVStepsPassThroughTheSamplesAndIgnoreOutliers()
        {
            float[] known = { 0.1f, 0.2f, 0.4f };
            float[] target = { 0.15f, 0.3f, 0.6f };
            float[] linear = new EVCurveGenerator().GenerateLinearCurve(known, target, 101);
            Assert.Equal(0.3f, linear[20], 4);
            Assert.Equal(2 * linear[25], linear[50], 4);                 // one EV up stays one EV up
            Assert.Equal(1f, linear[100]);                               // clipped at white

            float[] compressed = new EVCurveGenerator().GenerateLinearCurveCompressWhites(known, target, 101);
            Assert.True(compressed[70] < 1f && compressed[70] > compressed[60]);

            float[] spline = EVCurveGenerator.GenerateCubicSplineCorrectionCurve(new[] { 0f, 0.5f, 1f }, new[] { 0f, 0.7f, 1f }, 101, true, true);
            Assert.Equal(0.7f, spline[50], 4);
            Assert.True(spline.Zip(spline.Skip(1), (a, b) => b >= a).All(up => up));

            float[] robust = EVCurveGenerator.GenerateRobustCurve(new[] { 0.1f, 0.2f, 0.3f, 0.4f, 0.5f }, new[] { 0.2f, 0.4f, 0.9f, 0.8f, 1f }, 101);
            Assert.Equal(0.6f, robust[30], 3);                           // 0.3 -> 0.9 is an outlier: x2 as its neighbours

            var profile = SensorProfileLUT12.FromSamples(new[] { known, known, known }, new[] { target, known, known }, 512);
            Assert.InRange(profile.Evaluate(0, 819), 1226, 1231);        // 0.2 of 4095 -> 0.3
            Assert.InRange(profile.Evaluate(1, 819), 818, 820);
            Assert.Equal(512, profile.SensorSampleLocation);
        }

        [Fact]
        public void ColourMatricesAndRunsDoTheirArithmetic()
        {
            var output = new float[3];
            SimpleIlluminantCorrector.Apply4000KToD50Correction(new[] { 1f, 0f, 0f }, output);
            Assert.Equal(new[] { 1.0925f, 0.0461f, -0.0193f }, output);

            var destination = new float[4];
            var sensor = new[] { 0.5f, 0f, 0f, 0f, 0.5f, 0f, 0f, 0f, 0.5f };
            new ColorCorrector(sensor, 5000).TransformPixel(new[] { 0.2f, 0.2f, 0.2f, 0.7f }, destination);
            Assert.Equal(0.7f, destination[3]);
            Assert.True(destination[0] > 0.2f && destination[1] > 0.2f);
            var warmer = new float[4];
            new ColorCorrector(sensor, 3000).TransformPixel(new[] { 0.2f, 0.2f, 0.2f, 0.7f }, warmer);
            Assert.NotEqual(destination[2], warmer[2]);

            var merged = new Run(10, 5, 2).MergeWith(new Run(40, 7, 6));
            Assert.Equal(5, merged.Start);
            Assert.Equal(8, merged.Length);
            Assert.Equal(32.5f, merged.L);
            Assert.True(new Run(0, 0, 1).IsTransition);
            Assert.False(merged.IsTransition);
        }
    }
}
