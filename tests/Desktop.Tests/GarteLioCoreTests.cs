using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarteLio;
using GarteLio.Calibration.Analysis;
using GarteLio.Calibration.Models;
using GarteLio.GallevanDatabase;
using GarviZo;
using GarviZo.Unit;
using ObveRex;
using PririRen;
using SkiaSharp;
using Xunit;

namespace Desktop.Tests
{
    public class GarteLioCoreTests
    {
        private static void Near(BasicPoint expected, BasicPoint actual) { Assert.True(expected.SameAs(actual, 1e-9), $"{expected} != {actual}"); }

        [Fact]
        public void SeamBuiltAcrossARectangle()
        {
            // A 50 x 30 rectangle; the seam is picked 40% along its bottom edge.
            var corners = new[] { new BasicPoint(0, 0), new BasicPoint(50, 0), new BasicPoint(50, 30), new BasicPoint(0, 30) };
            var contour = new SeamNestContour { Geometries = Enumerable.Range(0, 4).Select(i => (IBasicGeometry)new BasicLine(corners[i], corners[(i + 1) % 4])).ToList() };
            var parameters = new DynamicSeamParameters { PlateWidth = 60, PlateThickness = 4, StudCount = 2, Size = new TParameter(5), Language = "de-DE" };
            parameters.SetSeamLocation(contour.Geometries[0], new TParameter(0.4));
            Assert.Same(contour, parameters.OwnerContour);
            Assert.Equal(0, parameters.SeamSourceGeometryIndex);
            Assert.Equal(20, parameters.GetSeamHoleDist(false), 9);
            Assert.Equal(30, parameters.GetSeamHoleDist(true), 9);

            // Half the plate width (30) turned upright at the picked point: the centre line crosses
            // the rectangle to its top edge, the two studs stand beside it at thirds.
            BasicPoint at = contour.Geometries[0].ParametricPoint(parameters.PickedSeamLocationT);
            var seam = new DynamicSeamGeometry(parameters);
            seam.WorkingTransform = BasicMatrix.MakeTranslation(at.x, at.y, 0) * BasicMatrix.CreateAngleAxis(90, 0, 0, 1);
            seam.Rebuild();
            Assert.Equal(1, seam.Count);
            var built = (CompositeGeometry)seam[0];
            Assert.Equal(3, built.Count);
            Near(new BasicPoint(20, 0), built[0].StartPoint);
            Near(new BasicPoint(20, 30), built[0].EndPoint);
            Near(new BasicPoint(18, 10), built[1].StartPoint);
            Near(new BasicPoint(13, 10), built[1].EndPoint);
            Near(new BasicPoint(18, 20), built[2].StartPoint);
            Near(new BasicPoint(30, 0), built[0].DisplacementPath.EndPoint);
        }

        [Fact]
        public void SeamWithAnEndPointIsClippedToItAndMirrored()
        {
            // The centre line (30 long) is clipped halfway; the mirrored half runs back to its start.
            var parameters = new DynamicSeamParameters { PlateWidth = 60, PlateThickness = 4, StudCount = 2, Size = new TParameter(5), Language = "de-DE", EndPoint = new TParameter(0.5) };
            var built = (CompositeGeometry)new DynamicSeamGeometry(parameters)[0];
            Assert.Equal(4, built.Count);
            Near(new BasicPoint(15, 0), built[0].EndPoint);
            Near(new BasicPoint(0, 0), built[3].EndPoint);
        }

        [Fact]
        public void ACloneHoldsTheSeamsGeometryOnce()
        {
            var seam = new DynamicSeamGeometry(new DynamicSeamParameters { PlateWidth = 60, PlateThickness = 4, StudCount = 2, Size = new TParameter(5), Language = "de-DE" });
            var clone = (DynamicSeamGeometry)seam.Clone();
            Assert.Equal(1, clone.Count);
            Assert.Same(seam[0], clone[0]);
        }

        [Fact]
        public void HistoryListsEachChangedColumnUnderItsOwnNameOnce()
        {
            var records = new List<List<object>>
            {
                new List<object> { "Entry #", "DateChanged", "ChangedBy", "Last command", "FlooringWaste", "JobStatus" },
                new List<object> { "1", "2024-03-01", "ann", "", "Flooring, 5", "1" },
                new List<object> { "2", "2024-03-02", "bob", "", "Flooring, 5", "1" }
            };
            var history = (List<HistoryLog.Activity>)typeof(HistoryLog).GetMethod("ProcessRecords", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new HistoryLog(null, "Jobs", Guid.Empty), new object[] { records });
            Assert.Equal(new[] { "FlooringWaste ann", "JobStatus ann" }, history.Select(a => a.Property + " " + a.User));
        }

        [Fact]
        public void SeamWithATargetAcrossTheRectangleEndsAtTheTarget()
        {
            // Seam on the bottom edge, target on the top edge of the same 50 x 30 rectangle.
            var corners = new[] { new BasicPoint(0, 0), new BasicPoint(50, 0), new BasicPoint(50, 30), new BasicPoint(0, 30) };
            var contour = new SeamNestContour { Geometries = Enumerable.Range(0, 4).Select(i => (IBasicGeometry)new BasicLine(corners[i], corners[(i + 1) % 4])).ToList() };
            var parameters = new DynamicSeamParameters();
            parameters.SetSeamLocation(contour.Geometries[0], new TParameter(0.4));
            parameters.SetTargetLocation(contour.Geometries[2], new TParameter(0.5));
            Assert.Equal(0.4, (double)parameters.SeamLocationT, 9);
            Assert.Equal(DynamicSeamParameters.TerminatorType.Target, parameters.Terminator);
            Near(new BasicPoint(25, 30), parameters.TerminationTarget);
        }

        [Fact]
        public void LightingReportListsThePoorLines()
        {
            var analyzer = new LightingQualityAnalyzer();
            var bars = new ColorBarRun2[39];
            var grey = new SKColorF(0.5f, 0.5f, 0.5f);
            Assert.Throws<ArgumentException>(() => analyzer.AnalyzePlane(bars, bars, bars, grey, grey, grey));

            var analysis = new LightingQualityAnalyzer.PlaneAnalysis
            {
                Lines = new[]
                {
                    new LightingQualityAnalyzer.LineAnalysis { Y = 0, IsLightingGood = true, StatusDescription = "fine" },
                    new LightingQualityAnalyzer.LineAnalysis { Y = 1, IsLightingGood = false, StatusDescription = "too dark" }
                },
                GoodLightingCount = 1,
                PoorLightingCount = 1,
                ProblemRegions = new[] { 1 }
            };
            string report = analyzer.GenerateReport(analysis, "Top plane", 2);
            Assert.Contains("CHASSIS 2 LIGHTING QUALITY REPORT", report);
            Assert.Contains("Good: 1/20 lines", report);
            Assert.Contains("Poor: 1/20 lines", report);
            Assert.Contains("Line 2: too dark", report);
            Assert.DoesNotContain("Line 1:", report);
            Assert.Contains("POOR", report.Split('\n').Last(l => l.TrimStart().StartsWith("2 ")));
        }
    }
}
