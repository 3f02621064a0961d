namespace Gallevan
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using GarteLio.GallevanDatabase;
    using Gallevan.Properties;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.Wizard;

    /// <summary>
    ///     Interaction logic for PreferenceWindow.xaml
    /// </summary>
    public partial class PreferenceWindow: Window
    {
        private bool calibratedIsOK;

        public PreferenceWindow()
        {
            this.InitializeComponent();

            wiz_ConnectScanner.Completed += this.FinishedWizard;
        }

        /// <summary>
        /// The preferences window over its view model, whose commands take the window as their
        /// parameter (save and close, close).
        /// </summary>
        public PreferenceWindow(ViewModel.PreferenceViewModel viewModel) : this()
        {
            this.DataContext = viewModel;
        }

        private void FinishedWizard(object sender, WizardCompletedEventArgs e)
        {
            // Sets DialogResult to true when the wizard completes without it being
            // true; settings are saved after a true result.
            if (this.DialogResult != true)
                this.DialogResult = true;


            Settings.Default.SaveGlobalInstance();
        }

        private void WizardPropertyChanged(object sender, PropertyChangedEventArgs l)
        {
        }

        /// <summary>
        /// Finish is allowed only when the chosen path is an existing directory holding exactly one
        /// .mach file at its top level.
        /// </summary>
        private void OnPropertyChange(object sender, DependencyPropertyChangedEventArgs l)
        {
            if (fpp.FilePath != null)
            {
                if (Directory.Exists(fpp.FilePath))
                {
                    var pickedFiles = new List<string>(Directory.GetFiles(fpp.FilePath, "*.mach", SearchOption.TopDirectoryOnly));

                    // Zero files or two and more both count as no configuration file, so a folder
                    // with two .mach files blocks Finish.
                    var hasMachConfigureFile = !(pickedFiles.Count == 0 || pickedFiles.Count > 1);
                    {
                        if (hasMachConfigureFile)
                        {
                            bluetoothConnectPage.AllowFinish = true;
                            return;
                        }

                        bluetoothConnectPage.AllowFinish = false;
                        return;
                    }
                }
            }

            bluetoothConnectPage.AllowFinish = false;
        }
    }
}
