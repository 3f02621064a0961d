using System;
using System.Collections.Generic;
using System.Text;
using GarteLio;
using TelneVex;
using TelneVex2;
using Xunit;

namespace Desktop.Tests
{
    public class TelneVexTests
    {
        [Fact]
        public void LayoutNestDataRestoresFromXml()
        {
            var saw = new SawParameters("Blade", 350, 3.2, 5);
            var data = new DBNestData { Saw = saw, DXFPath = "job1/layout.dxf" };
            var copy = new DBNestData();
            copy.Deserialize(data.Serialize());
            Assert.Equal(saw, copy.Saw);
            Assert.Equal("job1/layout.dxf", copy.DXFPath);
            Assert.ThrowsAny<InvalidOperationException>(() => copy.Deserialize(Encoding.UTF8.GetBytes("<DBNestData><")));

            // the saw column holds the saw's own XML; broken or empty text leaves the saw in place
            copy.Saw = null;
            copy.RestoreSaw("<SawParameters><Name>Blade</Name><Diameter>350</Diameter><Kerf>3.2</Kerf><FixedOvertravel>5</FixedOvertravel></SawParameters>");
            Assert.Equal(saw, copy.Saw);
            copy.RestoreSaw("<SawParameters><broken");
            copy.RestoreSaw("");
            Assert.Equal(saw, copy.Saw);
        }

        [Fact]
        public void ReservedAreasGenerateFromPatternsAndSelectedPatternGoes()
        {
            using var form = new TelneVexForm();
            form.resAreaPatterns.Add(new GarviZo.BasicPoint(300, 200));
            form.resAreaPatterns.Add(new GarviZo.BasicPoint(500, 400));

            form.ExecuteGenerateReservedAreas();
            Assert.Equal(2, form.generatedReservedAreas.Count);
            form.CancelGenerateReservedAreas();
            Assert.Empty(form.generatedReservedAreas);

            // nothing selected removes nothing; the selected pattern goes
            form.RemovePatternSelected();
            Assert.Equal(2, form.resAreaPatterns.Count);
            form.selectedPatternIndex = 0;
            form.RemovePatternSelected();
            Assert.Equal(500, Assert.Single(form.resAreaPatterns).X);
        }

        [Fact]
        public void MovementSettingsValidateRepairsStoredValues()
        {
            var settings = new MovementSettings
            {
                SelectedSawIndex = 3,
                LayoutOffsets = new List<TransformData> { new TransformData() },
                SelectedOffsetIndex = 5,
                PreviewTransforms = new List<TransformData> { new TransformData(), new TransformData() },
                SelectedTransformIndex = 7,
            };
            settings.Validate();
            Assert.Equal(SawParameters.CreateNestSaw(), Assert.Single(settings.Saws));
            Assert.Equal(0, settings.SelectedSawIndex);
            // the offset index, clamped into the two transforms, picks the transform
            Assert.Equal(1, settings.SelectedTransformIndex);
            Assert.Equal(0, settings.SelectedOffsetIndex);
            Assert.Equal("", settings.SelectedOffset.TransformName);

            settings.PreviewTransforms.Clear();
            settings.Validate();
            Assert.Equal(-1, settings.SelectedTransformIndex);
            Assert.Null(settings.SelectedTransform);
        }
    }
}
