using GarteLio.GallevanDatabase;
using GarviZo;
using Locator.Model;
using ValtaVel;
using Xunit;

namespace Desktop.Tests
{
    public class LocatorModelTests
    {
        [Fact]
        public void AnAddedTargetIsACircleFoundAtItsCentreAndCanBeUndone()
        {
            using (var model = new LocatorModel(new ConnectionParameters(), true))
            {
                model.TableResolution = new MillimetersPerPixel(0.5);
                model.AddTarget(new BasicPoint(100, 50));

                var target = Assert.Single(model.Targets);
                Assert.Same(target, model.NewTargetUndo.Target);
                Assert.Same(target, model.TargetAt(new BasicPoint(101, 51)));
                Assert.Null(model.TargetAt(new BasicPoint(200, 50)));
            }
        }

        [Fact]
        public void TheStartJobBarcodeAsksForANewJobAndAnUnreadableLayoutBarcodeIsIgnored()
        {
            using (var model = new LocatorModel(new ConnectionParameters(), true))
            {
                model.HandleBarcode("not-a-layout");
                Assert.False(model.LoadNewJob);
                Assert.Null(model.CurrentLayout);

                model.HandleBarcode(LocatorModel.StartJobBarcode);
                Assert.True(model.LoadNewJob);
                Assert.False(model.CheckIfLayoutComplete());
            }
        }
    }
}
