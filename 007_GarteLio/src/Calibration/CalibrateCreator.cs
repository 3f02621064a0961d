/*
 * Adapts the calibration page to the product-creator interface. GetUserInterface builds a
 * CalibrationPage, wraps it in an ElementHost so it can sit in a Windows Forms control, and keeps
 * both. The menu, key and barcode calls are then forwarded to that page. Until GetUserInterface
 * has run, ProductMenu is null and the key calls do nothing. Disposing releases the page and the
 * host once.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using FENDETOSecurity;
using GarteLio;

namespace Calibration
{
    public class CalibrateCreator : IProductCreator, IDisposable
    {
        private string title;
        private bool disposedValue;
        private bool isBusy;
        private string status;
        private ElementHost elementHost;
        private CalibrationPage calibrationPage;
        private bool useQuickCalibration;
        private readonly bool useDatabase;
        private readonly string machineName;

        public CalibrateCreator(bool forceQuickCalibration = false, bool useDatabase = true, string machineName = "Slab Maker")
        {
            useQuickCalibration = forceQuickCalibration;
            this.useDatabase = useDatabase;
            this.machineName = machineName;
            title = "Calibrate";
        }

        public Control GetUserInterface(IProductCreatorManager manager, Security hasp)
        {
            // The flag is inverted on the way in: a creator made with useDatabase false asks for
            // the local database, so the page opens no database and lists no calibrations.
            calibrationPage = new CalibrationPage(manager, hasp, !useDatabase, machineName);
            elementHost = new ElementHost { Child = calibrationPage };
            return elementHost;
        }

        public Control ProductMenu
        {
            get
            {
                return calibrationPage?.CSFMenu;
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
                return title;
            }
        }

        public Control RestoreModelState(string filename, IProductCreatorManager manager, Security hasp)
        {
            // The file name is not read; a restore builds a new page and host just as
            // GetUserInterface does, replacing the ones held before.
            return GetUserInterface(manager, hasp);
        }

        public void KeyCommand(System.Windows.Forms.Keys code)
        {
            calibrationPage?.KeyCommand(code);
        }

        public void KeyCommand(string barcode)
        {
            calibrationPage?.KeyCommand(barcode);
        }

        public bool Shutdown()
        {
            // Nothing here stops a shutdown, so it always reports success.
            return true;
        }
        /// <summary>
        /// Save the preferences for the product.
        /// </summary>
        public static void SavePreferences()
        {
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Method to return the entry in the help file.
        /// </summary>
        /// <returns></returns>
        public static string GetHelpEntry()
        {
            return "Calibrate." +
                   " Use to calibrate the camera from a picture of the calibration dot grid.";
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag turns every later call into a no-op, so the page and host are disposed only
            // once.
            if (!disposedValue)
            {
                if (disposing)
                {
                    calibrationPage?.Dispose();
                    elementHost?.Dispose();
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
