using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenreLor;
using GarviZo;
using MeldaRen;
using PririRen;
using SSQuote;
using SSQuote.Model;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The quoting window's tools, as its ribbon drives them: a tile's command makes a tool the
    /// quote model's active editor, the ribbon edits the tool's parameters, and picks reach it
    /// through the model's interaction.
    /// </summary>
    public class SSQuoteInteractionTests
    {
        /// <summary>
        /// A drawn outline: the corner of an L, a line along x to (100, 0) and one up to (100, 50).
        /// </summary>
        class Outline : AbstractInteractiveGeometryModel, IGeometricContainer
        {
            public List<IBasicGeometry> Elements { get; } = new List<IBasicGeometry>
            {
                new BasicLine(new BasicPoint(0, 0), new BasicPoint(100, 0)),
                new BasicLine(new BasicPoint(100, 0), new BasicPoint(100, 50)),
            };
            public BoundingBox Bounds => new BoundingBox(0, 0, 100, 50);
            public bool Contains(IGeometricContainer item) => false;
            public bool Contains(BasicPoint point) => Bounds.ContainsPoint(point);
            public bool Intersects(IGeometricContainer item) => false;
            public void GetInfo(ref Dictionary<string, object> info) { }
            public override void AddToBounds(BoundingBox b) { b.ExpandToInclude(Bounds); }
            public override Pick CalculateCurrentPick() { return Pick.BadPick; }
            public override void ProcessPotentialInteractionChanges(string change) { }
            public override bool Contains(BasicPickVector pick, bool ignoreCoordinateSystem = false) { return true; }
        }

        [Fact]
        public void FilletToolRoundsThePickedCornerWithTheRadiusTypedIn()
        {
            var model = new QuoteModel();
            var outline = new Outline();
            model.AddElement(outline);
            using (var interaction = new InteractionViewModel(model))
            {
                interaction.FilletCommand.Execute(null);
                Assert.True(interaction.InFilletPickHandler);
                Assert.False(interaction.InMovePickHandler);
                Assert.Equal("Pick the corner between two perimeter lines to round it", interaction.PickHelp);

                // without a radius a pick leaves the corner
                var pick = model.PickModel.Interaction;
                pick.PickVector = new BasicPickVector(new BasicPoint(100, 0, 100), new BasicPoint(100, 0, 90));
                pick.Flags = InteractionFlags.Selection;
                pick.Flags = InteractionFlags.None;
                Assert.Equal(2, outline.Elements.Count);

                Assert.Single(interaction.PickHandlerParameters, p => p.Name == "Radius").Value = 10.0;
                pick.Flags = InteractionFlags.Selection;

                Assert.Equal(3, outline.Elements.Count);
                var first = Assert.IsType<BasicLine>(outline.Elements[0]);
                var fillet = Assert.IsType<BasicArc>(outline.Elements[1]);
                var second = Assert.IsType<BasicLine>(outline.Elements[2]);
                Assert.Equal(90, first.End.x, 6);
                Assert.Equal(10, second.Start.y, 6);
                Assert.Equal(10, fillet.Radius, 6);
                Assert.Equal(90, fillet.Center.x, 6);
                Assert.Equal(10, fillet.Center.y, 6);
                Assert.Equal(System.Math.PI / 2, fillet.SweepRadians, 6);
            }
            Assert.Null(model.ActiveEditor);
        }

        [Fact]
        public void TheTemplateBeingQuotedIsUnprocessedOnceItsCountersChange()
        {
            var model = new QuoteModel();
            Assert.True(model.Project.Processed);
            model.Project.AddCounter(new ObveRex.Body());
            Assert.False(model.Project.Processed);
        }
    }
}
