using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using FenreLor;
using GarteLio;
using ServiceContracts;
using SSAdmin;
using TelneVex;
using Xunit;

namespace Desktop.Tests
{
    /// <summary>
    /// SSAdmin's upgrade steps: old calibrations become sets of the photostations calibrated with
    /// their camera, and a job item's layout file gives the layout kept in the database.
    /// </summary>
    public class SSAdminUpgradeTests
    {
        static object Call(Type type, string name, params object[] arguments)
        {
            try
            {
                return type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        static string UseDataFolder(string name)
        {
            string data = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(data, "Calibrations"));
            PublicSettings.SavedConnections = new List<GallevanDBDataContext.ConnectionParameters>();
            PublicSettings.CurrentConnection = new GallevanDBDataContext.ConnectionParameters { Server = "127.0.0.1", Catalog = "Slabs", SlabDataDir = data };
            return data;
        }

        static void DropDataFolder(string data)
        {
            PublicSettings.SavedConnections = null;
            PublicSettings.CurrentConnection = null;
            Directory.Delete(data, true);
        }

        [Fact]
        public void AnOldCalibrationIsCopiedIntoTheSetOfEachPhotostationOfTheNamedMachines()
        {
            string data = UseDataFolder("calibration-upgrade");
            try
            {
                string calibrations = Path.Combine(data, "Calibrations");
                File.WriteAllText(Path.Combine(calibrations, "Shop_2024_a_ortho_b_c_1.5"), "old");
                var saw = new MachinePhotostationMatch(Guid.NewGuid(), "Saw 1");
                saw.Photostations.AddRange(new[] { "North", "South" });
                var router = new MachinePhotostationMatch(Guid.NewGuid(), "Router");
                router.Photostations.Add("East");
                Directory.CreateDirectory(Path.Combine(calibrations, "Saw 1", "North"));
                File.WriteAllText(Path.Combine(calibrations, "Saw 1", "North", "stale"), "");
                var set = new CalibrationSetOld { Name = "Shop_2024_a_ortho_b_c_1.5", CameraType = "ortho", DepthInches = 1.5 };

                Call(typeof(UpgradeDatabaseCalibrations), "CreateCalibrationSetFromOldSet", new List<MachinePhotostationMatch> { saw, router }, new List<string> { "Saw 1" }, set, false);
                Assert.Equal("old", File.ReadAllText(Path.Combine(calibrations, "Saw 1", "South", set.Name)));
                Assert.True(File.Exists(Path.Combine(calibrations, "Saw 1", "North", "stale")));
                Assert.False(Directory.Exists(Path.Combine(calibrations, "Router")));

                Call(typeof(UpgradeDatabaseCalibrations), "CreateCalibrationSetFromOldSet", new List<MachinePhotostationMatch> { saw }, new List<string> { "Saw 1" }, set, true);
                Assert.Equal(new[] { Path.Combine(calibrations, "Saw 1", "North", set.Name) }, Directory.GetFiles(Path.Combine(calibrations, "Saw 1", "North")));
            }
            finally
            {
                DropDataFolder(data);
            }
        }

        [Fact]
        public void AJobItemsLayoutFileGivesItsRemnantsAndIsWrittenAgainWhole()
        {
            string data = UseDataFolder("layout-upgrade");
            try
            {
                string file = Path.Combine(data, "item.nest");
                using (var layout = new NestFile { DXFPath = "parts.dxf" })
                {
                    var slab = new NestSlab { Guid = Guid.NewGuid() };
                    var remnant = new NestContour { type = "Remnant" };
                    remnant.points.Add(new ContourPoint(10, 20));
                    remnant.points.Add(new ContourPoint(30, 40));
                    slab.ContourList.Add(new SlabNestContour(new List<ContourPoint> { new ContourPoint(0, 0), new ContourPoint(3000, 0) }));
                    slab.ContourList.Add(remnant);
                    layout.slabs.Add(slab);
                    Assert.True(layout.Save(PublicSettings.CurrentConnection.CreateFileHelper(), file, null, true));
                }

                using (var restored = (NestFile)Call(typeof(UpgradeDatabaseJobs), "RestoreLayout", file))
                {
                    var remnants = (List<NestContour>)Call(typeof(UpgradeDatabaseJobs), "LayoutRemnants", restored);
                    Assert.Equal(new[] { 30.0 }, remnants.ConvertAll(contour => contour.points[1].x));
                    File.WriteAllText(file, "");
                    Call(typeof(UpgradeDatabaseJobs), "UpgradeCompressPropertyFromNestFile", null, Guid.NewGuid(), file, restored);
                }
                using (var again = (NestFile)Call(typeof(UpgradeDatabaseJobs), "RestoreLayout", file))
                {
                    Assert.Equal("parts.dxf", again.DXFPath);
                    Assert.Single((List<NestContour>)Call(typeof(UpgradeDatabaseJobs), "LayoutRemnants", again));
                }
            }
            finally
            {
                DropDataFolder(data);
            }
        }
    }
}
