using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Input;
using GarteLio;
using GarteLio.GallevanDatabase;
using SSAdmin.Model;
using FenreLor;
using GarteLio.Slabtributes.Migrations;
using System.Collections.ObjectModel;

namespace SSAdmin.ViewModel
{
    public partial class DescriptionEditorViewModel : Prism.Mvvm.BindableBase
    {
        private ServiceContracts.GallevanDBDataContext db => _descModel.db;

        DescriptionEditorModel _descModel;
        public CollectionViewSource Migrations { get; private set; }
        CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// Gets the hierarchy used to display the migrations in the tree view.
        /// </summary>
        public ObservableCollection<TreeNode<MigratedNode>> Tree { get; private set; }

        private TreeNode<MigratedNode> _selectedNode;                  // VM owns tree selection
        private List<(MigrationItem item, int columnIdx)> _selectedCells = new List<(MigrationItem item, int columnIdx)>();
        private MigrationItem _selectedItem;
        private bool _applyingChanges;
        private int _changePercentComplete;

        public DescriptionEditorViewModel()
        {
            Migrations = new CollectionViewSource();
            Migrations.Filter += CommandsView_FilterEventHandler;

            Tree = new ObservableCollection<TreeNode<MigratedNode>>();
            Subscribe();

            List<VendorFinish> finish = CommonDatabaseFunctions.GetVendorFinish();
            foreach (VendorFinish item in finish)
            {
                Finishes.Add(item.Name);
            }
        }

        public DescriptionEditorViewModel(DescriptionEditorModel model)
        {
            _descModel = model;

            Migrations = new CollectionViewSource();
            Migrations.Filter += CommandsView_FilterEventHandler;

            Tree = new ObservableCollection<TreeNode<MigratedNode>>();
            Subscribe();

            List<VendorFinish> finish = CommonDatabaseFunctions.GetVendorFinish();
            foreach (VendorFinish item in finish)
            {
                Finishes.Add(item.Name);
            }
        }

        // Listen for table refreshes from the model
        void Subscribe()
        {
            if (_descModel != null)
                _descModel.PropertyChanged += OnModelPropertyChanged;
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only column, header and ID range changes refresh errors and regroup the list; other
            // model properties are ignored.
            if (new[] { nameof(DescriptionEditorModel.ColumnCount),
                nameof(DescriptionEditorModel.ColumnHeaders),
                nameof(DescriptionEditorModel.LowestSelectedID),
                nameof(DescriptionEditorModel.HighestSelectedID) }.Any(name => name == e.PropertyName))
            {
                OnPropertyChanged(nameof(Errors));
                OnPropertyChanged(nameof(HasErrors));

                var grp = new PropertyGroupDescription("MigrationInfo.Group");
                // Grouping is cleared before adding so repeated refreshes never stack duplicate
                // group levels.
                Migrations.GroupDescriptions.Clear();
                Migrations.GroupDescriptions.Add(grp);
                ICollectionView dataView = Migrations.View;
                dataView?.Refresh();
            }
        }

        // ---------------- VALIDATION PASS-THROUGH ----------------

        public bool HasErrors
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Errors);
            }
        }

        public string Errors
        {
            get
            {
                return _descModel.Errors;
            }
        }

        // ---------------- APPLY / SAVE ----------------

        public async Task ApplyChanges()
        {
            // Nothing to apply when no cells are selected and no cell holds a pending change.
            if (!(SelectedCells.Any() || _descModel.Cells.Any(c => c.HasChange)))
                return;

            // 1) Snapshot “before” BEFORE we push the grid into the model
            UpdateCellSelection();
            // Column 0 is dropped and the rest shift down by one, so grid column 3 reads
            // CommandInfos[2].
            var cellSnapshot = SelectedCells
                .Select(t => (t.item, t.columnIdx - 1))
                .Where(t => t.Item2 > -1)
                .ToList();

            // 2) Force-push latest textbox contents into model
            foreach (var (item, colExclf0) in cellSnapshot)
            {
                // Assumes every shifted index is within CommandInfos.
                var meta = DescriptionEditorModel.CommandInfos[colExclf0];
                item.AddTransform(meta.Prefix, meta.Suffix); // model will mark Changed/Modified
            }

            // 3) Mutate (does NOT write DB)
            _descModel.ApplyCommands.Execute(null);

            // 4) Persist deterministically, then refresh
            try
            {
                // The flag is set only around the save and reload, so the finally below always
                // clears it even if the save throws.
                ApplyingChanges = true;

                // 4.1 – write every pending change (Slab, SlabImage, RemnantImage)
                await _descModel.SaveChangesAsync();

                // 4.2 – invalidate tracking so the Load path re-materializes fresh entities
                db.ClearAllCacheAndChanges();

                // 4.3 – rebuild tree
                await PopulateTreeAsync();

                // 4.4 – clear flags only AFTER successful save on existing rows
                foreach (var item in _descModel.Descriptions)
                {
                    // Flags are cleared only after the save and reload succeed, so a failure
                    // leaves them marking unsaved rows.
                    if (item.Changed) item.Changed = false;
                    if (item.Modified) item.Modified = false;
                }
            }
            finally
            {
                ApplyingChanges = false;
            }
        }

        // ---------------- VIEW HELPERS (UI PROPERTIES) ----------------

        public ICommand ClearCommand { get; private set; }
        public ICommand InsertNewRowCommand { get; private set; }
        public ICommand DeleteRowCommand { get; private set; }
        public ICommand CancelChangesCommand { get; private set; }
        public ICommand ExitCommand { get; private set; }

        private List<string> _finishes = new List<string>();
        public List<string> Finishes { get { return _finishes; } }

        /// <summary>
        /// VM is the source of truth for the selected node in the tree.
        /// </summary>
        public TreeNode<MigratedNode> SelectedNode
        {
            get => _selectedNode;
            set
            {
                // Reselecting the same node does nothing, avoiding a repeat command rebuild.
                if (ReferenceEquals(_selectedNode, value)) return;
                _selectedNode = value;

                // Whenever tree node changes, refresh the item list & command source.
                if (_selectedNode?.Data?.FirstOrDefault() is MigrationInfo mi)
                {
                    // Keeps items whose group flags are all contained in the node's group.
                    var items = _descModel.FlatMigrations
                              .OfType<MigrationItem>()
                              .Where(mig => mi.Group.HasFlag(mig.Group))
                              .ToList();

                    _descModel.UpdateCommands(items);

                    var newSource = _descModel.Descriptions; // this is an ObservableCollection<MigrationItem>

                    // The source is only reassigned when the collection instance differs, so the
                    // view keeps its state.
                    if (!ReferenceEquals(Migrations.Source, newSource))
                    {
                        Migrations.Source = newSource;
                    }
                }

                OnPropertyChanged(nameof(SelectedNode));
            }
        }

        /// <summary>
        /// The set of selected cells (item + column index) coming from the view.
        /// </summary>
        public List<(MigrationItem item, int columnIdx)> SelectedCells
        {
            get => _selectedCells;
            set
            {
                // Equal sequences are ignored; null is stored as an empty list so readers never
                // see null.
                if (ReferenceEquals(_selectedCells, value)) return;   // cheap guard
                if (value != null && _selectedCells.SequenceEqual(value)) return;
                _selectedCells = value ?? new List<(MigrationItem item, int columnIdx)>();
                OnPropertyChanged(nameof(SelectedCells));
            }
        }

        public MigrationItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (ReferenceEquals(_selectedItem, value))
                    return;

                _selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        public bool ApplyingChanges
        {
            get => _applyingChanges;
            set { if (value != _applyingChanges) { _applyingChanges = value; OnPropertyChanged(nameof(ApplyingChanges)); } }
        }

        public int ChangePercentComplete
        {
            get => _changePercentComplete;
            set
            {
                if (value != _changePercentComplete)
                {
                    _changePercentComplete = value;
                    OnPropertyChanged(nameof(ChangePercentComplete));
                }
            }
        }

        /// <summary>
        /// Counted afresh on each read.
        /// </summary>
        public int SlabsChanged => _descModel.Cells.AsParallel().Count(c => c.HasChange);

        public bool IsDirty()
        {
            bool changed = false;
            // Without a model context there is nothing tracked, so nothing counts as dirty.
            if (db == null) return false;

            ChangeSet cs = db.GetChangeSet();
            // Any pending insert, update or delete marks the context dirty.
            if (cs.Inserts.Any() | cs.Updates.Any() | cs.Deletes.Any())
            {
                changed = true;
            }
            return changed;
        }
    }
}
