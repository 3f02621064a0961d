/*
 * Dialog for choosing job items by ID. It hands the data context to LoadJobByIDModel, binds to it
 * through DataContext and exposes its selection. OK is enabled only while the ids box holds valid
 * GUIDs, and a double-click on a tree item fills that box with the item's WWRef and closes with
 * DialogResult true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using GarteLio.GallevanDatabase;
using System.Windows.Threading;

namespace GarteLio
{
    /// <summary>
    /// Interaction logic for LoadJobByIDWindow.xaml
    /// </summary>
    public partial class LoadJobByIDWindow : Window
    {
        LoadJobByIDModel model;

        bool m_paramAutoFilled;

        public LoadJobByIDWindow(GallevanDBDataContext database, Dispatcher dispatcher = null)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the ids text box, which must
            // already exist.
            InitializeParameters();

            model = new LoadJobByIDModel(database, dispatcher);

            this.DataContext = model;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Every ';'-separated piece must parse as a Guid; empty text or a trailing ';' leaves an
        /// empty piece, which fails and disables OK.
        /// </summary>
        private void ids_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only set the id if all guid are valid
            foreach(var g in this.ids.Text.Split(';'))
            {
                try
                {
                    Guid id = Guid.Parse(g);
                }
                catch (Exception ex)
                {
                    this.btnOk.IsEnabled = false;
                    return; // guid still invalid, do not enable btn
                }
                
            }
            this.btnOk.IsEnabled = true; // Guid valid, enable btn
        }

        private void ids_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && this.btnOk.IsEnabled)
            {
                // Enter takes the same path as clicking OK, and only while OK is enabled.
                this.btnOk_Click(this, new RoutedEventArgs() { RoutedEvent = Button.ClickEvent });
            }
        }

        public JobTreeViewModel SelectedJobItem { get { return model.SelectedJobItem; } set { model.SelectedJobItem = value; } }

        private void trvJobs_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (model.SelectedJobItem != null)
            {
                if (model.SelectedJobItem.JobItem != null)
                {
                    this.ids.Text = model.SelectedJobItem.JobItem.WWRef.ToString();
                    this.DialogResult = true;
                }
            }

            // Thirty-six is the length of a hyphenated Guid string; the flag lets this shortcut
            // close the dialog only once.
            if (!this.m_paramAutoFilled && this.ids.Text.Length == 36)
            {
                this.m_paramAutoFilled = true;
                this.DialogResult = true;
            }
        }

        void InitializeParameters()
        {
            if (!m_paramAutoFilled)
            {
                foreach (var arg in Environment.GetCommandLineArgs())
                {
                    if (arg.Contains("legacyLib:"))
                    {
                        // Text after the "legacyLib:" marker in the first matching command-line
                        // argument prefills the ids box, and the flag stops later calls from
                        // repeating this.
                        this.ids.Text = arg.Replace("legacyLib:", "");
                        this.m_paramAutoFilled = true;
                        break;
                    }
                }
            }
        }

    }
}
