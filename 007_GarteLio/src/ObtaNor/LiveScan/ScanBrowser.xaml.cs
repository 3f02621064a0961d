using System.Collections.Generic;
using System.Windows;
using System.Data.Linq;
using System.Collections;               // for IEnumerator
using System.Windows.Controls;
using Telerik.Windows.Controls;
using GarteLio;
using ObtaNor;
using ObtaNor.Lib;
using System.Reflection.Emit;
using System.Windows.Media;          // for VisualTreeHelper
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Forms.Integration;
using Prism.Mvvm;

namespace ObtaNor.LiveScan
{
    /// <summary>
    /// Interaction logic for ScanBrowser.xaml
    /// </summary>
    public partial class ScanBrowser : Page
    {
        /// <summary>
        /// Holds only the layout from InitializeComponent; the view model is not created or
        /// initialized here.
        /// </summary>
        public ScanBrowser()
        {
            LogMan.Log("ScanBrowser", "ScanBrowser constructor called");

            InitializeComponent();
        }
    }
}
