using PelleVio;
using GarteLio;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SSAdmin
{
    /// <summary>
    /// One-time conversion of CalibrationSetOld data into machine and photostation matches with new
    /// calibration sets; progress is reported through the passed MessageForm.
    /// </summary>
    public static class UpgradeDatabaseCalibrations
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static public void Upgrade(MessageForm form) {
        }
        /// <summary>
        /// Returns the match for the named machine, creating it only if none exists yet, so
        /// repeated calls do not add duplicates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private MachinePhotostationMatch CreateMachinePhotostationMatchIfNeeded(SQLConnectionOpener conn, string name) {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeMachinePhotostationMatchSet(SQLConnectionOpener conn, List<MachinePhotostationMatch> matchList, CalibrationSetOld oldCalibSet) {
        }

        /// <summary>
        /// The clear flag chooses whether existing content is removed before the old set is copied
        /// in.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void CreateCalibrationSetFromOldSet(List<MachinePhotostationMatch> matchList, List<string> machineNames, CalibrationSetOld oldCalibrationSet, bool clear) {
        }
    }
    /// <summary>
    /// Links one machine, by ID and name, to the photostations calibrated for it.
    /// </summary>
    public class MachinePhotostationMatch {
        private string _name;
        private Guid _machineID;
        /// <summary>
        /// Initialised at declaration so the list is never null, even before any photostation is
        /// added.
        /// </summary>
        private List<string> _photostations = new List<string>();

        /// <summary>
        /// The private setters mean name and ID can only be set from inside the class.
        /// </summary>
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

        /// <summary>
        /// Callers can still add to or remove from the returned list even though its setter is
        /// private.
        /// </summary>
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

    /// <summary>
    /// Moves job data out of nest files and into the database, reporting progress on a MessageForm.
    /// </summary>
    public static class UpgradeDatabaseJobs
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeMoveLayoutFromNestFile(System.Data.SqlClient.SqlConnection conn, Guid jobID, TelneVex.NestFile nestFile) {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeCompressPropertyFromNestFile(System.Data.SqlClient.SqlConnection conn, Guid jobID, TelneVex.NestFile nestFile) {
        }

        /// <summary>
        /// The count helpers provide totals for the progress display; an empty database gives 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private int GetJobItemCount(System.Data.SqlClient.SqlConnection conn) {
            return (int)new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM [JobItems]", conn).ExecuteScalar();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private int GetJobCount(System.Data.SqlClient.SqlConnection conn) {
            return (int)new System.Data.SqlClient.SqlCommand("SELECT COUNT(*) FROM [Jobs]", conn).ExecuteScalar();
        }

        /// <summary>
        /// Counts the job items that point to one nest file, so shared nest files can be
        /// recognised.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private int GetJobItemsWithNestFileIDCount(System.Data.SqlClient.SqlConnection conn, Guid nestFileID) {
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeProgressUpdate(MessageForm statusForm, System.Data.SqlClient.SqlConnection conn) {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static private void UpgradeJobmitProgressUpdate(MessageForm statusForm, System.Data.SqlClient.SqlConnection conn) {
        }

        /// <summary>
        /// CA2100 is suppressed because SQL command text is built in code here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        static public void UpgradeToCompressed(MessageForm statusForm) {
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        static public void UpgradeMoveLayoutsToDatabase(MessageForm statusForm) {
        }
    }
}
