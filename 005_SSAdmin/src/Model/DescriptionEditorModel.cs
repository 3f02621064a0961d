/*
 * Keeps an editable list of description migrations, each a Before and After PropertySet, loaded
 * from the complete, non-broken manufacturer choices when a database context is supplied. Adding,
 * removing or editing an item only sets a dirty flag. Reading TreeRoot then rebuilds a four-level
 * tree (material, manufacturer, product, name) from the After values. ApplyChanges sends one
 * parameterised UPDATE per changed item over a single connection. It reports rows changed, percent
 * done and accumulated SQL errors through bindable properties. Cursor, clipboard and selection
 * state for the editor view live here too.
 */
using TelbeRo;
using FenreLor;
using CalvoTia;
using Prism.Mvvm;
using GarteLio.GallevanDatabase;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace SSAdmin.Model
{
	public class DescriptionEditorModel : BindableBase
	{
		/// <summary>
		/// Null by default; ReloadData only loads items when a context is set.
		/// </summary>
		public GallevanDBDataContext Database { get; private set; }

		public ObservableCollection<MigrationItem> Items { get; private set; }
		/// <summary>
		/// Each read rebuilds first if the tree is dirty. It returns a new list of the top-level
		/// material nodes; the root, whose data is null, is never exposed.
		/// </summary>
		public ReadOnlyCollection<TreeNode<MigratedNode>> TreeRoot
		{
			get
			{
				BuildTree();
				return new ReadOnlyCollection<TreeNode<MigratedNode>>(treeRoot.Children.ToList());
			}
		}
		public List<String> Finishes { get; private set; }

		#region Member Variables
		TreeNode<MigratedNode> treeRoot;
		/// <summary>
		/// Starts true so the first TreeRoot read builds the tree.
		/// </summary>
		bool _treeNeedsUpdate = true;
		bool _changing;

		int _changedCount;
		int _changePercent;
		string _changeErrors;

		string _clipboard;
		List<MigrationItem> _selected;
		#region Cursor selection
		/// <summary>
		/// -1 means no column is selected; InsertNewMigration requires it to be at least 0.
		/// </summary>
		int _selcol = -1; // Selected Column
		MigrationItem _selitem_data; // Selected Item data
		TreeNode<MigratedNode> _selnode; // Selected Node (for columns other than 0)
		#endregion // Cursor selection
		#endregion // Member Variables

		#region Construction
		public DescriptionEditorModel( GallevanDBDataContext database = null )
		{
			Database = database;
			Items = new ObservableCollection<MigrationItem>();
			Finishes = new List<string>();

			ReloadData();
		}

		private void BuildFinishes()
		{
			// The second '-'-separated piece of each After name becomes a finish, so
			// "Granite-Polished" gives "Polished". Null names and names with no '-' add nothing,
			// and duplicates collapse before sorting.
			var set = Items.Select(i => i.After.Name?.Split('-')).Where(p => p != null && p.Length > 1).Select(p => p[1]).ToHashSet().OrderBy(s => s).ToList();
			Finishes.Clear();
			Finishes.AddRange(set);
		}
		#endregion // Construction
		public void ReloadData()
		{
			// re-initialize Finishes inventory for the Description ComboBox
			if (Database is GallevanDBDataContext)
			{
				Items.Clear();
				foreach (var item in CachedInventoryRecords())
				{
					Add(item);
				}
				BuildFinishes();
			}
			// Marked dirty even when no database was given, so the tree is rebuilt from whatever
			// Items holds.
			TreeNeedsRebuild = true;
		}

		private void UpdateEditorText()
		{

		}

		public void Add(MigrationItem item)
		{
			item.PropertyChanged += Item_PropertyChanged;
			Items.Add(item);
			TreeNeedsRebuild = true;
		}

		/// <summary>
		/// Callers may only mark the tree dirty; reading the flag stays inside BuildTree.
		/// </summary>
		public bool TreeNeedsRebuild { private get => _treeNeedsUpdate; set => _treeNeedsUpdate = value; }
		/// <summary>
		/// Any change relayed by an item, including HasChanges from its property sets, invalidates
		/// the tree; the rebuild waits for the next TreeRoot read.
		/// </summary>
		private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			UpdateEditorText();
			TreeNeedsRebuild = true;
		}

		public void Remove(MigrationItem item)
		{
			// Items not in the list are ignored; unsubscribing stops a removed item from dirtying
			// the tree.
			if (Items.Contains(item))
			{
				item.PropertyChanged -= Item_PropertyChanged;
				Items.Remove(item);
				TreeNeedsRebuild = true;
			}
		}

		public void Add(List<MigrationItem> items)
		{
			// Keeps only items whose Before differs from After and whose After has at least one
			// non-empty field; unchanged items and blank targets are dropped.
			var validOps = items.Where(x => x.Before.CompareTo(x.After) != 0 && (!string.IsNullOrEmpty(x.After.Material) || !string.IsNullOrEmpty(x.After.Manufacturer) || !string.IsNullOrEmpty(x.After.Product) || !string.IsNullOrEmpty(x.After.Name))).ToList();
			foreach (var item in validOps)
			{
				Add(item);
			}
		}
		private void AddInventory()
		{
			List<MigrationItem> added = new List<MigrationItem>();
			string specials;
			foreach (var item in CachedInventoryRecords())
			{
				var ps = item.After;
				// Names without a space are skipped; specials keeps the text from the first space
				// on, including that space.
				if (ps.Name == null || ps.Name.IndexOf(" ") < 0) continue;
				specials = ps.Name.Substring(ps.Name.IndexOf(" "));
				foreach (var finish in Finishes.Where(f => specials.EndsWith(f)))
				{
					// The product becomes the name minus the finish and its separator, and the
					// finish becomes the name. For "Black Galaxy Polished" with finish "Polished",
					// 21 - 9 = 12 leaves the product "Black Galaxy". The item has no Before, so
					// the filter in Add keeps it.
					var after = new PropertySet(ps.Material, ps.Manufacturer, ps.Name.Substring(0, ps.Name.Length - (finish.Length + 1)), finish);
					added.Add(new MigrationItem(null, after));
				}
			}
			Add(added);
		}

		private List<MigrationItem> CachedInventoryRecords()
		{
			// The one PropertySet serves as both Before and After, so a freshly loaded item
			// compares as unchanged. Product is always null.
			return Database.Slabtribute_ManufacturersChoices.Where(i => !i.Broken && i.IsComplete).Select(i => new PropertySet(i.Slabtribute_Material.Name, i.Slabtribute_Manufacturer.Name, null, i.RockName)).Select(ps => new MigrationItem(ps, ps)).ToList();
		}

		public bool ApplyingChanges
		{
			get => _changing;
			set => SetProperty(ref _changing, value);
		}
		public int SlabsChanged
		{
			get => _changedCount;
			set => SetProperty(ref _changedCount, value);
		}
		public int ChangePercentComplete
		{
			get => _changePercent;
			set => SetProperty(ref _changePercent, value);
		}
		/// <summary>
		/// Writes every edited description to the slabs that carry its Before description.
		/// </summary>
		public void ApplyChanges( CancellationToken token )
		{
			// The finally block clears the flag even when a non-SQL exception escapes the update
			// loop.
			ApplyingChanges = true;
			try
			{
				Errors = null;
				SlabsChanged = 0;
				ChangePercentComplete = 0;
				// The changed items are snapshotted before any update runs.
				ProcessChanges5(Items.Where(i => i.HasChanges()).ToList(), token);
			}
			finally
			{
				ApplyingChanges = false;
			}
		}
		public string Errors
		{
			get => _changeErrors;
			set => SetProperty(ref _changeErrors, value);
		}

		/// <summary>
		/// The slabs whose four description fields equal the item's Before set take its After set;
		/// a finish to add is appended to the name. A null field matches only a null column.
		/// </summary>
		private const string UpdateSlabDescriptions =
			"UPDATE dbo.Slabs SET Material = @AfterMaterial, Manufacturer = @AfterManufacturer, Product = @AfterProduct, " +
			"Name = CASE WHEN @Finish = '' THEN @AfterName ELSE @AfterName + ' ' + @Finish END " +
			"WHERE (Material = @BeforeMaterial OR (Material IS NULL AND @BeforeMaterial IS NULL)) " +
			"AND (Manufacturer = @BeforeManufacturer OR (Manufacturer IS NULL AND @BeforeManufacturer IS NULL)) " +
			"AND (Product = @BeforeProduct OR (Product IS NULL AND @BeforeProduct IS NULL)) " +
			"AND (Name = @BeforeName OR (Name IS NULL AND @BeforeName IS NULL))";

		/// <summary>
		/// Runs the items one by one until the token is cancelled, counting the slabs changed and
		/// the share of items done; an item that fails adds its error and the rest go on.
		/// </summary>
		private void ProcessChanges5( List<MigrationItem> completed, CancellationToken token )
		{
			using (var connection = Database.GetCreateSqlConnection())
			{
				connection.Open();
				// Cancellation is checked before each item; updates already executed are not
				// undone.
				for (int i = 0; i < completed.Count && !token.IsCancellationRequested; i++)
				{
					// A fresh command per item; UpdateSQLParameters also clears any parameters
					// before adding its own.
					using (var cmd = new SqlCommand(UpdateSlabDescriptions, connection))
					{
						try
						{
							// SlabsChanged accumulates the rows each UPDATE reports as affected.
							if (completed[i].UpdateSQLParameters(cmd))
								SlabsChanged += cmd.ExecuteNonQuery();
						}
						catch (SqlException e)
						{
							// Errors starts as null, and concatenating onto null gives just the
							// new line. One failing item does not stop the rest.
							Errors += $"{completed[i]}: {e.Message}{Environment.NewLine}";
						}
					}
					// Integer percentage after each item; three items report 33, 66, then 100. The
					// loop body only runs when Count is above zero.
					ChangePercentComplete = (i + 1) * 100 / completed.Count;
				}
			}
		}

		#region Properties
		public string Clipboard
		{
			get => _clipboard;
			set => _clipboard = value; // no need to raise change events for this property
		}
		public List<MigrationItem> Selected { get => _selected; private set => SetProperty(ref _selected, value); }
		public int SelectedColumn { get => _selcol; set => SetProperty(ref _selcol, value); }
		public MigrationItem SelectedItem { get => _selitem_data; set => SetProperty(ref _selitem_data, value); }
		public TreeNode<MigratedNode> SelectedNode { get => _selnode; set => SetProperty(ref _selnode, value); }
		#endregion // Properties
		public void InsertNewMigration()
		{
			// IndexOf returns -1 for a null or unlisted selection, so nothing is inserted.
			// Otherwise a blank item goes before the selected one.
			int index = Items.IndexOf(_selitem_data);
			if (_selcol>=0 && index>=0)
			{
				var item = new MigrationItem();
				item.PropertyChanged += Item_PropertyChanged;
				Items.Insert(index, item);
				TreeNeedsRebuild = true;
			}
		}

		private bool FindNode( TreeNode<MigratedNode> node, MigrationItem item )
		{
			// Matches one level at a time with ordinal, case-sensitive Equals. It descends through
			// children until a level-3 leaf also matches.
			string olditem = item.GetValueAtLevel(node.Data.Level);
			return node.Data.Value.Equals(olditem) && (node.Data.Level == 3 || node.Children.Any(child=>FindNode(child, item)));
		}
		/// <summary>
		/// Only searches when no searchList is passed, and returns null otherwise. Reading TreeRoot
		/// may rebuild the tree first. The result is a Clone of the first top-level node leading to
		/// a leaf that matches all four of the item's After values.
		/// </summary>
		public TreeNode<MigratedNode> FindNode( MigrationItem item, List<MigratedNode> searchList = null )
		{
			// Find and copy (clone) the tree node(s) that match the given MigrationItem.
			if (searchList == null)
			{
				var treenode = TreeRoot.AsEnumerable<TreeNode<MigratedNode>>();
				return treenode.Where(node=>FindNode(node, item)).Select(node=>node.Clone()).FirstOrDefault();
			}
			return null;
		}
		private void BuildTree()
		{
			if ( TreeNeedsRebuild )
			{
				treeRoot = new TreeNode<MigratedNode>(null);
				foreach ( MigrationItem item in Items )
				{
					var parent = treeRoot;
					for ( int level = 0; level < 4; level++ )
					{
						string searchText = item.GetValueAtLevel(level);
						// Matching ignores case and treats two nulls as equal. So "Granite" and
						// "granite" share one node, which takes its value from the item that
						// created it.
						var node = parent.Children.FirstOrDefault(n => string.Equals(n.Data.Value, searchText, StringComparison.OrdinalIgnoreCase));
						// Level 3 always gets a new leaf, so every item has its own leaf even when
						// all four values repeat another item's.
						if (node == null || level == 3)
						{
							parent.Add(node = new TreeNode<MigratedNode>(new MigratedNode(level, item)));
						}
						parent = node;
					}
				}
				TreeNeedsRebuild = false;
				// The flag is cleared before raising, so a binding that re-reads TreeRoot gets the
				// built tree without another rebuild.
				RaisePropertyChanged(nameof(TreeRoot));
			}
		}
	}
}
