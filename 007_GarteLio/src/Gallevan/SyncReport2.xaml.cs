/*
 * Backs a report window that fills a status filter when it loads, closes on abort, exposes a
 * warning icon that is loaded on first use, and can send a text file to a named printer. Printing
 * uses System.Drawing's PrintDocument and reports the outcome as a boolean instead of letting
 * exceptions escape.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using POMaker.Class;
using GarteLio.GallevanDatabase;
using System.ComponentModel;

namespace Gallevan
{
	public partial class SyncReport2
    {
        private BitmapImage _warningImage;

        public SyncReport2()
        {
            InitializeComponent();
        }

        private void windowSyncReport_Loaded(object sender, RoutedEventArgs e)
        {
            // Index 0 is the entry selected just below, and the last two entries come from the
            // LangStrings class.
            cmboxStatus.ItemsSource = new string[]
            {
                "Tous",
                "Identifiés par les menus (car aucun menu = au moins une commande)",
                LangStrings.SyncedStatusPrintedMenu,
                LangStrings.SyncedStatusWaitingMenu
            };
            cmboxStatus.SelectedIndex = 0;
        }

        /// <summary>
        /// The image is created on the first read and cached in _warningImage, so every later read
        /// returns the same BitmapImage. The pack URI points at a resource compiled into the
        /// POMaker assembly.
        /// </summary>
        public BitmapImage WarningImage =>
            _warningImage ?? (_warningImage = new BitmapImage(new Uri("pack://application:,,,/POMaker;component/Resources/warning.ico")));

        private void BtnAbort_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
        }
        
        /// <summary>
        /// Print the file.
        /// </summary>
        /// <param name="printerName">, e.g. Microsoft Office Document Image Writer</param>
        /// <param name="filePath">c:\mytextfile.txt</param>
        /// <returns>True on success, false on failure</returns>
        public bool printTextFile(string printerName, string filePath)
        {
            try
            {
                var pDoc = new PrintDocument();
                var reader = new System.IO.StreamReader(filePath);
                var printFont = new Font("Arial", 10);

                // The handler reads whatever remains of the file and draws it as one block at (10,
                // 10). HasMorePages is never set, so the job is a single page and text past the
                // page edge is not printed.
                pDoc.PrintPage += delegate(object s, PrintPageEventArgs ev) { ev.Graphics.DrawString(reader.ReadToEnd(), printFont, System.Drawing.Brushes.Black, 10, 10); };
                pDoc.PrinterSettings.PrinterName = printerName;
                pDoc.PrinterSettings.PrintToFile = false;
                pDoc.PrintController = new StandardPrintController();
                pDoc.Print();
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, is written to the debug output with its
                // stack trace indented, and the method returns false.
                Debug.WriteLine("Exception : " + ex.Message);
                Debug.Indent();
                Debug.WriteLine("Exception : " + ex.StackTrace);
                Debug.Unindent();
                return false;
            }
            return true;
        }

        private void PropertyNotification(object sender, PropertyChangedEventArgs e)
        {
            
        }
	}
}
