/*
 * Exports sync problems, a map from item key to problem message, as an Excel workbook through
 * EPPlus. SaveXLSXCommand runs the parameterless SaveXLSX, which asks for a path and hands it to
 * the overload that writes the file; that overload can also be called directly.
 */
using GarviZo;
using System.Collections.Generic;
using System.Windows.Input;
using static System.Net.Mime.MediaTypeNames;

namespace GarteLio.ViewModel
{
    public class SyncProblemViewModel
    {

        #region Fields

        private ICommand _saveXLSXCommand;

        /// <summary>
        /// Kept by reference as passed to the constructor; a null map makes the export throw when
        /// it is enumerated.
        /// </summary>
        private Dictionary<string,string> _errors;

        #endregion

        #region Properties

        public ICommand SaveXLSXCommand
        {
            get => _saveXLSXCommand;
            private set => _saveXLSXCommand = value;
        }

        public Dictionary<string,string> Errors
        {
            get => _errors;
            private set => _errors = value;
        }

        #endregion

        #region Constructor

        public SyncProblemViewModel(Dictionary<string,string> errors)
        {
            _errors = errors;
            SaveXLSXCommand = new Prism.Commands.DelegateCommand(SaveXLSX);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Asks where to save the problems as a workbook, and saves them there.
        /// </summary>
        public void SaveXLSX()
        {
            Microsoft.Win32.SaveFileDialog saveDialog = new Microsoft.Win32.SaveFileDialog { Filter = "Excel|*.xlsx", FileName = "Sync problems.xlsx" };
            // ShowDialog returns a nullable bool, so comparing with true treats both a cancel
            // (false) and null as no save.
            if (saveDialog.ShowDialog() == true)
                SaveXLSX(saveDialog.FileName);
        }

        /// <summary>
        /// One row a problem (its key, then its message) under a header row, in a new workbook.
        /// </summary>
        public void SaveXLSX(string fileName)
        {
            System.IO.FileInfo output = new System.IO.FileInfo(fileName);
            // Any existing file is removed first, so the package starts as a new workbook instead
            // of loading the old one, where adding another "Sync problems" sheet would fail.
            if (output.Exists)
                output.Delete();
            using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(output))
            {
                OfficeOpenXml.ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("Sync problems");
                worksheet.Cells[1, 1].Value = "Item";
                worksheet.Cells[1, 2].Value = "Problem";
                // EPPlus cells are 1-based and row 1 holds the headers, so problems start at row
                // 2; an empty map gives a sheet with headers only.
                int row = 2;
                foreach (KeyValuePair<string, string> error in _errors)
                {
                    worksheet.Cells[row, 1].Value = error.Key;
                    worksheet.Cells[row, 2].Value = error.Value;
                    row++;
                }
                package.Save();
            }
        }

        #endregion
    }
}
