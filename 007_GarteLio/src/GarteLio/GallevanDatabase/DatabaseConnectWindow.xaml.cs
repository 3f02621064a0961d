/*
 * Code-behind for the connection window: it binds a new DatabaseConnectModel as data context,
 * relabels the expander's caption, and runs TestHost on a background task when the scan button is
 * clicked.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.Net.Http;
using System.Windows.Controls;
using System.Threading.Tasks;
using Telerik.Windows.Controls;

namespace GarteLio.GallevanDatabase
{
    /// <summary>
    /// Interaction logic for DatabaseConnectWindow.xaml
    /// </summary>
    public partial class DatabaseConnectWindow : Window
    {
        public DatabaseConnectWindow()
        {
            InitializeComponent();
            model = new DatabaseConnectModel();
            // Window bindings read from this model once it is the DataContext.
            DataContext = model;
        }

        private DatabaseConnectModel model;
        bool testingHost;
        private async void ScanButton_Click(object a, RoutedEventArgs b)
        {
            // Task.Run keeps TestHost off the UI thread, so the window stays responsive.
            await Task.Run(() => TestHost());
        }

        private void Expander_Toggled(object a, RoutedEventArgs b)
        {
            // A null or non-Expander sender counts as collapsed, giving "More Options"; an
            // expanded one gives "Less Options".
            expanderCaption.Text = ((a as Expander)?.IsExpanded == true ? "Less" : "More") + " Options";
        }

        private void TestHost()
        {
            // Once the flag is set, any later call returns at once.
            if (testingHost == true)
                return;
            testingHost = true;
        }
    }
}
