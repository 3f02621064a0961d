using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// What the inventory count's export and the view model's synchronization read of the model:
    /// the screen message, the scanning resources, the count's photo, production targets and
    /// blocks, and the slabs of the counted view.
    /// </summary>
    public partial class LiveScanModel
    {
        private string _screenMessage;

        public string ScreenMessage
        {
            get => _screenMessage;
            set
            {
                var old = _screenMessage;
                _screenMessage = value;
                RaiseModelPropertyChanged(nameof(ScreenMessage), old, value);
            }
        }

        public ScanningResources ScanningResources { get; } = new ScanningResources();

        /// <summary>
        /// The photo of the counted rack, and its hash name when it has no path.
        /// </summary>
        public string PhotoImagePath { get; set; }
        public string PhotoImageHash { get; set; }

        /// <summary>
        /// When the production view was read.
        /// </summary>
        public DateTime ProductionViewTimeStamp { get; set; }

        public List<ProductionTarget> Targets { get; } = new List<ProductionTarget>();

        /// <summary>
        /// The blocks of the counted view.
        /// </summary>
        public List<BlockSummary> BlockComponents { get; } = new List<BlockSummary>();

        /// <summary>
        /// The changes of slabs the counted view held before the count (their old location is the view).
        /// </summary>
        public IEnumerable<SlabChangeViewModel> SlabsInView =>
            AllChanges.Where(c => c.WorkingView != null && string.Equals(c.OldLocation, c.WorkingView, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Writes the unknown, unexpected and block-issue slabs for IntelliCAD. Both IntelliCAD
        /// exports write one row a slab: barcode, location, length and width in whole inches.
        /// </summary>
        public void ExportIntelliCADCSV(SlabSyncList unknown, SlabSyncList notExpected, SlabSyncList blockIssues, string fileName, IProgress<double> progress)
        {
            WriteIntelliCADRows(new[] { unknown, notExpected, blockIssues }, fileName, progress);
        }

        public void ExportIntelliCADMacroCSV(SlabSyncList unknown, SlabSyncList notExpected, SlabSyncList blockIssues, string fileName, IProgress<double> progress)
        {
            WriteIntelliCADRows(new[] { unknown, notExpected, blockIssues }, fileName, progress);
        }

        private static void WriteIntelliCADRows(SlabSyncList[] lists, string fileName, IProgress<double> progress)
        {
            var rows = lists.Where(l => l != null).SelectMany(l => l).ToList();
            using (var writer = new StreamWriter(fileName))
            {
                writer.WriteLine("Barcode,Loc,Length,Width");
                for (int i = 0; i < rows.Count; i++)
                {
                    var slab = rows[i];
                    writer.WriteLine($"{slab.Barcode},{slab.NewLocation},{(int)Math.Round(slab.Slab.Length / GarviZo.Unit.Units.inchtomm)},{(int)Math.Round(slab.Slab.Width / GarviZo.Unit.Units.inchtomm)}");
                    progress?.Report((i + 1) / (double)rows.Count);
                }
            }
        }
    }
}
