/*
 * Lets a user pick a cutoff date and time and a set of remnant properties, count how many values
 * of each changed relative to that cutoff, and then delete the values recorded at or after it for
 * the given remnant ids. AnalyzeChanges_Click and RevertSelected_Click read the selection and
 * cutoff on the UI thread, then run AnalyzeProperties or RevertOperation on a pool thread through
 * Task.Run against the one connection passed in. Analysis results come back as a dictionary keyed
 * by property name and are written into the PropertyRevertItem rows, whose change notifications
 * redraw the list. SlabsModified tells the opener whether a revert ran.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static ServiceContracts.Utilities.SlabtributeChanges;

namespace GarteLio
{
    public partial class PropertyRevertDialog : Window, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly List<string> _slabIds;
        /// <summary>
        /// Both background operations use this connection, and it is never opened here;
        /// ExecuteReader and ExecuteNonQuery need it open, so the caller must pass an open
        /// connection.
        /// </summary>
        private readonly SqlConnection _connection;
        /// <summary>
        /// Holds the fixed rows built in InitializeDialog; the list box, the selection handlers,
        /// UpdateStats and both operations all read these same items.
        /// </summary>
        private readonly ObservableCollection<PropertyRevertItem> _allProperties;
        /// <summary>
        /// Set once RevertOperation has run, also when it reports properties it could not restore,
        /// so the caller can tell whether any database writes may have happened.
        /// </summary>
        private bool _slabsModified = false;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public bool SlabsModified => _slabsModified;

        public PropertyRevertDialog(List<string> slabIds, SqlConnection connection)
        {
            // Must run before InitializeDialog, which writes to the named controls that
            // InitializeComponent creates.
            InitializeComponent();

            _slabIds = slabIds;
            _connection = connection;
            _allProperties = new ObservableCollection<PropertyRevertItem>();

            InitializeDialog();
        }

        private void InitializeDialog()
        {
            // For example, three ids give "Restore Remnant Properties for 3 remnant(s)".
            txtSlabCount.Text = $"Restore Remnant Properties for {_slabIds.Count} remnant(s)";

            // Set default date/time to now
            datePicker.SelectedDate = DateTime.Now;
            // The hour and minute lists are addressed by index, which GetSelectedDateTime reads
            // back as the value, so their items must run 0 to 23 and 0 to 59 in order.
            cmbHour.SelectedIndex = DateTime.Now.Hour;
            cmbMinute.SelectedIndex = DateTime.Now.Minute;

            // Common properties that might be tributed
            var properties = new List<PropertyRevertItem>
            {
                new PropertyRevertItem { PropertyName = "hours_since_cut" },
                new PropertyRevertItem { PropertyName = "computed surface area" },
                new PropertyRevertItem { PropertyName = "weighted surface area" },
                new PropertyRevertItem { PropertyName = "Image width" },
                new PropertyRevertItem { PropertyName = "Image height" },
                new PropertyRevertItem { PropertyName = "Image DPI" },
                new PropertyRevertItem { PropertyName = "equipment_category" },
                new PropertyRevertItem { PropertyName = "seconds per sq m" },
                new PropertyRevertItem { PropertyName = "process time" }
            };

            // Each name is compared with == in AnalyzeProperties and RevertOperation and passed as
            // the @name parameter, so spelling, spacing and case must match exactly; an added name
            // falls to the generic StringIsValid and tribute path in both methods.
            foreach (var prop in properties)
            {
                _allProperties.Add(prop);
            }

            // Binding to the observable collection lets the rows' IsSelected, ChangeInfo and
            // ChangeInfoColor notifications update the list without resetting ItemsSource.
            propertiesListBox.ItemsSource = _allProperties;

            // Nothing is selected yet, so the bar reads "Selected: 0 propertyset(s) | With
            // Changes: 0".
            UpdateStats();
        }

        /// <summary>
        /// Only the date part of the picker is kept, and with no date picked it falls back to
        /// today. Seconds are fixed at 0, so hour index 14 and minute index 5 give a cutoff of
        /// 14:05:00 on that date.
        /// </summary>
        private DateTime GetSelectedDateTime()
        {
            var selectedDate = datePicker.SelectedDate ?? DateTime.Now;
            int hour = cmbHour.SelectedIndex;
            int minute = cmbMinute.SelectedIndex;

            return new DateTime(selectedDate.Year, selectedDate.Month, selectedDate.Day, hour, minute, 0);
        }

        /// <summary>
        /// Only refreshes the counts bar; ChangeInfo from an earlier analysis stays on the rows
        /// until Analyze runs again with the new time.
        /// </summary>
        private void Time_Changed(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            UpdateStats();
        }

        /// <summary>
        /// Each IsSelected set raises PropertyChanged, so the bound check boxes follow without
        /// rebinding.
        /// </summary>
        private void SelectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in _allProperties)
            {
                item.IsSelected = true;
            }

            UpdateStats();
        }

        /// <summary>
        /// ChangeInfo text stays on the rows, but UpdateStats counts only selected rows, so both
        /// figures drop to 0.
        /// </summary>
        private void DeselectAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in _allProperties)
            {
                item.IsSelected = false;
            }

            UpdateStats();
        }

        /// <summary>
        /// While the query runs, the list is disabled and the busy text is shown; the finally block
        /// puts both back whatever happens.
        /// </summary>
        private async void AnalyzeChanges_Click(object sender, RoutedEventArgs e)
        {
            // Read on the UI thread before Task.Run, since WPF controls may only be touched from
            // the thread that created them.
            var cutoffDate = GetSelectedDateTime();

            txtAnalyzing.Visibility = Visibility.Visible;
            propertiesListBox.IsEnabled = false;

            try
            {
                // ToList takes a snapshot, so the pool thread works on a plain list instead of the
                // bound collection.
                var selectedProperties = _allProperties
                    .Where(p => p.IsSelected)
                    .ToList();

                if (selectedProperties.Count == 0)
                {
                    System.Windows.MessageBox.Show(
                        "Please select at least one property to analyze.",
                        "No Properties Selected",
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);
                    // Returning inside try still runs the finally block, so the busy text is
                    // hidden and the list enabled again.
                    return;
                }

                // After the await, control comes back on the UI thread, so the loop below may
                // update the bound rows.
                var changeCounts = await Task.Run(() => AnalyzeProperties(selectedProperties, cutoffDate));

                // Update change info for each property with counts
                foreach (var prop in _allProperties)
                {
                    // Every row is rewritten, not only the selected ones, so results from an
                    // earlier run are cleared for rows that are now unselected.
                    if (changeCounts.ContainsKey(prop.PropertyName))
                    {
                        var info = changeCounts[prop.PropertyName];
                        // With Count 2 the row reads "2 change(s) since" the cutoff in
                        // month/day/year and 12-hour form, then " - " and the description.
                        prop.ChangeInfo = $"{info.Count} change(s) since {cutoffDate:MM/dd/yyyy h:mm tt} - {info.Description}";
                        // Orange marks at least one change; an entry with zero changes shows
                        // green.
                        prop.ChangeInfoColor = info.Count > 0 ? Brushes.DarkOrange : Brushes.DarkGreen;
                    }
                    else if (prop.IsSelected)
                    {
                        // A selected property has no entry when validation skipped it or its
                        // queries threw, and it is then shown as having no changes.
                        prop.ChangeInfo = "No changes detected";
                        prop.ChangeInfoColor = Brushes.Gray;
                    }
                    else
                    {
                        prop.ChangeInfo = "";
                        prop.ChangeInfoColor = Brushes.Gray;
                    }
                }

                // Recounted after ChangeInfo is set, because the "With Changes" figure is read
                // from that text.
                UpdateStats();
            }
            finally
            {
                txtAnalyzing.Visibility = Visibility.Collapsed;
                propertiesListBox.IsEnabled = true;
            }
        }

        /// <summary>
        /// Runs on a pool thread. Each selected property gets at most one dictionary entry, and a
        /// property that fails validation or throws gets none, which the caller shows as "No
        /// changes detected".
        /// </summary>
        private Dictionary<string, PropertyChangeInfo> AnalyzeProperties(List<PropertyRevertItem> properties, DateTime cutoffDate)
        {
            var results = new Dictionary<string, PropertyChangeInfo>();

            // One command is reused for every query and is also handed to the helper methods, so
            // each statement sets its own CommandText, CommandType and parameters before it runs.
            using (var cmd = new SqlCommand())
            {
                cmd.Connection = _connection;

                foreach (var prop in properties)
                {
                    try
                    {
                        // Special handling for different property types
                        if (prop.PropertyName == "hours_since_cut")
                        {
                            // hours_since_cut is calculated from piecemark and cutAngle, not stored in tributes
                            // We need to analyze the source data (Piecemark/cutAngle) instead
                            var isFuture = cutoffDate > DateTime.Now;
                            // A cutoff later than now counts rows whose
                            // extended_properties_change_date is before it; otherwise it counts
                            // those at or after it. Both forms keep only slabtype 'R', not
                            // shipped, with an image, and with either P9 and P10 filled or a
                            // numeric Piecemark (commas removed) and cutAngle.
                            var sql = isFuture
                                ? "SELECT COUNT(*) FROM [dbo].[GALLEVAN] WHERE [id] IN (SELECT [id] from [Gallevan_Extended_Properties_View] WHERE (((P9 IS NOT NULL AND P9 <> '') AND (P10 IS NOT NULL AND P10 <> '')) OR (TRY_CAST(REPLACE([Piecemark], ',', '') AS FLOAT) IS NOT NULL AND TRY_CAST([cutAngle] AS FLOAT) IS NOT NULL)) AND slabtype = 'R' AND status <> 'Shipped' AND ImageExists = 1 AND extended_properties_change_date < @cutoff)"
                                : "SELECT COUNT(*) FROM [dbo].[GALLEVAN] WHERE [id] IN (SELECT [id] from [Gallevan_Extended_Properties_View] WHERE (((P9 IS NOT NULL AND P9 <> '') AND (P10 IS NOT NULL AND P10 <> '')) OR (TRY_CAST(REPLACE([Piecemark], ',', '') AS FLOAT) IS NOT NULL AND TRY_CAST([cutAngle] AS FLOAT) IS NOT NULL)) AND slabtype = 'R' AND status <> 'Shipped' AND ImageExists = 1 AND extended_properties_change_date >= @cutoff)";

                            cmd.CommandText = sql;
                            cmd.CommandType = System.Data.CommandType.Text;
                            // Removes parameters left by the previous statement on the shared
                            // command before @cutoff is added.
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@cutoff", cutoffDate);

                            using (var reader = cmd.ExecuteReader())
                            {
                                int count = 0;
                                if (reader.Read())
                                {
                                    // COUNT(*) yields one row; if its value is missing, count
                                    // stays at 0.
                                    if (reader[0] != null && reader[0] != DBNull.Value)
                                        count = Convert.ToInt32(reader[0]);
                                }

                                results[prop.PropertyName] = new PropertyChangeInfo
                                {
                                    PropertyName = prop.PropertyName,
                                    Count = count,
                                    Description = count > 0 ? $"Recalculated from Piecemark + cutDate" : "No changes"
                                };
                            }
                            // This property already has its entry, so the tribute path below is
                            // skipped.
                            continue;
                        }

                        // For properties with special type checking requirements
                        if (prop.PropertyName == "Image width" || prop.PropertyName == "Image height" || prop.PropertyName == "Image DPI")
                        {
                            // The three image names are checked with NumberIsValid; a false result
                            // skips the property with no entry.
                            if (!NumberIsValid(cmd, prop.PropertyName, cutoffDate))
                                continue; // Skip invalid properties
                        }
                        else if (prop.PropertyName != "computed surface area" && prop.PropertyName != "weighted surface area")
                        {
                            // The two surface area names skip validation entirely; every other
                            // name is checked by StringIsValid against the slab ids.
                            if (!StringIsValid(cmd, prop.PropertyName, _slabIds, cutoffDate))
                                continue; // Skip invalid properties
                        }

                        // The result is only used when its first tuple's Item1 has one element per
                        // slab id.
                        var tributesList = TributesValueChangedSince(cmd, prop.PropertyName, _slabIds, cutoffDate);

                        int changeCount = 0;
                        string description = "";

                        // If there is no tuple or the sizes differ, changeCount stays 0 and
                        // description stays empty, so the row reads "0 change(s) since" the cutoff
                        // followed by " - " and nothing more.
                        if (tributesList.Count >= 1 && tributesList[0].Item1.Count == _slabIds.Count)
                        {
                            // Handle all slabtributes (not just recent ones)
                            if (tributesList[0].Item1.Count > 0)
                            {
                                // The count comes from the first element of Item1 alone.
                                changeCount = tributesList[0].Item1[0].Count;

                                // Determine description based on cutoff and actual values
                                bool isFuture = cutoffDate > DateTime.Now;

                                if (changeCount > 0)
                                {
                                    // For equipment_category the description adds two remnant
                                    // counts to changeCount, while the entry's Count stays
                                    // changeCount.
                                    if (prop.PropertyName == "equipment_category")
                                    {
                                        var uneqipmentCount = 0;
                                        // The reference time is the cutoff when it lies in the
                                        // future, otherwise the current time.
                                        var ufd = isFuture ? cutoffDate : DateTime.Now;

                                        // Counts slabs with SlabCoreData where x and y are both
                                        // '-1', or x, a surface area, hours_since_cut or seconds
                                        // per sq m is null or '-1', and whose time calculated on
                                        // differs from the reference time.
                                        cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[GALLEVAN] WHERE [SlabType] = 'R' AND [SlabCoreData] is not null AND [id] IN (SELECT [id] FROM [GALLEVAN] WHERE (([x] IS NULL OR (CAST([x] AS VARCHAR) = '-1' AND CAST([y] AS VARCHAR) = '-1')) OR ([computed surface area] IS NULL OR CAST([computed surface area] AS VARCHAR) = '-1') OR ([weighted surface area] IS NULL OR CAST([weighted surface area] AS VARCHAR) = '-1') OR ([hours_since_cut] IS NULL OR CAST([hours_since_cut] AS VARCHAR) = '-1')  OR ([seconds per sq m] IS NULL OR CAST([seconds per sq m] AS VARCHAR) = '-1')) AND [time calculated on] <> @toc)";
                                        cmd.CommandType = System.Data.CommandType.Text;
                                        cmd.Parameters.Clear();
                                        cmd.Parameters.AddWithValue("@toc", ufd);

                                        using (var ureader = cmd.ExecuteReader())
                                        {
                                            if (ureader.Read())
                                            {
                                                if (ureader[0] != null && ureader[0] != DBNull.Value)
                                                    uneqipmentCount = Convert.ToInt32(ureader[0]);
                                            }
                                        }

                                        // Counts slabs with SlabCoreData whose byEquipType is
                                        // '-1', whose x and other listed columns are set and not
                                        // '-1', and whose time calculated on equals the reference
                                        // time; this is added to the first count.
                                        cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[GALLEVAN] WHERE [SlabType] = 'R' AND [SlabCoreData] is not null AND [id] IN (SELECT [id] FROM [GALLEVAN] WHERE (([x] IS NOT NULL AND CAST([x] AS VARCHAR) <> '-1') AND ([x] IS NOT NULL AND CAST([x] AS VARCHAR) <> '-1') AND ([byEquipType] IS NOT NULL AND CAST([byEquipType] AS VARCHAR) = '-1') AND ([computed surface area] IS NOT NULL AND CAST([computed surface area] AS VARCHAR) <> '-1') AND ([weighted surface area] IS NOT NULL AND CAST([weighted surface area] AS VARCHAR) <> '-1') AND ([hours_since_cut] IS NOT NULL AND CAST([hours_since_cut] AS VARCHAR) <> '-1')  AND ([seconds per sq m] IS NOT NULL AND CAST([seconds per sq m] AS VARCHAR) <> '-1')) AND [time calculated on] = @toc)";
                                        cmd.CommandType = System.Data.CommandType.Text;
                                        cmd.Parameters.Clear();
                                        cmd.Parameters.AddWithValue("@toc", ufd);

                                        using (var ureader = cmd.ExecuteReader())
                                        {
                                            if (ureader.Read())
                                            {
                                                if (ureader[0] != null && ureader[0] != DBNull.Value)
                                                    uneqipmentCount += Convert.ToInt32(ureader[0]);
                                            }
                                        }

                                        // Example: changeCount 3, a first query of 2 and a second
                                        // of 1 give "6 changes", while the row's leading number
                                        // still shows 3.
                                        description = $"{(uneqipmentCount + changeCount)} changes";
                                    }
                                    else if (prop.PropertyName == "process time" || prop.PropertyName == "seconds per sq m" || prop.PropertyName == "computed surface area" || prop.PropertyName == "weighted surface area")
                                    {
                                        // These four names and the three image names below all get
                                        // the same "N changes" text.
                                        description = $"{(changeCount)} changes";
                                    }
                                    else if (prop.PropertyName == "Image width")
                                    {
                                        description = $"{(changeCount)} changes";
                                    }
                                    else if (prop.PropertyName == "Image height")
                                    {
                                        description = $"{(changeCount)} changes";
                                    }
                                    else if (prop.PropertyName == "Image DPI")
                                    {
                                        description = $"{(changeCount)} changes";
                                    }
                                    else
                                    {
                                        // Remaining names show the ratio to the slab count: with
                                        // 10 ids and 4 changes, "4/10 changes" for a future cutoff
                                        // and "4/10" otherwise.
                                        description = isFuture ? $"{(changeCount)}/{_slabIds.Count} changes" : $"{(changeCount)}/{_slabIds.Count}";
                                    }


                                }
                                else
                                {
                                    // Reached when the first element's count is 0.
                                    description = "No changes";
                                }
                            }
                        }

                        // Written even when the tuple check failed, so such a property still has
                        // an entry, with Count 0.
                        results[prop.PropertyName] = new PropertyChangeInfo
                        {
                            PropertyName = prop.PropertyName,
                            Count = changeCount,
                            Description = description
                        };
                    }
                    catch (Exception ex)
                    {
                        // The error goes only to debug output; this property gets no entry and the
                        // remaining ones still run.
                        System.Diagnostics.Debug.WriteLine($"Error analyzing {prop.PropertyName}: {ex.Message}");
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Per-property analysis result: Count sets the row colour and the leading number, and
        /// Description becomes the text after the dash.
        /// </summary>
        private class PropertyChangeInfo
        {
            public string PropertyName { get; set; }
            public int Count { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// One row of the list; each setter raises PropertyChanged on every assignment, so bindings
        /// refresh when the analysis writes results on the UI thread.
        /// </summary>
        private class PropertyRevertItem : System.ComponentModel.INotifyPropertyChanged
        {
            private bool _isSelected;
            private string _propertyName;
            private Brush _changeInfoColor;
            private FontWeight _fontWeight;
            private string _changeInfo;

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            public string PropertyName
            {
                get { return _propertyName; }
                set { _propertyName = value; OnPropertyChanged(nameof(PropertyName)); }
            }

            public bool IsSelected
            {
                get { return _isSelected; }
                set { _isSelected = value; OnPropertyChanged(nameof(IsSelected)); }
            }

            public string ChangeInfo
            {
                get { return _changeInfo; }
                set { _changeInfo = value; OnPropertyChanged(nameof(ChangeInfo)); }
            }

            public Brush ChangeInfoColor
            {
                get { return _changeInfoColor; }
                set { _changeInfoColor = value; OnPropertyChanged(nameof(ChangeInfoColor)); }
            }

            public FontWeight FontWeight
            {
                get { return _fontWeight; }
                set { _fontWeight = value; OnPropertyChanged(nameof(FontWeight)); }
            }

            protected virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A row counts as "with changes" only when it is selected and its ChangeInfo is non-empty
        /// and contains neither "No changes" nor "Select properties"; the test is on the displayed
        /// text.
        /// </summary>
        private void UpdateStats()
        {
            int totalSelected = _allProperties.Count(p => p.IsSelected);
            int totalWithChanges = _allProperties.Count(p => p.IsSelected && !string.IsNullOrEmpty(p.ChangeInfo) 
                                                             && !p.ChangeInfo.Contains("No changes") 
                                                             && !p.ChangeInfo.Contains("Select properties"));

            // Example: 4 selected rows, 2 of them showing changes, read "Selected: 4
            // propertyset(s) | With Changes: 2".
            txtStats.Text = $"Selected: {totalSelected} propertyset(s) | With Changes: {totalWithChanges}";
        }

        /// <summary>
        /// Runs RevertOperation on a pool thread after a Yes confirmation. On success the dialog
        /// closes with a true result; on error it stays open and shows the collected messages.
        /// </summary>
        private async void RevertSelected_Click(object sender, RoutedEventArgs e)
        {
            // The cutoff is read once here, so the time in the confirmation is the same one passed
            // to RevertOperation.
            var selectedDateTime = GetSelectedDateTime();

            // Taken on the UI thread as a plain list for the pool thread.
            var selectedProperties = _allProperties
                .Where(p => p.IsSelected)
                .ToList();

            if (selectedProperties.Count == 0)
            {
                System.Windows.MessageBox.Show(
                    "Please select at least one property to restore.",
                    "No Properties Selected",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                return;
            }

            var confirmResult = System.Windows.MessageBox.Show(
                $"This will remove {selectedProperties.Count} property set(s) from {_slabIds.Count} remnant(s) that were calculated since {selectedDateTime:MM/dd/yyyy hh:mm tt}.\n\nThis action cannot be undone. Continue?",
                "Confirm Property Restore",
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning);

            // Any answer other than Yes leaves the data untouched.
            if (confirmResult != MessageBoxResult.Yes)
                return;

            try
            {
                // Update status callback
                var progress = new Progress<string>(status =>
                {
                    // Progress<string> is created on the UI thread, so each Report call from the
                    // pool thread runs this callback back on it, and the status text replaces the
                    // stats bar.
                    txtStats.Text = status;
                });

                // Perform revert
                var revertedCount = await Task.Run(() =>
                    RevertOperation(selectedProperties, selectedDateTime, progress));

                // Mark that slabs were modified
                _slabsModified = true;

                // Reached only when RevertOperation returned without throwing, meaning every
                // property ran without error.
                System.Windows.MessageBox.Show(
                    $"Successfully reverted property set(s) for {revertedCount} remnant(s)!",
                    "Restore Complete",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);

                // Setting DialogResult requires the window to have been opened with ShowDialog,
                // which then returns true to the opener.
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                // Properties before a failed one may already be restored.
                _slabsModified = true;

                // The exception message lists each failed property on its own line, so this box
                // shows all of them at once.
                System.Windows.MessageBox.Show(
                    $"Error reverting properties:\n\n{ex.Message}",
                    "Restore Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// A failed property does not stop the others; the failures are thrown together once all
        /// have run, so the caller reports them. revertedCount is never incremented, so the
        /// success message always reports 0.
        /// </summary>
        private int RevertOperation(List<PropertyRevertItem> properties, DateTime cutoffDate, IProgress<string> progress)
        {
            int revertedCount = 0;
            // Collects one "name: message" line per failed property; two failures give two lines
            // in the final exception.
            var failures = new List<string>();

            // One command serves every statement and helper call, for all properties in turn.
            using (var cmd = new SqlCommand())
            {
                cmd.Connection = _connection;
                // Get all slab IDs: each IN list below names them as the parameters @id0, @id1, ...
                var slabIdParams = string.Join(",", _slabIds.Select((id, index) => $"@id{index}"));

                // Properties run in list order, which is the order set in InitializeDialog.
                foreach (var property in properties)
                {
                    var propertyName = property.PropertyName;

                    try
                    {
                        // progress may be null, hence the ?.; each report replaces the previous
                        // status text.
                        progress?.Report($"Restoring {propertyName}...");

                        // Skip properties that don't store data in tributes
                        // hours_since_cut is calculated from Piecemark AND cutAngle, not stored in tributes
                        if (propertyName == "hours_since_cut")
                        {
                            // No write happens for this name, and it is not recorded as a failure.
                            continue;
                        }

                        // Process Time and seconds per sq m are stored in the GALLEVAN table
                        // They must be updated before deleting tributes
                        if (propertyName == "process time" || propertyName == "seconds per sq m")
                        {
                            // The column comes from two fixed literals, so only these identifiers
                            // are ever spliced into the SQL text.
                            string columnName = propertyName == "process time" ? "process_time" : "[seconds per sq m]";
                            progress?.Report($"Recalculating {propertyName}...");

                            // Reset to -1 and mark as dirty (force recalculation)
                            cmd.CommandText = $@"
                                UPDATE [dbo].[GALLEVAN]
                                SET {columnName} = -1, process_model_dirty = '1', [time calculated on] = @cutoff
                                WHERE id IN ({slabIdParams})";
                            cmd.CommandType = System.Data.CommandType.Text;
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@cutoff", cutoffDate);
                            for (int i = 0; i < _slabIds.Count; i++)
                                cmd.Parameters.AddWithValue($"@id{i}", _slabIds[i]);
                            // There is no continue here, so these two names go on to StringIsValid
                            // and the tribute deletion below.
                            cmd.ExecuteNonQuery();
                        }

                        // Special handling for image properties
                        if (propertyName == "Image width" || propertyName == "Image height" || propertyName == "Image DPI")
                        {
                            // Maps each image name to the view column that must hold a numeric
                            // value for a slab's rows to be deleted.
                            string columnName = propertyName == "Image width" ? "width_pixels" :
                                               propertyName == "Image height" ? "height_pixels" : "dpi";

                            // Delete set of properties greater than or equal to cutoff
                            cmd.CommandText = @"
                                                DELETE FROM [dbo].[GALLEVAN_EXTENDED_PROPERTIES] 
                                                WHERE [extended_properties_key] IN
                                                    (SELECT [key] FROM [dbo].[GALLEVAN_PROPERTY_NAMES] WHERE [value] = @name) 
                                                AND [sp_id] IN
                                                    (SELECT [guid] FROM [dbo].[GALLEVAN_PROPERTY_SETS] WHERE [slab_id] IN
                                                        (SELECT [id] from [Gallevan_Extended_Properties_View] WHERE [" + columnName + @"] IS NOT NULL AND TRY_CAST([" + columnName + @"] AS FLOAT) IS NOT NULL AND [id] IN (" + slabIdParams + @"))
                                                AND [extended_properties_change_date] >= @toc)";

                            // The statement removes rows for this property name whose property set
                            // belongs to a listed slab with a numeric value in the mapped column,
                            // limited to change dates at or after the cutoff.
                            cmd.CommandType = System.Data.CommandType.Text;
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@name", propertyName);
                            cmd.Parameters.AddWithValue("@toc", cutoffDate);
                            for (int i = 0; i < _slabIds.Count; i++)
                                cmd.Parameters.AddWithValue($"@id{i}", _slabIds[i]);
                            cmd.ExecuteNonQuery();

                            // Image names stop here and never reach the tribute path.
                            continue;
                        }
                        else if (propertyName != "computed surface area" && propertyName != "weighted surface area")
                        {
                            // Same validation as the analysis; a false result skips the property
                            // without recording a failure.
                            if (!StringIsValid(cmd, propertyName, _slabIds, cutoffDate))
                                continue;
                        }

                        // Get tributes before cutoff
                        var tributesList = TributesValueChangedSince(cmd, propertyName, _slabIds, cutoffDate);

                        // Same gate as AnalyzeProperties: nothing is deleted unless the first
                        // tuple holds one element per slab id and at least one element.
                        if (tributesList.Count >= 1 && tributesList[0].Item1.Count == _slabIds.Count)
                        {
                            if (tributesList[0].Item1.Count > 0)
                            {
                                // Item2 of the first tuple is passed to CanDeleteSlabtribute,
                                // which chooses between the full and the filtered delete.
                                var tp = tributesList[0].Item2; // Slabtribute properties

                                // Delete all entries for this property

                                // Special handling for properties that must be deleted from GALLEVAN_PROPERTY_NAMES
                                bool isIdealDeletion = (propertyName == "hours_since_cut" || 
                                                        propertyName == "process time" ||
                                                        propertyName == "seconds per sq m" ||
                                                        propertyName == "equipment_category");


                                // If the slabtribute is NOT a required or tagged tribute, remove it
                                if (CanDeleteSlabtribute(cmd, tp) || isIdealDeletion)
                                {
                                    // Delete set of properties greater than or equal to cutoff
                                    cmd.CommandText = @"
                                                        DELETE FROM [dbo].[GALLEVAN_EXTENDED_PROPERTIES] 
                                                        WHERE [extended_properties_key] IN
                                                            (SELECT [key] FROM [dbo].[GALLEVAN_PROPERTY_NAMES] WHERE [value] = @name) 
                                                        AND [sp_id] IN
                                                            (SELECT [guid] FROM [dbo].[GALLEVAN_PROPERTY_SETS] WHERE [slab_id] IN
                                                                (SELECT [id] from [dbo].[GALLEVAN] WHERE [id] IN (" + slabIdParams + @"))
                                                        AND [extended_properties_change_date] >= @toc)";

                                    // The full delete removes every row for this name in the
                                    // listed slabs' property sets dated at or after the cutoff,
                                    // whether tagged or not.
                                    cmd.CommandType = System.Data.CommandType.Text;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@name", propertyName);
                                    cmd.Parameters.AddWithValue("@toc", cutoffDate);
                                    for (int i = 0; i < _slabIds.Count; i++)
                                        cmd.Parameters.AddWithValue($"@id{i}", _slabIds[i]);
                                    cmd.ExecuteNonQuery();

                                    // Resets the shared command before the count query so no
                                    // parameters remain from the delete.
                                    cmd.CommandText = "";
                                    cmd.CommandType = System.Data.CommandType.Text;
                                    cmd.Parameters.Clear();
                                    // For ideal deletions in GALLEVAN_PROPERTY_NAMES 'if exist' check to fix any potential issues
                                    cmd.CommandText = "SELECT COUNT(*) AS CountBefore FROM [dbo].[vw_Slabtribute_OVERVIEW] WHERE NAME = @name";
                                    cmd.Parameters.AddWithValue("@name", propertyName);
                                    cmd.ExecuteNonQuery();
                                    // Stays -1 when no row is read, which skips the name deletion
                                    // below.
                                    int slabCountBefore = -1;
                                    using (var reader = cmd.ExecuteReader())
                                    {
                                        if (reader.Read())
                                        {
                                            slabCountBefore = Convert.ToInt32(reader["CountBefore"]);
                                        }
                                    }
                                    // Only when the overview view has no rows for this name are
                                    // its key rows deleted from GALLEVAN_PROPERTY_NAMES, and then
                                    // only keys the count view reports with cnt 0.
                                    if (slabCountBefore == 0)
                                    {
                                        cmd.CommandText = @"
                                                        DELETE FROM [dbo].[GALLEVAN_PROPERTY_NAMES]
                                                        WHERE  [key] IN
                                                        (SELECT  [key] FROM [dbo].[EXTENDED_PROPERTY_KEYS_WITH_COUNT] WHERE [value] = @name AND cnt = 0)";

                                        cmd.CommandType = System.Data.CommandType.Text;
                                        cmd.Parameters.Clear();
                                        cmd.Parameters.AddWithValue("@name", propertyName);
                                        cmd.Parameters.AddWithValue("@toc", cutoffDate);
                                        cmd.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    // Delete set of properties not for required or tagged tributes greater than or equal to cutoff
                                    cmd.CommandText = @"
                                                        DELETE FROM [dbo].[GALLEVAN_EXTENDED_PROPERTIES] 
                                                        WHERE [extended_properties_key] IN
                                                            (SELECT [key] FROM [dbo].[GALLEVAN_PROPERTY_NAMES] WHERE [value] = @name) 
                                                        AND NOT [extended_properties_key] IN
                                                            (SELECT [epk] FROM [dbo].[vw_Authorization_TagEpk])
                                                        AND [sp_id] IN
                                                            (SELECT [guid] FROM [dbo].[GALLEVAN_PROPERTY_SETS] WHERE [slab_id] IN
                                                                (SELECT [id] from [dbo].[GALLEVAN] WHERE [id] IN (" + slabIdParams + @"))
                                                        AND [extended_properties_change_date] >= @toc)";

                                    // The filtered delete keeps rows whose key appears in
                                    // vw_Authorization_TagEpk and removes the others dated at or
                                    // after the cutoff for the listed slabs.
                                    cmd.CommandType = System.Data.CommandType.Text;
                                    cmd.Parameters.Clear();
                                    cmd.Parameters.AddWithValue("@name", propertyName);
                                    cmd.Parameters.AddWithValue("@toc", cutoffDate);
                                    for (int i = 0; i < _slabIds.Count; i++)
                                        cmd.Parameters.AddWithValue($"@id{i}", _slabIds[i]);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catching here lets the remaining properties still run.
                        System.Diagnostics.Debug.WriteLine($"Error reverting {propertyName}: {ex.Message}");
                        failures.Add($"{propertyName}: {ex.Message}");
                    }
                }
            }

            if (failures.Count > 0)
                throw new InvalidOperationException(string.Join("\n", failures));

            return revertedCount;
        }

        /// <summary>
        /// Closing without setting DialogResult makes ShowDialog return false, and SlabsModified
        /// keeps its value.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
