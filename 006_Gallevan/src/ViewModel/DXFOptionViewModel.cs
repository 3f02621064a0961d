/*
 * Keeps a bindable list of DXF machine output settings and mirrors it to a database and to
 * per-machine .ini files. The connection-string constructor loads every stored configuration, with
 * write-back suppressed, and selects the first. After that, each change to the collection checks
 * every listed configuration: unknown names are inserted, modified ones are updated. Deleting
 * removes the item from the list and then its row. The selection drives whether the delete command
 * can run.
 */
using Prism.Commands;
using Prism.Mvvm;
using ServiceContracts;
using GarteLio.Common;
using GarteLio.GallevanDatabase.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration;
using System.Data.Linq;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;
using GarteLio.GallevanDatabase.DXF;

namespace Gallevan.ViewModel
{
    public class DXFOptionViewModel : BindableBase
    {
        /// <summary>
        /// Used for every data context opened by RunSql and for the existence and modification
        /// checks, so it must be set before any command or collection change runs.
        /// </summary>
        private readonly string connectionString;
        public ObservableCollection<DXFOutputSettings> MachineConfigurations { get; private set; }
        /// <summary>
        /// While true, collection changes skip database writes and RunSql swallows exceptions
        /// instead of rethrowing them.
        /// </summary>
        private bool _preventRemoteUpdate;

        public DXFOptionViewModel()
        {
            // No collection-change handler is attached and the commands stay unset here, so
            // collection changes on this instance write nothing.
            MachineConfigurations = new ObservableCollection<DXFOutputSettings>(); // Ensure collection is initialized.
        }
        public DXFOptionViewModel(string connectionString)
        {
            this.connectionString = connectionString;
            DeleteSelectedConfiguration = new DelegateCommand<object>(DeleteSelectedConfiguration_Executed, CanDeleteConfiguration);
            AddConfiguration = new DelegateCommand<object>(AddConfiguration_Executed);
            ApplyChanges = new DelegateCommand<object>(ApplyChanges_Executed);
            MachineConfigurations = new ObservableCollection<DXFOutputSettings>(); // Ensure collection is initialized.
            MachineConfigurations.CollectionChanged += MachineConfigurations_CollectionChanged;
            if (MachineConfigurations.Count == 0)
            {
                // The load adds items, which fires CollectionChanged; the flag stops those events
                // from writing the rows back and keeps a failed load from throwing out of the
                // constructor.
                PreventRemoteUpdate = true;
                RunSql(context =>
                {
                    // The rows are read into a list first, so the collection-changed handler only
                    // starts running after enumeration of context.MachineConfigs has finished.
                    List<DXFOutputSettings> newSettings = new List<DXFOutputSettings>();
                    foreach (var config in context.MachineConfigs)
                    {
                        newSettings.Add(ConvertMachineConfigToSlabMachineConfiguration(config));
                    }
                    foreach (var settings in newSettings)
                    {
                        MachineConfigurations.Add(settings);
                    }
                });
                // Reached even when the load fails, because RunSql swallows the exception while
                // the flag is still set.
                PreventRemoteUpdate = false;
            }
        }
        public bool PreventRemoteUpdate
        {
            get => _preventRemoteUpdate;
            set { _preventRemoteUpdate = value; }
        }
        private void MachineConfigurations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // This runs before the PreventRemoteUpdate check, so the first item loaded during
            // construction becomes the selection.
            if (MachineConfigurations.Count > 0 && SelectedConfiguration == null)
            {
                SelectedConfiguration = MachineConfigurations[0];
            }
            if (PreventRemoteUpdate)
            {
                return;
            }
            // Every configuration is rechecked on each add or remove, not just the changed item.
            // Removing B from [A, B, C] checks only A and C; deleting B's row happens in
            // DeleteSelectedConfiguration_Executed.
            foreach (var config in MachineConfigurations)
            {
                if (false == DatabaseUpdater.DXFDatabaseUpdater.ConfigurationExists(connectionString, config.Name))
                {
                    System.Diagnostics.Debug.WriteLine("New Configuration for DB " + config.Name);
                    RunSql(context =>
                    {
                        // The conversion also writes the configuration's .ini file before the row
                        // is inserted.
                        var machineConfig = ConvertDXFOutputSettingsToMachineConfig(config);

                        context.MachineConfigs.InsertOnSubmit(machineConfig);
                        context.SubmitChanges();
                        System.Diagnostics.Debug.WriteLine("Settings saved successfully.");
                    });
                }
                else if(DatabaseUpdater.DXFDatabaseUpdater.SettingsModified(connectionString, config))
                {
                    System.Diagnostics.Debug.WriteLine("Confirured Was Changed " + config.Name);
                    RunSql(context =>
                    {
                        DatabaseUpdater.DXFDatabaseUpdater.UpdateConfiguration(context, config);
                        System.Diagnostics.Debug.WriteLine("Settings saved successfully.");
                    });
                }
            }
        }
        public ICommand DeleteSelectedConfiguration { get; set; }
        public ICommand AddConfiguration { get; set; }
        public ICommand ApplyChanges { get; set; }
        public ICommand BrowseForDirectory { get; set; }
        private void ApplyChanges_Executed(object parameter)
        {
            Debug.WriteLine("Changes applied to the database.");
        }
        private void AddConfiguration_Executed(object parameter)
        {
            AddingNewConfig = true;
        }
        /// <summary>
        /// Only a selected configuration can be deleted.
        /// </summary>
        private bool CanDeleteConfiguration(object parameter)
        {
            return ConfigurationSelected;
        }
        private void DeleteSelectedConfiguration_Executed(object parameter)
        {
            // Kept in a local because the selection is reassigned after the row is deleted.
            var configurationToDelete = SelectedConfiguration;
            // Removal fires CollectionChanged, so the remaining configurations are synced before
            // this row is deleted.
            if (configurationToDelete != null) MachineConfigurations.Remove(configurationToDelete);

            RunSql(context =>
            {
                if (DatabaseUpdater.DXFDatabaseUpdater.ConfigurationExists(connectionString, configurationToDelete.Name))
                {
                    // Both {0} placeholders take the same argument, which ExecuteCommand passes as
                    // a SQL parameter rather than splicing it into the text.
                    context.ExecuteCommand("IF EXISTS (SELECT 1 FROM DXFOutputSettingsDB WHERE Name= {0}) DELETE FROM DXFOutputSettingsDB WHERE Name= {0}", configurationToDelete.Name);
                }
            });
            if (MachineConfigurations.Count > 0)
            {
                SelectedConfiguration = MachineConfigurations[0];
            }
        }
        public bool AddingNewConfig { get; set; }
        public string NewConfigurationName { get; set; }
        private string ConfigPath(DXFOutputSettings e)
        {
            // Example: if DisplayFileName is C:\App\display.xml and Name is Mill1, the result is
            // C:\App\MachineConfigs\Mill1.ini.
            var dir = System.IO.Path.GetDirectoryName(ConfigurationManager.AppSettings["DisplayFileName"]);
            return System.IO.Path.Combine(dir, "MachineConfigs", $"{e.Name}.ini");
        }    
        private DXFOutputSettings ConvertMachineConfigToSlabMachineConfiguration(ServiceContracts.MachineConfig config)
        {
            DXFOutputSettings dXFOutputSettings = new DXFOutputSettings()
            {
                MaximumRPM = config.MaxRPM,
                Name = config.Name
            };
            // Only Name and MaximumRPM come from the database row. If the .ini file exists, the
            // object loaded through the out parameter replaces the one built above.
            var newConfigPath = ConfigPath(dXFOutputSettings);
            if(System.IO.File.Exists(newConfigPath))
            {
                GallevanMachineConfigurationIOManager.FuckThisPieceOfShitLibraryEricWroteLoadMyConfigFromFile(newConfigPath, out dXFOutputSettings);
            }
            return dXFOutputSettings;
        }
        private DXFOutputSettings _selectedConfiguration;
        public DXFOutputSettings SelectedConfiguration
        {
            get => _selectedConfiguration;
            set
            {
                // SetProperty returns true only when the value actually changes, so
                // ConfigurationSelected and the delete command's CanExecute are refreshed only
                // then.
                if (SetProperty(ref _selectedConfiguration, value))
                {
                    RaisePropertyChanged(nameof(ConfigurationSelected));
                    (DeleteSelectedConfiguration as DelegateCommand<object>)?.RaiseCanExecuteChanged();
                }
            }
        }

        public bool ConfigurationSelected => SelectedConfiguration != null;

        /// <summary>
        /// Opens a new data context for each action and disposes it afterwards. Only database errors
        /// wrapped as the inner exception are written to debug output. A failure is passed on to
        /// the caller, except while PreventRemoteUpdate is set for the initial load, whose failure
        /// is swallowed.
        /// </summary>
        private void RunSql(System.Action<GallevanDBDataContext> databaseAction)
        {
            try
            {
                using GallevanDBDataContext context = new GallevanDBDataContext(connectionString);

                // A null action does nothing, and the context is still disposed.
                databaseAction?.Invoke(context);
            }
            catch (Exception ex)
            {
                if (ex.InnerException is System.Data.Common.DbException)
                {
                    System.Diagnostics.Debug.WriteLine(ex.InnerException.Message + "\r\n");
                    System.Diagnostics.Debug.WriteLine(ex.InnerException.Data);
                }
                if (!PreventRemoteUpdate)
                {
                    throw;
                }
            }
        }
        private ServiceContracts.MachineConfig ConvertDXFOutputSettingsToMachineConfig(DXFOutputSettings settings)
        {
            // The command templates are built from the settings and saved into the .ini file along
            // with them.
            GarteLio.GallevanDatabase.DXF.DXFCommandTemplates dXFCommands = new GarteLio.GallevanDatabase.DXF.DXFCommandTemplates(settings);
            GallevanMachineConfigurationIOManager.SaveConfigurationToFile(settings, ConfigPath(settings), dXFCommands);

            // The database row holds only the name and maximum RPM. The other settings persist
            // through the .ini file written above.
            var machineConfig = new ServiceContracts.MachineConfig
            {
                Name = settings.Name,
                MaxRPM = settings.MaximumRPM,
            };

            return machineConfig;
        }
    }
}
