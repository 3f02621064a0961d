using System;
using System.Collections.Generic;
using System.ComponentModel;
using FENDETOSecurity;
using Gallevan;
using GarteLio;
using GarviZo;
using GarviZo.Unit;
using PririRen;
using TelneVex;
using Xunit;
using static Desktop.Tests.TestShapes;

namespace Desktop.Tests
{
    /// <summary>
    /// The layout editor's side panels (remnant, joint, movement, seam), opened behind the refused
    /// dongle beside the editor form.
    /// </summary>
    public class LayoutEditorPanelTests : OpenLayoutEditor
    {
        [Fact]
        public void ARemnantIsSavedAsItsOutlinePointsAndTheSlabOutlineIsNotARemnant()
        {
            var outline = new SlabNestContour(new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(0, 0), new FenreLor.ContourPoint(3000, 0) });
            var remnant = new NestContour { points = new List<FenreLor.ContourPoint> { new FenreLor.ContourPoint(10, 20), new FenreLor.ContourPoint(30, 40) } };
            Assert.True(outline.IsOuterContour);
            Assert.False(remnant.IsOuterContour);

            string json = GarteLio.Database.ProductionRemnantListAsJSON(new List<NestContour> { remnant });
            Assert.Contains("\"x\":30.0", json);
            Assert.Contains("\"y\":40.0", json);
        }
        [Fact]
        public void TheJointPanelModelShowsAndEditsTheJointOffsetsTurnsAndStyle()
        {
            var joint = new Joint();
            var model = new JointPropertiesViewModel();
            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.Equal(0, (double)(Millimeter)model.MoveX, 6);

            model.Joint = joint;
            model.MoveX = new Measurement(new Inch(1));
            Assert.Equal(25.4, (double)joint.MoveX, 6);
            model.RotateZ = new Measurement(new Degree(90));
            Assert.Equal(90, joint.RotateZ.DoubleValue, 6);
            model.Style = JointType.Miter;
            Assert.Equal(JointType.Miter, joint.Style);

            joint.MoveY = new Millimeter(5);
            Assert.Contains("MoveY", changed);
            Assert.Equal(5, (double)(Millimeter)model.MoveY, 6);

            model.FlipJoint.Execute(null);
            Assert.Equal(0, (double)joint.MoveX, 6);
        }

        [Fact]
        public void TheContourTreeNestsFindsAndDeletesContoursAndReportsCollisions()
        {
            var tree = new ContourTree();
            NestContour a = Part(0, 0, 100, 100), b = Part(50, 50, 150, 150), hole = Part(10, 10, 20, 20);
            a.UniqueID = 1; b.UniqueID = 2; hole.UniqueID = 3;
            a.Crossing = b.Crossing = CrossingType.Uncrossable;
            Assert.True(tree.AddContour(a, 0));
            Assert.True(tree.AddContour(b, 0));
            Assert.True(tree.AddContour(hole, a.UniqueID));
            Assert.False(tree.AddContour(Part(0, 0, 1, 1), 987654));

            Assert.Same(a, tree.FindParent(hole.UniqueID));
            Assert.Equal(new List<int> { hole.UniqueID }, tree.GetIDsOfChildren(a.UniqueID));
            // a plain sibling is not reported; one with contours nested in it is (the tree's rule)
            Assert.False(tree.HasCollision(a));
            b.Children.Add(Part(60, 60, 70, 70));
            Assert.True(tree.HasCollision(a));
            List<int> colliders = tree.HasCollision(a, new List<Marker>(), false, true, out CollisionLevel level);
            Assert.Equal(new List<int> { b.UniqueID }, colliders);
            Assert.NotEqual(CollisionLevel.None, level);

            Assert.True(tree.DeleteContour(b.UniqueID));
            Assert.False(tree.HasCollision(a));
            Assert.Null(tree.FindContour(b.UniqueID));
        }
        [Fact]
        public void ATreeAdditionIsUndoneAndRedoneThroughItsTransaction()
        {
            var tree = new ContourTree();
            NestContour part = Part(0, 0, 10, 10);
            part.UniqueID = 7;
            var changes = new CalvoTia.CompositeStateChange();
            tree.StartTransaction(changes);
            tree.AddContour(part, 0);
            tree.EndTransaction();
            Assert.Equal(1, changes.Count);

            CalvoTia.AbstractStateChange change = changes[0];
            Assert.True(tree.Revert(change));
            Assert.Null(tree.FindContour(7));
            Assert.True(tree.Repeat(ref change));
            Assert.Same(part, tree.FindContour(7).nestContour);
        }

        [Fact]
        public void SnapSupportStepsOnlyThroughTheSelectedContoursAndResetsToTheFirst()
        {
            var snap = new SnapSupport(new FenreLor.PickList(), new ContourTree());
            snap.SnappedIndex = 1;
            Assert.Equal(0, snap.SnappedIndex);
            snap.SetSelectedContours(new List<NestContour> { Part(0, 0, 1, 1), Part(2, 2, 3, 3) });
            snap.SnappedIndex = 1;
            Assert.Equal(1, snap.SnappedIndex);
            snap.SnappedIndex = 2;
            Assert.Equal(1, snap.SnappedIndex);
            var model = new JointPropertiesViewModel { Snap = snap };
            var changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            snap.ResetSnap();
            Assert.Contains("SnapTolerance", changed);
            Assert.Equal(0, snap.SnappedIndex);
            Assert.False(snap.SnapValid);
        }
        [Fact]
        public void MovementSettingsStartFromDefaultsAndTakeTheSawListBack()
        {
            var manager = new MovementSettingsManager(new ServiceContracts.GallevanDBDataContext("Data Source=none"), "tester");
            MovementSettings settings = manager.LoadSettings();
            Assert.Single(settings.Saws);
            Assert.Equal(0, settings.SelectedSawIndex);
            Assert.Equal(-1, settings.SelectedTransformIndex);

            BindingList<SawParameters> saws = manager.GetSawsBindingList(settings);
            saws.Add(SawParameters.CreateNestSaw());
            manager.UpdateSawsFromBindingList(settings, saws);
            Assert.Equal(2, settings.Saws.Count);
            manager.UpdateSawsFromBindingList(settings, new BindingList<SawParameters>());
            Assert.Single(settings.Saws);
            // no database answers here: the settings cannot be stored
            Assert.False(manager.SaveSettings(settings));
        }
    }
}
