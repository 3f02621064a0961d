/*
 * Writes a scan reconciliation to disk, either as an export file or as an HTML print page. Export
 * builds a file name from the selected block, a timestamp and an issues marker, and shows a save
 * dialog. It then writes an Excel sheet or CSV, or passes the slab lists to the model's IntelliCAD
 * exports. Print builds a similar name and fills placeholders in an HTML template with counts and
 * slab tables. All five slab lists are read live from the synchronize view model, so each output
 * reflects its state at the moment of the call. The constructor subscribes to the model's property
 * notices, and Dispose detaches that handler.
 */
using Microsoft.Win32;
using OfficeOpenXml;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;

namespace ObtaNor.LiveScan
{
    public partial class ExportViewModel : BindableBase, IDisposable
    {
        #region Private Fields
        /// <summary>
        /// These are set only by the three-argument constructor. The exports, print and counts read
        /// them without checks.
        /// </summary>
        private LiveScanModel model;
        private SynchronizeViewModel synchronizeViewModel;
        private Dispatcher dispatcher;

        private DelegateCommand exportCommand;
        private DelegateCommand printCommand;
        #endregion

        #region Public Properties
        public DelegateCommand ExportCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return exportCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                exportCommand = value;
            }
        }

        public DelegateCommand PrintCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return printCommand; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                printCommand = value;
            }
        }
        #endregion

        /// <summary>
        /// This is the constant Focus.Export. Export therefore always names the file with the
        /// (Gallevan) suffix and writes it through ExportXLSX.
        /// </summary>
        public Focus FocusedPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Focus.Export; }
        }

        /// <summary>
        /// Each of these pass-throughs returns the synchronize view model's current list, so the
        /// counts here follow its reclassification with no caching.
        /// </summary>
        public SlabSyncList NoChangeSlabs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return synchronizeViewModel.NoChangeSlabs; }
        }

        public SlabSyncList LocationChangedSlabs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return synchronizeViewModel.LocationChangedSlabs; }
        }

        public SlabSyncList NotScanned
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return synchronizeViewModel.NotScanned; }
        }

        public SlabSyncList NotExpected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return synchronizeViewModel.NotExpected; }
        }

        public SlabSyncList UnknownSlabs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return synchronizeViewModel.UnknownSlabs; }
        }

        /// <summary>
        /// SlabsInView is enumerated again on every read.
        /// </summary>
        public int TotalSlabsInView
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.model.SlabsInView.Count(); }
        }

        /// <summary>
        /// Counts the slabs the scan found in any category. NotScanned is left out because those
        /// slabs were expected but not seen. For example, 10 unchanged, 2 moved, 1 not expected and
        /// 3 unknown give 16.
        /// </summary>
        public int TotalScanned
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.NoChangeSlabs.Count + this.LocationChangedSlabs.Count + this.NotExpected.Count + UnknownSlabs.Count; }
        }

        #region Constructor
        /// <summary>
        /// Leaves model, synchronizeViewModel and dispatcher null and builds no commands. Dispose
        /// checks for this case; the other members read the fields directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExportViewModel()
        {
        }

        /// <summary>
        /// The handler is attached before the fields are assigned. This ordering is harmless
        /// because the handler's case label is a compile-time constant and it reads only
        /// dispatcher.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExportViewModel(LiveScanModel model, SynchronizeViewModel synchronizeViewModel, Dispatcher dispatcher)
        {
            // Build commands
            ExportCommand = new DelegateCommand(Export);
            PrintCommand = new DelegateCommand(Print);

            // Setup event subscriptions
            model.ModelPropertyChanged += OnModelPropertyChanged;

            // Assign reference
            this.model = model;
            this.synchronizeViewModel = synchronizeViewModel;
            this.dispatcher = dispatcher;
        }
        #endregion

        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnModelPropertyChanged(ModelPropertyChangedEvent eventArgs)
        {
            // Check what property changed
            switch (eventArgs.PropertyName)
            {
                // nameof(model.Username) is the constant "Username" and does not read the field.
                // Every other property name falls to the default case and is ignored.
                case nameof(model.Username):
                    // Username changed, refresh the focused page
                    dispatcher.Invoke(delegate ()
                    {
                        // FocusedPage's value does not change here. Raising the notice makes
                        // bindings read it again on the UI thread, and Invoke blocks the caller
                        // until that is done.
                        RaisePropertyChanged(nameof(FocusedPage));
                    });
                    break;
                default:
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Export()
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            // A new DateTimeFormatInfo uses invariant patterns. With "-" as the separator, the
            // general date format writes dashes instead of slashes. The later Replace turns the
            // time's colons into underscores, because Windows file names cannot hold colons.
            DateTimeFormatInfo dtfi = new DateTimeFormatInfo();
            dtfi.DateSeparator = "-";
            if (this.synchronizeViewModel.SelectedBlock != null)
            {
                // PadLeft gives three digits, so block 7 becomes "Blk 007". A selected block
                // numbered zero or less leaves FileName empty, and the name then starts with the
                // suffixes below.
                if(this.synchronizeViewModel.SelectedBlock.SelectedBlock > 0)
                {
                    saveDialog.FileName = "_" + this.synchronizeViewModel.SelectedBlock.Type + "_By_" +  String.Format(dtfi, "Blk {0} {1}",
                                                                    this.synchronizeViewModel.SelectedBlock.SelectedBlock.ToString().PadLeft(3, '0'),
                                                                    DateTime.Now).Replace(":", "_");
                }
            }
            else
            {
                saveDialog.FileName = "_Export_By_" + String.Format(dtfi, "{0}", DateTime.Now).Replace(":", "_");
            }
            // Check if NoChangeSlabs and LocationChangedSlabs counts are 0
            if (this.NoChangeSlabs.Count == 0 && this.LocationChangedSlabs.Count == 0 && (this.NotScanned.Count > 0 || this.NotExpected.Count > 0 || this.UnknownSlabs.Count > 0))
            {
                saveDialog.FileName += "_Issues";
            }

            // Use a switch statement to determine the operation based on the FocusedPage
            switch (FocusedPage)
            {
                case Focus.Export:
                    saveDialog.FileName += "(Gallevan)";
                    saveDialog.Filter = "Excel|.xlsx";
                    break;

                case Focus.ExportTalvalorCSV:
                    saveDialog.FileName += "(Talvalor)";
                    saveDialog.Filter = "CSV|.csv";
                    break;

                case Focus.ExportIntelliCADCSV:
                    saveDialog.FileName += "(IntelliCAD)";
                    break;

                case Focus.ExportIntelliCADMacroCSV:
                    saveDialog.FileName += "(AOInventoryCounter)";
                    break;

                case Focus.ExportEagleXML:
                    saveDialog.FileName += "(Eagle)";

                    // Under normal circumstances this should never occur
                    saveDialog.Filter = "EagleXML|.xml";
                    break;

                case Focus.ExportEagleCSV:
                    saveDialog.FileName += "(Eagle)";
                    saveDialog.Filter = "CSV|.csv";
                    break;

                case Focus.ExportGMA:
                    saveDialog.FileName += "(GMA)";
                    saveDialog.Filter = "Text Files .txt|*.txt";
                    break;

                // An unlisted focus throws before any dialog is shown.
                default:
                    throw new NotSupportedException($"The specified focus '{FocusedPage}' is not supported.");
            }

            // ShowDialog returns false or null when the user cancels, and then nothing is written.
            var res = saveDialog.ShowDialog();
            if (res.HasValue && res.Value)
            {
                // This second switch picks the writer. GMA reuses ExportCSV. The two IntelliCAD
                // cases hand the unknown, not-expected and block-issue lists to the model, with a
                // null final argument.
                switch (FocusedPage)
                {
                    case Focus.Export:
                        ExportXLSX(saveDialog.FileName);
                        break;
                    case Focus.ExportTalvalorCSV:
                        ExportCSV(saveDialog.FileName);
                        break;
                    case Focus.ExportIntelliCADCSV:
                        model.ExportIntelliCADCSV(synchronizeViewModel.UnknownSlabs,synchronizeViewModel.NotExpected,synchronizeViewModel.BlockIssues, saveDialog.FileName, null);
                        break;
                    case Focus.ExportIntelliCADMacroCSV:
                        model.ExportIntelliCADMacroCSV(synchronizeViewModel.UnknownSlabs, synchronizeViewModel.NotExpected, synchronizeViewModel.BlockIssues, saveDialog.FileName, null);
                        break;
                    case Focus.ExportEagleXML:
                        break;
                    case Focus.ExportEagleCSV:
                        break;
                    case Focus.ExportGMA:
                        ExportCSV(saveDialog.FileName);
                        break;
                    default:
                        throw new NotSupportedException($"The specified focus '{FocusedPage}' is not supported.");
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Print()
        {
            // Unlike Export, the name here is formatted with the current culture and includes the
            // model's username.
            SaveFileDialog saveDialog = new SaveFileDialog();
            if (this.synchronizeViewModel.SelectedBlock != null)
            {
                if(this.synchronizeViewModel.SelectedBlock.SelectedBlock > 0)
                {
                    saveDialog.FileName = "_" + this.synchronizeViewModel.SelectedBlock.Type + "_" +
                                                    String.Format("Blk {0} - {1} - {2}",
                                                    this.synchronizeViewModel.SelectedBlock.SelectedBlock.ToString().PadLeft(3, '0'),
                                                    model.Username,
                                                    DateTime.Now).Replace(":", "_");
                }
            }
            else
            {
                saveDialog.FileName = "_Export_By_" +  String.Format("{0} - {1}", model.Username, DateTime.Now).Replace(":", "_");
            }
            // Check if NoChangeSlabs and LocationChangedSlabs counts are 0
            if (this.NoChangeSlabs.Count == 0 && this.LocationChangedSlabs.Count == 0 && (this.NotScanned.Count > 0 || this.NotExpected.Count > 0 || this.UnknownSlabs.Count > 0))
            {
                saveDialog.FileName += "_Issues";
            }
            // The suffix and the .txt filter apply to the dialog only.
            saveDialog.FileName += " Inventory Count";
            saveDialog.Filter = "Text Files .txt|*.txt";

            var res = saveDialog.ShowDialog();
            if (res.HasValue && res.Value)
            {
                // The page is written to the dialog's path with ".html" appended, so a returned
                // "Report.txt" becomes "Report.txt.html".
                ExportPrintPage(saveDialog.FileName + ".html");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportPrintPage(string path)
        {
            // Check if the output file does not exist and if not, copy from the current installation
            if (!File.Exists(Properties.Settings.Default.PrintTemplate))
            {
                // Copy files from the current installation
                File.Copy(Properties.Settings.Default.BaseDirectory + @"\SlabReconciliationTemplate.html", Properties.Settings.Default.PrintTemplate, true);
            }
            // Load the file
            using (StreamReader fileReader = new StreamReader(Properties.Settings.Default.PrintTemplate))
            {
                // Every placeholder below is a plain string replacement that changes all of its
                // occurrences. A placeholder absent from the template leaves the text unchanged.
                string fileOutput = fileReader.ReadToEnd();

                // Replace all the needed strings
                // Without a selected block the page names none.
                fileOutput = fileOutput.Replace("[Block]", this.synchronizeViewModel.SelectedBlock?.SelectedBlock.ToString() ?? "");
                // The page uses the UserName setting, while Print's file name uses model.Username.
                fileOutput = fileOutput.Replace("[UserName]", Properties.Settings.Default.UserName);
                // The page refers to the photo only by file name. An empty photo path falls back
                // to noizpic.jpg.
                if(string.IsNullOrWhiteSpace(this.model.PhotoImagePath))
                {
                    fileOutput = fileOutput.Replace("[PhotoRelativePath]", "noizpic.jpg");
                }
                else
                {
                    var photoPath = Path.GetFileName(this.model.PhotoImagePath);
                    // GetFileName returns an empty string for a path that ends in a directory
                    // separator. In that case the file-name part of PhotoImageHash is used
                    // instead.
                    if(string.IsNullOrWhiteSpace(photoPath))
                    {
                        photoPath = Path.GetFileName(this.model.PhotoImageHash);
                    }
                    fileOutput = fileOutput.Replace("[PhotoRelativePath]", photoPath);
                }
                fileOutput = fileOutput.Replace("[ScanDate]", this.model.ProductionViewTimeStamp.ToString());
                // Only the first target's Time is shown. A null or empty target list blanks the
                // placeholder.
                if(this.model.Targets != null && this.model.Targets.Count > 0)
                {
                    fileOutput = fileOutput.Replace("[ProductionTime]", this.model.Targets[0].Time.ToString());
                }
                else
                {
                    fileOutput = fileOutput.Replace("[ProductionTime]", "");
                }
                fileOutput = fileOutput.Replace("[TotalInView]", this.TotalSlabsInView.ToString());
                fileOutput = fileOutput.Replace("[TotalScanned]", this.TotalScanned.ToString());

                fileOutput = fileOutput.Replace("[NoChangeCount]", this.NoChangeSlabs.Count.ToString());
                fileOutput = fileOutput.Replace("[LocationChangedCount]", this.LocationChangedSlabs.Count.ToString());
                // This sums unchanged and moved slabs, for example 10 + 2 = 12.
                fileOutput = fileOutput.Replace("[TotalChangedCount]", (this.NoChangeSlabs.Count + this.LocationChangedSlabs.Count).ToString());

                fileOutput = fileOutput.Replace("[BlocksInView]", this.model.BlockComponents.Count.ToString());
                var blocksExpected = 0;
                // With a selected block whose source is not Production, the Slabs value of the
                // first summary for that block number is used, or 0 when no summary matches.
                // Otherwise the whole expected list is counted.
                if (synchronizeViewModel.SelectedBlock != null && synchronizeViewModel.SelectedBlock.SelectedSlabSource != InventorySource.Production)
                {
                    blocksExpected = synchronizeViewModel.SummaryBlocks.Where(x => x.Block == this.synchronizeViewModel.SelectedBlock.SelectedBlock).Select(x => x.Slabs).FirstOrDefault();
                }
                else
                {
                    blocksExpected = this.synchronizeViewModel.ExpectedSlabs.Count;
                }

                fileOutput = fileOutput.Replace("[BlocksExpected]", blocksExpected.ToString());

                // Counts the slabs in view whose TransactionSource matches the selected block's
                // source, or InventorySource.Block when no block is selected.
                fileOutput = fileOutput.Replace("[FoundByScan]", this.model.SlabsInView.Where(s => s.TransactionSource == ((this.synchronizeViewModel.SelectedBlock != null) ? this.synchronizeViewModel.SelectedBlock.SelectedSlabSource : InventorySource.Block)).Count().ToString());
                fileOutput = fileOutput.Replace("[Missing]", this.NotScanned.Count.ToString());
                fileOutput = fileOutput.Replace("[Extra]", this.NotExpected.Count.ToString());
                fileOutput = fileOutput.Replace("[ExtraUnknown]", UnknownSlabs.Count.ToString());

                // The inventory table lists every slab in view. The four tables after it list the
                // missing, not expected, moved and unknown slabs.
                fileOutput = fileOutput.Replace("[Inventory]", BuildInventoryHTML());
                fileOutput = fileOutput.Replace("[MissingSlabs]", BuildHTML(synchronizeViewModel.NotScanned));
                fileOutput = fileOutput.Replace("[ExtraSlabs]", BuildHTML(synchronizeViewModel.NotExpected));
                fileOutput = fileOutput.Replace("[Discrepancy]", BuildHTML(synchronizeViewModel.LocationChangedSlabs));
                fileOutput = fileOutput.Replace("[UnknownSlabs]", BuildHTML(synchronizeViewModel.UnknownSlabs));

                // StreamWriter replaces any existing file at path.
                using (StreamWriter output = new StreamWriter(path))
                {
                    output.Write(fileOutput);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportXLSX(string fileName)
        {
            FileInfo output = new FileInfo(fileName);
    
            // EPPlus would open an existing file, and adding a second "Exceptions" sheet to it
            // would fail. Deleting first makes the package start a new workbook.
            if (output.Exists)
            {
                output.Delete();
            }
    
            // rows is the next free row. It is passed by ref so each section starts where the
            // previous one ended.
            int rows = 1;
    
            using (ExcelPackage package = new ExcelPackage(output))
            {
                // All five sections are stacked on this one sheet, in the order of the calls
                // below.
                var worksheet = package.Workbook.Worksheets.Add("Exceptions");
    
                // Export NoChange
                ExportHelper(worksheet, NoChangeSlabs, "No Change", ref rows);
    
                // Export UnknownSlabs
                ExportHelper(worksheet, UnknownSlabs, "Unknown Slabs", ref rows);
    
                // Export LocationChange
                ExportHelper(worksheet, LocationChangedSlabs, "Location Change", ref rows);
    
                // Export NotScanned
                ExportHelper(worksheet, NotScanned, "Not Scanned", ref rows);
    
                // Export NotExpected
                ExportHelper(worksheet, NotExpected, "Not Expected", ref rows);
    
                // Save the package to generate the XLSX file
                package.Save();
            }
        }
        /// <summary>
        /// Only the "No Change" section gets its title in A1 and a header row. Tracing from rows =
        /// 1: the header goes on row 2 and data starts on row 3. With two slabs, data fills rows 3
        /// and 4, the section ends at rows = 6, and the next section's data starts on row 7. Each
        /// pair of sections is therefore separated by two empty rows.
        /// </summary>
        private void ExportHelper(ExcelWorksheet worksheet, SlabSyncList slabs, string title, ref int rows)
        {
            var offset = 0;
            // Add column headings
            if (string.Compare(title, "No Change")==0)
            {
                worksheet.Cells["A1"].Value = title;
                worksheet.Cells["A1"].Style.Font.Bold = true;

                worksheet.Cells[rows + 1, 1].Value = "Loc";
                worksheet.Cells[rows + 1, 1].Style.Font.Bold = true;

                worksheet.Cells[rows + 1, 1 + 1].Value = "Length";
                worksheet.Cells[rows + 1, 1 + 1].Style.Font.Bold = true;

                worksheet.Cells[rows + 1, 1 + 2].Value = "Width";
                worksheet.Cells[rows + 1, 1 + 2].Style.Font.Bold = true;
                offset = 2;
                // Skips past the header row just written, together with the increment that every
                // section makes below.
                rows++;
            }
            // Add rows
            rows++;

            foreach (SlabChangeViewModel significantSlab in slabs)
            {
                worksheet.Cells[rows, 1].Value = significantSlab.NewLocation;
                // The stored length is divided by inchtomm and rounded to an int. Math.Round sends
                // halves to the even number, so a quotient of 120.5 gives 120.
                worksheet.Cells[rows, 1 + 1].Value = (int)Math.Round(significantSlab.Slab.Length / GarviZo.Unit.Units.inchtomm);
                worksheet.Cells[rows, 1 + 2].Value = (int)Math.Round(significantSlab.Slab.Width / GarviZo.Unit.Units.inchtomm);

                rows++;
            }

            // Add an empty row to separate the tables
            rows++;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExportCSV(string path)
        {
            // Each call passes a SlabSyncList, so the SlabSyncList overload is chosen as the exact
            // match. Only the first section gets a title and header, and each section ends with a
            // blank line.
            using (StreamWriter writer = new StreamWriter(path))
            {
                // Export NoChange
                ExportHelper(writer, NoChangeSlabs, "No Change");

                // Export UnknownSlabs
                ExportHelper(writer, UnknownSlabs, "Unknown Slabs");

                // Export LocationChange
                ExportHelper(writer, LocationChangedSlabs, "Location Change");

                // Export NotScanned
                ExportHelper(writer, NotScanned, "Not Scanned");

                // Export NotExpected
                ExportHelper(writer, NotExpected, "Not Expected");
            }
        }

        /// <summary>
        /// Writes one line per slab: location, then length and width rounded through inchtomm
        /// exactly as in the Excel sheet.
        /// </summary>
        private void ExportHelper(StreamWriter writer, SlabSyncList slabs, string title)
        {
            if (string.Compare(title, "No Change") == 0)
            {
                writer.WriteLine(title);
                writer.WriteLine("Loc,Length,Width");
            }
            foreach (SlabChangeViewModel significantSlab in slabs)
            {
                writer.WriteLine($"{significantSlab.NewLocation},{(int)Math.Round(significantSlab.Slab.Length / GarviZo.Unit.Units.inchtomm)},{(int)Math.Round(significantSlab.Slab.Width / GarviZo.Unit.Units.inchtomm)}");
            }

            // Add an empty line to separate the tables
            writer.WriteLine();
        }

        /// <summary>
        /// Every section written by this overload gets a title line. "Not Scanned" uses the
        /// expected slab's dimensions, and the other sections use the scanned slab's rounded
        /// dimensions.
        /// </summary>
        private void ExportHelper(StreamWriter writer, IList<SlabChangeViewModel> slabs, string title)
        {
            if( string.Compare(title, "Not Scanned") == 0 )
            {
                writer.WriteLine($"{title}");
                writer.WriteLine("Loc,Length,Width");
                foreach (SlabChangeViewModel significantSlab in slabs)
                {
                    // The expected dimensions are written as stored, with no inchtomm division or
                    // rounding.
                    writer.WriteLine($"{significantSlab.NewLocation},{significantSlab.Expected.Length},{significantSlab.Expected.Width}");
                }
            }
            else
            {
                writer.WriteLine($"{title}");
                if((string.Compare(title, "Location Change") == 0) || (string.Compare(title, "Not Expected") == 0))
                {
                    // Moved and not-expected sections head their columns as expected location and
                    // scanned size.
                    writer.WriteLine("Expected,ScanLength,ScanWidth");
                }
                else
                {
                    writer.WriteLine("Loc,Length,Width");
                }
                foreach (SlabChangeViewModel significantSlab in slabs)
                {
                    writer.WriteLine($"{significantSlab.NewLocation},{(int)Math.Round(significantSlab.Slab.Length / GarviZo.Unit.Units.inchtomm)},{(int)Math.Round(significantSlab.Slab.Width / GarviZo.Unit.Units.inchtomm)}");
                }
            }   
            // Add an empty line to separate the tables
            writer.WriteLine();
        }

        /// <summary>
        /// The print page's table of the counted view's slabs: location, barcode, length and width
        /// in whole inches.
        /// </summary>
        private string BuildInventoryHTML()
        {
            return BuildHTML(model.SlabsInView.ToList());
        }

        /// <summary>
        /// One table row a slab of the list, as the export writes it: location, barcode, length and
        /// width in whole inches.
        /// </summary>
        private string BuildHTML(IEnumerable<SlabChangeViewModel> slabs)
        {
            // The header row is always written, so an empty list still yields a table with
            // headings only.
            var html = new System.Text.StringBuilder("<table><tr><th>Loc</th><th>Barcode</th><th>Length</th><th>Width</th></tr>");
            foreach (SlabChangeViewModel slab in slabs)
            {
                // The location and barcode are HTML-encoded so markup characters in them stay
                // plain text on the page. The sizes are integers and need no encoding.
                html.Append($"<tr><td>{System.Net.WebUtility.HtmlEncode(slab.NewLocation)}</td><td>{System.Net.WebUtility.HtmlEncode(slab.Barcode)}</td>" +
                    $"<td>{(int)Math.Round(slab.Slab.Length / GarviZo.Unit.Units.inchtomm)}</td><td>{(int)Math.Round(slab.Slab.Width / GarviZo.Unit.Units.inchtomm)}</td></tr>");
            }
            return html.Append("</table>").ToString();
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// model is null when the parameterless constructor built the object, so the check avoids a
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The model's change notices stop reaching this view model.
            if (model != null)
                model.ModelPropertyChanged -= OnModelPropertyChanged;
        }
        #endregion
    }
}
