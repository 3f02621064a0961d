using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GarteLio;
using GarteLio.GallevanDatabase;
using GarviZo;
using Locator.Model;
using PririRen;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class LocatorCommandTests
    {
        private static LocatorViewModel MakeLocator()
        {
            var model = new LocatorModel(new ConnectionParameters(), true) { TableResolution = new MillimetersPerPixel(0.5) };
            return new LocatorViewModel(model);
        }

        [Fact]
        public void APinIsPlacedAtAPointAndTheNearestIsRemovedWithTheOldPinsKeptForUndo()
        {
            using (var locator = MakeLocator())
            {
                Assert.False(locator.PinCommand.CanExecute(null));
                Assert.False(locator.RemovePinCommand.CanExecute(null));
                locator.PinCommand.Execute(new BasicPoint(10, 10));
                locator.PinCommand.Execute(new BasicPoint(100, 10));
                Assert.Equal(2, locator.Model.Pins.Count);

                // Too far from any pin: nothing is removed.
                locator.RemovePinCommand.Execute(new BasicPoint(300, 300));
                Assert.Equal(2, locator.Model.Pins.Count);

                locator.RemovePinCommand.Execute(new BasicPoint(99, 11));
                var left = Assert.Single(locator.Model.Pins);
                Assert.Equal(10, left.Origin.X);
                Assert.Equal(2, locator.Model.PinUndo.Count);
            }
        }

        [Fact]
        public void APickOnTheSlabOutlineSnapsToANearPinAndNothingIsPickedBeyondTheTolerance()
        {
            using (var locator = MakeLocator())
            {
                locator.Model.Contours = new ContourCollection(new QuantumBitDesigns.Core.ObservableList<FenreLor.Contour>
                {
                    new FenreLor.Contour(new List<IBasicGeometry> { new BasicLine(new BasicPoint(0, 0, 0), new BasicPoint(100, 0, 0)) }),
                });
                locator.Picking.PickTolerance = new GarviZo.Unit.Millimeter(5);

                // Pick from above, 3 off the outline: the pin goes on the outline.
                locator.Picking.PickLine = new BasicInfiniteLine(new BasicPoint(40, 3, 10), new BasicVector(0, 0, -1));
                locator.Picking.PickCommand.Execute(null);
                locator.PinCommand.Execute(null);
                Assert.Equal(40, locator.Model.Pins[0].Origin.X, 6);
                Assert.Equal(0, locator.Model.Pins[0].Origin.Y, 6);

                // Near that pin, the pick is the pin.
                locator.Picking.PickLine = new BasicInfiniteLine(new BasicPoint(43, 1, 10), new BasicVector(0, 0, -1));
                locator.Picking.PickCommand.Execute(null);
                Assert.Same(locator.Model.Pins[0].Origin, locator.PickedPoint);

                locator.Picking.PickLine = new BasicInfiniteLine(new BasicPoint(40, 30, 10), new BasicVector(0, 0, -1));
                locator.Picking.PickCommand.Execute(null);
                Assert.Null(locator.PickedPoint);
                Assert.False(locator.PinCommand.CanExecute(null));
            }
        }

        [Fact]
        public void ATargetIsAddedAtAPointOnlyOnceTheTableHasAResolution()
        {
            using (var locator = new LocatorViewModel(new LocatorModel(new ConnectionParameters(), true)))
            {
                var point = new BasicPoint(40, 40);
                Assert.False(locator.AddTargetCommand.CanExecute(point));
                int asked = 0;
                locator.AddTargetCommand.CanExecuteChanged += (s, e) => asked++;
                locator.Model.TableResolution = new MillimetersPerPixel(0.5);
                Assert.Equal(1, asked);

                locator.AddTargetCommand.Execute(point);
                Assert.Same(Assert.Single(locator.Model.Targets), locator.Model.TargetAt(point));
            }
        }

        [Fact]
        public void ArrowKeysNudgeTheGeometryByTheNudgeAmount()
        {
            using (var locator = MakeLocator())
            {
                locator.Model.NudgeAmount = new Measurement("2 mm");
                locator.KeyCommand(Keys.Right);
                locator.KeyCommand(Keys.Up);
                locator.KeyCommand(Keys.A);
                var moved = new BasicPoint(0, 0) * locator.Model.GeometryTransform;
                Assert.Equal(2, moved.X, 6);
                Assert.Equal(2, moved.Y, 6);
            }
        }

        [Fact]
        public void TakingAPhotoFiresTheTableCamera()
        {
            using (var locator = MakeLocator())
            {
                int fired = 0;
                locator.Model.OnFireCamera += (s, e) => fired++;
                locator.TakePhotoCommand.Execute(null);
                Assert.Equal(1, fired);
            }
        }

        [Fact]
        public void APartDrawingAndASlabDrawingAreReadFromTheirFiles()
        {
            string path = Path.Combine(Path.GetTempPath(), "locator-" + System.Guid.NewGuid().ToString("N") + ".dxf");
            try
            {
                ZENTAREN.DXFFile.WriteGeometry(path, new List<IBasicGeometry>
                {
                    new BasicLine(new BasicPoint(0, 0, 0), new BasicPoint(600, 0, 0)),
                    new BasicLine(new BasicPoint(600, 0, 0), new BasicPoint(600, 400, 0)),
                }, false);
                using (var locator = MakeLocator())
                {
                    locator.OpenDXFCommand.Execute(path);
                    Assert.Equal(2, locator.Model.Geometry.Count);

                    locator.OpenSlabDXFCommand.Execute(path);
                    Assert.Single(locator.Model.Contours.Contours);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ALayoutChosenBecomesTheCurrentOneAndABarcodeWithoutADatabaseChangesNothing()
        {
            using (var locator = MakeLocator())
            {
                var layout = new JobItem { BarcodeID = 7 };
                locator.SelectLayoutCommand.Execute(layout);
                Assert.Same(layout, locator.Model.CurrentLayout);

                locator.SelectLayoutByIDCommand.Execute("8");
                Assert.Same(layout, locator.SelectedLayout);
            }
        }

        [Fact]
        public void ASamplesFitIsTheMeanDistanceOfItsMeasuredPins()
        {
            var sample = new LocatorModel.Sample();
            sample.Pins.Add(new BasicLocation(new BasicPoint(0, 0)) { Actual = new BasicPoint(3, 4) });
            sample.Pins.Add(new BasicLocation(new BasicPoint(10, 0)) { Actual = new BasicPoint(10, 1) });
            sample.Pins.Add(new BasicLocation(new BasicPoint(20, 0)));
            sample.CalculateAveragePositionError();
            Assert.Equal(3, sample.bestFitDist, 6);
        }
    }
}
