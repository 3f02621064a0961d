using System.Collections.ObjectModel;
using FenreLor;
using GarviZo;
using GarviZo.Unit;
using MeldaRen;
using PririRen;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// 009's pick tools (MeldaRen) fed the way the graphics view model feeds them: a pick ray and a
    /// click on the model's interaction.
    /// </summary>
    public class MeldaRenPickToolTests
    {
        /// <summary>
        /// A drawing of one part: a 100 x 50 box that records the turn it is given.
        /// </summary>
        class Part : AbstractInteractiveGeometryModel
        {
            public BasicPoint TurnedAbout;
            public double TurnedBy;
            public override void AddToBounds(BoundingBox b) { b.ExpandToInclude(new BasicPoint(0, 0)); b.ExpandToInclude(new BasicPoint(100, 50)); }
            public override Pick CalculateCurrentPick() { return Pick.BadPick; }
            public override void ProcessPotentialInteractionChanges(string change) { }
            public override bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false) { return true; }
            public override void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Degree angle) { TurnedAbout = rotationCenter; TurnedBy += (double)angle; }
        }

        static BasicPickVector Ray(double x, double y)
        {
            return new BasicPickVector(new BasicPoint(x, y, 100), new BasicPoint(x, y, 90));
        }

        static void Click(GraphicsViewModel view, double x, double y)
        {
            view.PickVector = Ray(x, y);
            view.InteractionFlags = InteractionFlags.Selection;
            view.InteractionFlags = InteractionFlags.None;
        }

        [Fact]
        public void TransformTurnsThePartsOntoThePickedReferenceLineAndDimensionMeasuresTwoPoints()
        {
            var part = new Part();
            var drawing = new Drawing { Elements = new ReadOnlyCollection<AbstractInteractiveGeometryModel>(new AbstractInteractiveGeometryModel[] { part }) };
            using (var view = new GraphicsViewModel(drawing))
            {
                Assert.Equal(100, view.StaticBounds.Width);
                view.ActivateTransformPickHandler.Execute(null);
                Assert.IsType<TransformPickHandler>(view.CurrentPickMode);
                Assert.Equal("Pick the start of the reference line", view.PickHelp);
                Click(view, 10, 10);
                Assert.Equal("Pick the end of the reference line", view.PickHelp);
                view.PickVector = Ray(20, 20); // moving only previews
                Assert.Equal(0, part.TurnedBy);
                Click(view, 10, 20);
                Assert.Equal(90, part.TurnedBy, 6);
                Assert.Equal(50, part.TurnedAbout.X, 6);
                Assert.Equal(25, part.TurnedAbout.Y, 6);

                view.ActivateTransformEntityPickHandler.Execute(null);
                Click(view, 0, 0);
                Click(view, 10, 10);
                Assert.Equal(135, part.TurnedBy, 6);
            }

            AbstractPickHandler.creationModel = drawing; // a tool made without a model works on the creation model
            var dimension = new DimensionPickHandler();
            dimension.EnterToolMode();
            drawing.PickModel.Interaction.PickVector = Ray(0, 0);
            drawing.PickModel.Interaction.Flags = InteractionFlags.Selection;
            drawing.PickModel.Interaction.Flags = InteractionFlags.None;
            Assert.Single(drawing.InputRequests);
            drawing.PickModel.Interaction.PickVector = Ray(30, 40);
            Assert.Equal(50, drawing.InputRequests[0].RequestDimension.Value.InMillimeters, 6);
            drawing.PickModel.Interaction.Flags = InteractionFlags.Selection;
            Assert.Equal(50, Assert.Single(dimension.Dimensions).Value.InMillimeters, 6);
            Assert.Empty(drawing.InputRequests);
        }
    }
}
