using GarteLio;
using GarviZo;
using TelneVex;
using TelneVex2;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// The movement panel's view model over the editor form's cut layout (no database: the
    /// movement settings start from their defaults).
    /// </summary>
    public class LayoutEditorMovementPanelTests : OpenLayoutEditor
    {
        [Fact]
        public void ShortcutsTurnTheJointSetItsAppearanceAndShowTheSawCheckOnTheForm()
        {
            var panel = new MovementPanelViewModel(form);
            Joint joint = form.cutLayout.Joint;

            panel.RotateCCWCommand.Execute(null);
            panel.Rotate90CCWCommand.Execute(null);
            Assert.Equal(105, joint.RotateZ.Datum, 6);

            panel.CapCommand.Execute(null);
            Assert.Equal(MaterialOutlineLayout.Cap, (MaterialOutlineLayout)(joint.AppearanceLayout & 7));

            panel.SawCheckVisible = true;
            Assert.True(form.SawCheckVisible);

            panel.CollisionFlag = CollisionLevel.Cut;
            Assert.True(panel.CollisionErrorKerf);
            Assert.False(panel.CollisionSlabError);
        }

        [Fact]
        public void ANewPanelLeavesTheFormsPartArrowsAsSavedAndItsToggleTurnsThem()
        {
            var panel = new MovementPanelViewModel(form);
            Assert.Equal(panel.PartArrowVisible, form.ShowArrows);

            panel.TogglePartArrowCommand.Execute(null);
            Assert.Equal(panel.PartArrowVisible, form.ShowArrows);
        }

        [Fact]
        public void ThePanelListsTheSawOfItsOwnAssembly()
        {
            var panel = new MovementPanelViewModel(form);

            Assert.IsType<SawParameters>(Assert.Single(panel.Saws));
        }

        [Fact]
        public void TheTwoDTransformCommandFlipsAnOffsetsAutoFlagOnACopy()
        {
            var panel = new MovementPanelViewModel(form);
            var offset = new TransformData { TransformName = "first" };
            panel.LayoutOffsets.Add(offset);

            panel.Transform2DCommand.Execute(0);

            Assert.True(panel.LayoutOffsets[0].Auto2D);
            Assert.NotSame(offset, panel.LayoutOffsets[0]);
            Assert.Equal("first", panel.LayoutOffsets[0].TransformName);
            Assert.False(panel.Transform2DCommand.CanExecute("first"));
        }
    }
}
