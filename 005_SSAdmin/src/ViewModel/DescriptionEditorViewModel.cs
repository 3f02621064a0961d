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
using System.Collections.ObjectModel;

namespace SSAdmin.ViewModel
{
    public partial class DescriptionEditorViewModel : Prism.Mvvm.BindableBase
    {
        private GallevanDBDataContext db => _descModel?.Database;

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
        }

        public DescriptionEditorViewModel(DescriptionEditorModel model)
        {
            _descModel = model;

            Migrations = new CollectionViewSource();
            Migrations.Filter += CommandsView_FilterEventHandler;

            Tree = new ObservableCollection<TreeNode<MigratedNode>>();
            Subscribe();
            Finishes.AddRange(model.Finishes);

            Migrations.Source = model.Items;
            InsertNewRowCommand = new Prism.Commands.DelegateCommand(model.InsertNewMigration);
            DeleteRowCommand = new Prism.Commands.DelegateCommand(() => model.Remove(SelectedItem));
            CancelChangesCommand = new Prism.Commands.DelegateCommand(() => _cancellationTokenSource?.Cancel());
            PopulateTreeAsync();
        }

        // Listen for table refreshes from the model
        void Subscribe()
        {
            if (_descModel != null)
                _descModel.PropertyChanged += OnModelPropertyChanged;
        }

        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Errors come while changes are applied, off the user interface thread, so they only
            // pass on; a rebuilt tree refreshes errors and regroups the list. Other model
            // properties are ignored.
            if (e.PropertyName == nameof(DescriptionEditorModel.Errors))
            {
                OnPropertyChanged(nameof(Errors));
                OnPropertyChanged(nameof(HasErrors));
            }
            else if (e.PropertyName == nameof(DescriptionEditorModel.TreeRoot))
            {
                OnPropertyChanged(nameof(Errors));
                OnPropertyChanged(nameof(HasErrors));

                // Grouped by material, the tree's top level.
                var grp = new PropertyGroupDescription("After.Material");
                // Grouping is cleared before adding so repeated refreshes never stack duplicate
                // group levels.
                Migrations.GroupDescriptions.Clear();
                Migrations.GroupDescriptions.Add(grp);
                Migrations.View?.Refresh();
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
            // Nothing to apply when no description holds a pending change.
            if (!_descModel.Items.Any(i => i.HasChanges()))
                return;

            // 1) Push the grid's cell selection into the model
            UpdateCellSelection();

            try
            {
                // The flag is set only around the save and reload, so the finally below always
                // clears it even if the save throws.
                ApplyingChanges = true;
                _cancellationTokenSource = new CancellationTokenSource();

                // 2) write every pending change to the slabs; CancelChangesCommand stops it
                await Task.Run(() => _descModel.ApplyChanges(_cancellationTokenSource.Token));

                // 3) re-read the descriptions and rebuild the tree
                _descModel.ReloadData();
                await PopulateTreeAsync();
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

                // Whenever tree node changes, refresh the item list (filtered to the node).
                _descModel.SelectedNode = _selectedNode;
                var newSource = _descModel.Items; // this is an ObservableCollection<MigrationItem>

                // The source is only reassigned when the collection instance differs, so the
                // view keeps its state.
                if (!ReferenceEquals(Migrations.Source, newSource))
                {
                    Migrations.Source = newSource;
                }
                Migrations.View?.Refresh();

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
        /// The descriptions with a pending change, counted afresh on each read.
        /// </summary>
        public int SlabsChanged => _descModel.Items.Count(i => i.HasChanges());

        public bool IsDirty()
        {
            bool changed = false;
            // Without a model context there is nothing tracked, so nothing counts as dirty.
            if (db == null) return false;

            // Any pending insert, update or delete marks the context dirty.
            if (db.ChangeTracker.HasChanges())
            {
                changed = true;
            }
            return changed;
        }

        // ---------------- TREE AND SELECTION ----------------

        /// <summary>
        /// The tree the window shows.
        /// </summary>
        public ObservableCollection<TreeNode<MigratedNode>> TreeViewItems => Tree;

        /// <summary>
        /// Refills the tree from the model's, on the calling (user interface) thread: reading the
        /// model's tree may rebuild it, which regroups the list.
        /// </summary>
        public Task PopulateTreeAsync()
        {
            Tree.Clear();
            foreach (var node in _descModel.TreeRoot)
                Tree.Add(node);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The last selected cell becomes the model's selected item and column.
        /// </summary>
        void UpdateCellSelection()
        {
            if (!SelectedCells.Any())
                return;
            var (item, columnIdx) = SelectedCells.Last();
            _descModel.SelectedItem = item;
            _descModel.SelectedColumn = columnIdx;
        }

        /// <summary>
        /// Shows only the descriptions under the selected tree node: those equal to its item at its
        /// level and every level above it (compared as the tree shares them, ignoring case).
        /// </summary>
        void CommandsView_FilterEventHandler(object sender, FilterEventArgs e)
        {
            var node = SelectedNode?.Data;
            e.Accepted = node == null || e.Item is MigrationItem item && Enumerable.Range(0, node.Level + 1)
                .All(level => string.Equals(item.GetValueAtLevel(level), node.SourceItem.GetValueAtLevel(level), StringComparison.OrdinalIgnoreCase));
        }

        void OnPropertyChanged(string propertyName) => RaisePropertyChanged(propertyName);
    }
}
