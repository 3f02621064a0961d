using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using FENDETOSecurity;
using GarteLio;

namespace Calibration
{
    /// <summary>
    /// Product entry point that hosts the WPF CalibrationPage inside Windows Forms through an
    /// ElementHost.
    /// </summary>
    public class CalibrateCreator : IProductCreator, IDisposable
    {
        private string title;
        private bool disposedValue;
        private bool isBusy;
        private string status;
        private ElementHost elementHost;
        private CalibrationPage calibrationPage;
        private bool useQuickCalibration;

        /// <summary>
        /// The default machine name "Slab Maker" matches the default of CalibrationPage, so both
        /// pick the same machine when none is given.
        /// </summary>
        public CalibrateCreator(bool forceQuickCalibration = false, bool useDatabase = true, string machineName = "Slab Maker")
        {
        }

        public Control GetUserInterface(IProductCreatorManager manager, Security hasp)
        {
            return null;
        }

        public Control ProductMenu
        {
            get
            {
                return null;
            }
        }

        public string FileExtension
        {
            get
            {
                return null;
            }
        }

        public string ButtonName { get; set; }
        public string Title
        {
            get
            {
                return null;
            }
        }

        public Control RestoreModelState(string filename, IProductCreatorManager manager, Security hasp)
        {
            return null;
        }

        /// <summary>
        /// Keyboard input arrives in two forms, a Forms key code or a scanned barcode string. These
        /// match the two CalibrationPage.KeyCommand overloads.
        /// </summary>
        public void KeyCommand(System.Windows.Forms.Keys code)
        {
        }

        public void KeyCommand(string barcode)
        {
        }

        public bool Shutdown()
        {
            return true;
        }
        /// <summary>
        /// Save the preferences for the product.
        /// </summary>
        public static void SavePreferences()
        {
        }

        /// <summary>
        /// Method to return the entry in the help file.
        /// </summary>
        /// <returns></returns>
        public static string GetHelpEntry()
        {
            return null;
        }

        /// <summary>
        /// Standard dispose pattern. disposedValue records that disposal already ran, so a repeated
        /// call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
        }
    }
}
