using System;
using System.IO;
using System.Linq;
using System.Threading;
using GalviNia;
using GarteLio;
using Xunit;

namespace Desktop.Tests
{
    public class NetworkCameraModelTests
    {
        [Fact]
        public void ACameraAddedTwiceIsChosenAndSavedOnceAndComesBackInANewModel()
        {
            // TestSettings points the settings folder at a temporary one for the whole test run.
            string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteLio", "NetworkCameras.xml");
            try
            {
                var model = new NetworkCameraModel();
                Assert.Empty(model.Cameras);

                model.AddCameraCommand.Execute(new NetworkCamera { GID = "cam-1", IPAddress = "10.0.0.7:8080" });
                Assert.True(SpinWait.SpinUntil(SavedOne, 5000));
                var again = new NetworkCamera { GID = "cam-1", IPAddress = "10.0.0.7:8080" };
                File.Delete(saved);
                model.AddCameraCommand.Execute(again);
                Assert.True(SpinWait.SpinUntil(SavedOne, 5000));

                Assert.True(again.IsChecked);
                Assert.Equal(1, model.Cameras.Count);
                Assert.Equal(new[] { "cam-1" }, new NetworkCameraModel().Cameras.Select(camera => camera.GID));
            }
            finally
            {
                File.Delete(saved);
            }
        }

        [Fact]
        public void ACameraRemovedAndAddedAgainIsShownAndChosenAgain()
        {
            string saved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GarteLio", "NetworkCameras.xml");
            try
            {
                var model = new NetworkCameraModel();
                model.AddCameraCommand.Execute(new NetworkCamera { GID = "cam-2", IPAddress = "10.0.0.8:8080" });
                Assert.True(SpinWait.SpinUntil(SavedOne, 5000));
                model.RemoveCameraCommand.Execute(null);
                File.Delete(saved);
                model.AddCameraCommand.Execute(new NetworkCamera { GID = "cam-2", IPAddress = "10.0.0.8:8080" });
                Assert.True(SpinWait.SpinUntil(SavedOne, 5000));

                var camera = Assert.Single(model.Cameras);
                Assert.True(camera.IsVisible && camera.IsChecked);
            }
            finally
            {
                File.Delete(saved);
            }
        }

        /// <summary>The background save has written one camera (a file being written reads as not yet saved).</summary>
        private static bool SavedOne()
        {
            try
            {
                return NetworkCamera.RestoreSavedCameras().Count == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
