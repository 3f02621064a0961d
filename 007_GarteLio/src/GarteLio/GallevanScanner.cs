/*
 * Keeps static, process-wide scanner state: a shared error map, the current sync report, the live
 * scan instance and a report-closed event whose handlers build up in one delegate field. Sync sets
 * the application state to AppState.State.Ready_ whatever its arguments. UpdateScanSlabs,
 * HasViewColumns, SQLViewExists and IsDatabaseReady return true for any input.
 */
using TelbeRo;
using Gallevan;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Windows;

namespace GarteLio
{
    public static partial class GallevanScanner
    {
        /// <summary>
        /// One dictionary serves the whole process, and Errors hands out this same instance, so
        /// callers share its entries and can change them.
        /// </summary>
        static Dictionary<string, string> _errors = new Dictionary<string, string>();
        public static Dictionary<string, string> Errors { get { return _errors; } }
        public static Gallevan.SyncReport2 Report;
        /// <summary>
        /// Backing delegate for OnReportClosed; it stays null until a handler is added.
        /// </summary>
        static ReportClosedHandler _reportClosed;

        static bool IsDatabaseReady(ServiceContracts.GallevanDBDataContext database)
        { return true; }

        public static event ReportClosedHandler OnReportClosed
        {
            add { _reportClosed += value; }
            remove { _reportClosed -= value; }
        }

        static void RaiseReportClosed()
        {

        }

        /// <summary>
        /// scanner and isFile are optional and default to null and false.
        /// </summary>
        public static void Sync(ServiceContracts.GallevanDBDataContext database, string source, bool readHeaders, ZENTAREN.BluetoothScanner scanner = null, bool isFile = false)
        {
            AppState.SetState(AppState.State.Ready_);
        }

        public static void LiveScan()
        {
            
        }
        static void reportClosed()
        {

        }
        public static void CloseLiveScan()
        {

        }
        static void rs_Close()
        {

        }
        static bool HasViewColumns(ServiceContracts.GallevanDBDataContext database, string view, List<string> columns)
        { return true; }

        /// <summary>
        /// Public static field, so any code can replace the live scan instance that all callers
        /// see.
        /// </summary>
        public static ObtaNor.LiveScan.LiveScan liveScan;

        public static bool UpdateScanSlabs(ServiceContracts.GallevanDBDataContext database, List<GarteLio.ViewModels.SlabSyncViewModel> changes, string view)
        {
            return true;
        }
        static void ApplyLocationChanges(ServiceContracts.GallevanDBDataContext database, List<GarteLio.ViewModels.SlabSyncViewModel> changes, string view)
        { }
        static void HandleMissingSlabs(ServiceContracts.GallevanDBDataContext database, List<GarteLio.ViewModels.SlabSyncViewModel> changes, string view)
        { }
        static void CreateUnknownSlabs(ServiceContracts.GallevanDBDataContext database, List<GarteLio.ViewModels.SlabSyncViewModel> changes)
        { }
        static void ApplyTributesChanges(List<GarteLio.ViewModels.SlabSyncViewModel> changes)
        { }
        static bool SQLViewExists(ServiceContracts.GallevanDBDataContext database, string view, DateTime timestamp)
        { return true; }

    }
}
