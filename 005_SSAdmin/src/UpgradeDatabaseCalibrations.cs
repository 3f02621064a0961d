/*
 * Upgrades old file-based data to the database's newer layout in separate steps that share one
 * progress counter and ShowProgress, which logs each status and shows it on an optional form. The
 * calibration step collects old calibration files by parsing their names. For each file, it
 * matches the photostations whose settings name the file's camera type to their machines,
 * inserting a MachineConfig row when a machine has none. It then copies the file into a folder per
 * machine and photostation. Both job steps walk every job item with its layout file: one saves
 * each existing file again, counting jobs, and the other writes the layout's remnants and its
 * layout arrangement into the database, counting items.
 */
using PelleVio;
using GarteLio;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SSAdmin
{
    public static class UpgradeDatabaseCalibrations
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public void Upgrade(MessageForm form) {
            // The old sets are the calibration files of the current connection's calibration folder,
            // named name_..._cameraType_..._depth (the parts CalibrationDepthForm reads).
            ServiceContracts.GallevanDBDataContext.ConnectionParameters connection = PublicSettings.CurrentConnection;
            // When there is no connection the folder is null, and Directory.Exists(null) is false,
            // so either case ends with the message.
            string folder = connection?.CreateFileHelper().GetCalibrationDir();
            if (connection == null || !Directory.Exists(folder)) {
                UpgradeDatabaseJobs.ShowProgress(form, "No calibrations to upgrade.");
                return;
            }
            List<CalibrationSetOld> oldSets = new List<CalibrationSetOld>();
            foreach (string file in Directory.GetFiles(folder)) {
                string[] nameParts = Path.GetFileName(file).Split('_');
                double depth;
                // Only names with at least seven parts and a number in the seventh are kept:
                // "a_b_c_Cam1_d_e_12.5" gives camera "Cam1" and depth 12.5. The invariant culture
                // makes the point the decimal separator whatever the machine's locale.
                if (nameParts.Length > 6 && double.TryParse(nameParts[6], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out depth)) {
                    oldSets.Add(new CalibrationSetOld { Name = Path.GetFileName(file), CameraType = nameParts[3], DepthInches = depth });
                }
            }
            // Each set goes to the photostations matched for its own camera; a new set is added to
            // what the photostation already has.
            using (SQLConnectionOpener conn = new SQLConnectionOpener(connection.ConnectionString)) {
                // Progress counts from 1: the second of five sets shows "Upgrading calibration 2
                // of 5: " followed by the file name.
                for (int i = 0; i < oldSets.Count; i++) {
                    UpgradeDatabaseJobs.ShowProgress(form, "Upgrading calibration " + (i + 1) + " of " + oldSets.Count + ": " + oldSets[i].Name);
                    // A fresh list per set keeps each set's matches to the photostations with its
                    // own camera.
                    List<MachinePhotostationMatch> matchList = new List<MachinePhotostationMatch>();
                    UpgradeMachinePhotostationMatchSet(conn, matchList, oldSets[i]);
                    // Every match found is passed by name, and clear is false, so folders already
                    // there keep their other files.
                    CreateCalibrationSetFromOldSet(matchList, matchList.Select(match => match.Name).ToList(), oldSets[i], false);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private MachinePhotostationMatch CreateMachinePhotostationMatchIfNeeded(SQLConnectionOpener conn, string name) {
            // Finds the machine by its ID text. ExecuteScalar gives null when no row matches, and
            // DBNull when the column is NULL; both lead to an insert.
            SqlCommand find = new SqlCommand("SELECT [MachineConfigID] FROM [MachineConfig] WHERE [ID] = @name", conn.SqlCon);
            find.Parameters.AddWithValue("@name", name);
            object found = find.ExecuteScalar();
            if (found != null && found != DBNull.Value) {
                // The existing machine keeps its GUID, so no second MachineConfig row is made for
                // it.
                return new MachinePhotostationMatch((Guid)found, name);
            }
            MachinePhotostationMatch match = new MachinePhotostationMatch(Guid.NewGuid(), name);
            // The new row takes a fresh GUID and an empty DXF configuration.
            SqlCommand insert = new SqlCommand("INSERT INTO [MachineConfig] ([MachineConfigID], [ID], [DXFConfig]) VALUES (@id, @name, '')", conn.SqlCon);
            insert.Parameters.AddWithValue("@id", match.MachineID);
            insert.Parameters.AddWithValue("@name", name);
            insert.ExecuteNonQuery();
            return match;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeMachinePhotostationMatchSet(SQLConnectionOpener conn, List<MachinePhotostationMatch> matchList, CalibrationSetOld oldCalibSet) {
            // The set was calibrated for the photostations whose camera is the set's camera type; each
            // is matched to the machine it belongs to.
            List<KeyValuePair<string, string>> stations = new List<KeyValuePair<string, string>>();
            // The inner join leaves out photostations with no MachineConfig row.
            SqlCommand command = new SqlCommand("SELECT [MachineConfig].[ID], [Photostations].[Name], [Photostations].[Settings] FROM [Photostations] JOIN [MachineConfig] ON [Photostations].[MachineConfigUID] = [MachineConfig].[MachineConfigID]", conn.SqlCon);
            using (SqlDataReader reader = command.ExecuteReader()) {
                while (reader.Read()) {
                    // A photostation with NULL settings has no camera to compare and is skipped.
                    if (reader.IsDBNull(2)) {
                        continue;
                    }
                    // TypeNameHandling.Auto lets type names stored in the JSON choose derived
                    // parameter types. JSON text "null" deserializes to null, which the next check
                    // skips.
                    GarteLio.GallevanDatabase.PhotostationParameters parameters = Newtonsoft.Json.JsonConvert.DeserializeObject<GarteLio.GallevanDatabase.PhotostationParameters>(reader.GetString(2), new Newtonsoft.Json.JsonSerializerSettings { TypeNameHandling = Newtonsoft.Json.TypeNameHandling.Auto });
                    if (parameters != null && parameters.Camera == oldCalibSet.CameraType) {
                        // Key is the machine's ID text and value the photostation name. Rows are
                        // gathered first so that no insert runs on the connection while this
                        // reader is open.
                        stations.Add(new KeyValuePair<string, string>(reader.GetString(0), reader.GetString(1)));
                    }
                }
            }
            foreach (KeyValuePair<string, string> station in stations) {
                // One match per machine, found by exact, case-sensitive name.
                MachinePhotostationMatch match = matchList.Find(m => m.Name == station.Key);
                if (match == null) {
                    match = CreateMachinePhotostationMatchIfNeeded(conn, station.Key);
                    matchList.Add(match);
                }
                // Two rows naming the same photostation for a machine give it only once.
                if (!match.Photostations.Contains(station.Value)) {
                    match.Photostations.Add(station.Value);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void CreateCalibrationSetFromOldSet(List<MachinePhotostationMatch> matchList, List<string> machineNames, CalibrationSetOld oldCalibrationSet, bool clear) {
            // The new set of a photostation is its folder in the calibration folder,
            // Calibrations/<machine>/<photostation>, holding a copy of each old calibration file
            // taken with its camera.
            string calibrationFolder;
            // The call sets calibrationFolder, the base of the per-machine folders, along with the
            // old file's path.
            string oldFile = oldCalibrationSet.GetCalibrationFile(PublicSettings.CurrentConnection.CreateFileHelper().GetCalibrationDir(), out calibrationFolder);
            foreach (MachinePhotostationMatch match in matchList.Where(m => machineNames.Contains(m.Name))) {
                foreach (string photostation in match.Photostations) {
                    string setFolder = Path.Combine(calibrationFolder, match.Name, photostation);
                    // With clear set, the folder's earlier contents are deleted first; Upgrade
                    // passes false.
                    if (clear && Directory.Exists(setFolder)) {
                        Directory.Delete(setFolder, true);
                    }
                    Directory.CreateDirectory(setFolder);
                    // Overwriting lets the step run again without failing on a copy that is
                    // already there.
                    File.Copy(oldFile, Path.Combine(setFolder, Path.GetFileName(oldFile)), true);
                }
            }
        }
    }
    /// <summary>
    /// One machine with the GUID of its MachineConfig row and the names of its photostations that
    /// receive a calibration set. The list is filled through the getter, since all setters are
    /// private.
    /// </summary>
    public class MachinePhotostationMatch {
        private string _name;
        private Guid _machineID;
        /// <summary>
        /// Starts empty, so Photostations is never null.
        /// </summary>
        private List<string> _photostations = new List<string>();

        public string Name {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _name; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { _name = value; }
        }

        public Guid MachineID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _machineID; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { _machineID = value; }
        }

        public List<string> Photostations {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _photostations; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { _photostations = value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MachinePhotostationMatch(Guid machineID, string machineName) {
            MachineID = machineID;
            Name = machineName;
        }
    }

    public static class UpgradeDatabaseJobs
    {
        /// <summary>
        /// How many items the running step has done, for its progress display.
        /// </summary>
        static int upgradeProgress;

        /// <summary>
        /// The remnants drawn on the layout's slabs (their contours other than the slab's own
        /// outline): the part of a layout the Layouts table keeps.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal List<NestContour> LayoutRemnants(TelneVex.NestFile nestFile) {
            // Flattens all slabs: two slabs, each with its outline and two remnants, give four
            // contours.
            return nestFile.slabs.SelectMany(slab => slab.ContourList).Where(contour => !contour.IsOuterContour).ToList();
        }

        /// <summary>
        /// The layout of a job item's nest file goes into the database as the job's layout
        /// arrangement naming the item (as the layout editor opens it) and the item's Layouts row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeMoveLayoutFromNestFile(System.Data.SqlClient.SqlConnection conn, Guid jobID, Guid itemID, TelneVex.NestFile nestFile) {
            // The arrangement row is added only when the item has none; an existing row, and its
            // UpdatedOn, are left as they are.
            SqlCommand arrangement = new SqlCommand("IF NOT EXISTS (SELECT * FROM [CTD_LayoutJobItems] WHERE [GX_ItemID] = @item) INSERT INTO [CTD_LayoutJobItems] ([GX_JobID], [GX_ItemID], [CreatedOn], [UpdatedOn]) VALUES (@job, @item, @now, @now)", conn);
            arrangement.Parameters.AddWithValue("@job", jobID);
            arrangement.Parameters.AddWithValue("@item", itemID);
            // One value fills both CreatedOn and UpdatedOn, so a new row's times are equal.
            arrangement.Parameters.AddWithValue("@now", DateTime.Now);
            arrangement.ExecuteNonQuery();
            // Updates the row if it exists and inserts it otherwise, so running the step again
            // replaces PartialJSON instead of adding a row.
            SqlCommand layout = new SqlCommand("IF EXISTS (SELECT * FROM [Layouts] WHERE [UDID] = @item) UPDATE [Layouts] SET [PartialJSON] = @json WHERE [UDID] = @item ELSE INSERT INTO [Layouts] ([UDID], [PartialJSON]) VALUES (@item, @json)", conn);
            layout.Parameters.AddWithValue("@item", itemID);
            layout.Parameters.AddWithValue("@json", GarteLio.Database.ProductionRemnantListAsJSON(LayoutRemnants(nestFile)));
            layout.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes the nest file again in the form NestFile.Save gives (a zip, its property part and
        /// the file's own settings beside it), in place of the item's layout file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeCompressPropertyFromNestFile(System.Data.SqlClient.SqlConnection conn, Guid jobID, string layoutFile, TelneVex.NestFile nestFile) {
            // A failed save is only logged; the caller goes on to the next item.
            if (!nestFile.Save(PublicSettings.CurrentConnection.CreateFileHelper(), layoutFile, null, true)) {
                ServiceContracts.GallevanDBUpgrade.SetUpgradeStatus("The layout of job " + jobID + " could not be written: " + layoutFile);
            }
        }

        /// <summary>
        /// Shows a step's progress on its message form, when it has one, and keeps it in the
        /// upgrade's status log.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static internal void ShowProgress(MessageForm statusForm, string status) {
            // The status is logged even when there is no form.
            ServiceContracts.GallevanDBUpgrade.SetUpgradeStatus(status);
            if (statusForm != null) {
                statusForm.Text = status;
                // The steps run on the UI thread, so DoEvents lets the form repaint between items.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Each job item with a layout file in its folder of the job, with that file; the item's
        /// job is set so its folder can be found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private IEnumerable<KeyValuePair<GarteLio.GallevanDatabase.JobItem, string>> JobItemLayoutFiles(ServiceContracts.GallevanDBDataContext database) {
            // ToList reads all items before the loop, so each item's Jobs query runs with no item
            // query still open. Single throws if an item's job is missing or appears twice. Items
            // are produced one at a time as the caller enumerates.
            foreach (GarteLio.GallevanDatabase.JobItem item in database.JobItems.ToList()) {
                item.Job = database.Jobs.Single(job => job.JobID == item.JobUID);
                yield return new KeyValuePair<GarteLio.GallevanDatabase.JobItem, string>(item, TelneVex.TelneVexForm.JobLayoutFile(database, item));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private TelneVex.NestFile RestoreLayout(string layoutFile) {
            TelneVex.NestFile nestFile = new TelneVex.NestFile();
            using (FileStream stream = File.OpenRead(layoutFile)) {
                // The stream is closed once Restore returns; the caller owns and disposes the
                // returned NestFile.
                nestFile.Restore(stream, null, null, false, false, null);
            }
            return nestFile;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private int GetJobItemCount(System.Data.SqlClient.SqlConnection conn) {
            // Counted anew on each call, so each progress line queries the table again.
            return (int)new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM [JobItems]", conn).ExecuteScalar();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private int GetJobCount(System.Data.SqlClient.SqlConnection conn) {
            return (int)new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM [Jobs]", conn).ExecuteScalar();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private int GetJobItemsWithNestFileIDCount(System.Data.SqlClient.SqlConnection conn, Guid nestFileID) {
            // Counts the job items that share one nest file ID.
            SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM [JobItems] WHERE [NestFileID] = @nestFileID", conn);
            command.Parameters.AddWithValue("@nestFileID", nestFileID);
            return (int)command.ExecuteScalar();
        }

        /// <summary>
        /// The layouts moved so far, of all job items.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeProgressUpdate(MessageForm statusForm, System.Data.SqlClient.SqlConnection conn) {
            // After three of ten items: "Moving layouts into the database: 3 of 10".
            ShowProgress(statusForm, "Moving layouts into the database: " + upgradeProgress + " of " + GetJobItemCount(conn));
        }

        /// <summary>
        /// The jobs compressed so far, of all jobs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeJobmitProgressUpdate(MessageForm statusForm, System.Data.SqlClient.SqlConnection conn) {
            // After two of seven jobs: "Compressing jobs: 2 of 7".
            ShowProgress(statusForm, "Compressing jobs: " + upgradeProgress + " of " + GetJobCount(conn));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        static public void UpgradeToCompressed(MessageForm statusForm) {
            // A job is compressed once all its items' layout files are written again.
            string connectionString = PublicSettings.CurrentConnection.ConnectionString;
            using (ServiceContracts.GallevanDBDataContext database = new ServiceContracts.GallevanDBDataContext(connectionString))
            using (SQLConnectionOpener opener = new SQLConnectionOpener(connectionString)) {
                // The counter is shared by every step, so each step resets it first.
                upgradeProgress = 0;
                // GroupBy reads the whole sequence before the first group, so every item's layout
                // file path is found before any file is saved again. The group key is the item's
                // job.
                foreach (IGrouping<Guid, KeyValuePair<GarteLio.GallevanDatabase.JobItem, string>> job in JobItemLayoutFiles(database).GroupBy(item => item.Key.JobUID)) {
                    foreach (KeyValuePair<GarteLio.GallevanDatabase.JobItem, string> item in job) {
                        // An item without a file is skipped, but its job is still counted.
                        if (!File.Exists(item.Value)) {
                            continue;
                        }
                        // Each nest file is disposed as soon as it has been saved.
                        using (TelneVex.NestFile nestFile = RestoreLayout(item.Value)) {
                            UpgradeCompressPropertyFromNestFile(opener.SqlCon, job.Key, item.Value, nestFile);
                        }
                    }
                    // Counted once per job, after all of its items.
                    upgradeProgress++;
                    UpgradeJobmitProgressUpdate(statusForm, opener.SqlCon);
                }
            }
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        static public void UpgradeMoveLayoutsToDatabase(MessageForm statusForm) {
            string connectionString = PublicSettings.CurrentConnection.ConnectionString;
            using (ServiceContracts.GallevanDBDataContext database = new ServiceContracts.GallevanDBDataContext(connectionString))
            using (SQLConnectionOpener opener = new SQLConnectionOpener(connectionString)) {
                upgradeProgress = 0;
                // Items are handled as the iterator yields them, one job lookup each.
                foreach (KeyValuePair<GarteLio.GallevanDatabase.JobItem, string> item in JobItemLayoutFiles(database)) {
                    if (File.Exists(item.Value)) {
                        using (TelneVex.NestFile nestFile = RestoreLayout(item.Value)) {
                            UpgradeMoveLayoutFromNestFile(opener.SqlCon, item.Key.JobUID, item.Key.JobItemID, nestFile);
                        }
                    }
                    // Items without a file count too, so a run over ten items ends at "10 of 10"
                    // even if four had no file.
                    upgradeProgress++;
                    UpgradeProgressUpdate(statusForm, opener.SqlCon);
                }
            }
        }
    }
}
