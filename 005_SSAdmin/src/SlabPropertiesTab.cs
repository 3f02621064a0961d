/*
 * A user control for editing a set of slab attribute definitions. It shows the definitions as root
 * nodes of one tree and the choices of a definition in a second tree, each node carrying its
 * object in Tag. Editing the heading, adding, moving, dragging, duplicating and removing all
 * change the in-memory objects of the set directly and enable Save and Cancel. Save checks the
 * names of custom definitions, then writes the whole set through NWDatabase; Cancel reads the set
 * again from its database. DefinitionSet must be assigned before any method that reads
 * DefinitionEntries runs, because that property reads through the set with no null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MWControlSuite;
using TelbeRo;
using SSAdmin.ViewModel;
using ServiceContracts;
using GarteLio;
using GarteLio.Slabtributes;
using Gallevan;
using GarteLio.GallevanDatabase;
using PelleVio;
using OfficeOpenXml;
using SlabtributeChoice = GarteLio.SlabtributeChoice;

namespace SSAdmin
{
	public partial class SlabPropertiesTab : UserControl
	{
		/// <summary>
		/// The list reference the set held when it was assigned to DefinitionSet; it is not
		/// refreshed if the set later swaps its list.
		/// </summary>
		private List<SlabtributeDef> rememberDefSetDefinitionEntries;

		private ServiceContracts.GallevanDBDataContext database;

		private GarteLio.GallevanDatabase.GallevanDBDataContext efDatabase;

		private SlabtributeDefinitionSet definitionSet;

		/// <summary>
		/// Set true and false by the focus events of the order-values grid.
		/// </summary>
		private bool hasFocus;

		public SlabPropertiesTab()
		{
			this.InitializeComponent();
			this.FillWebColors();
			this.SetControlsEnabled();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// This control defines no shortcut keys of its own: the keys go on to the form.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Definitions are only ever root nodes of treeDefinitions, so a selected child node, or no
		/// selection, gives null.
		/// </summary>
		private SlabtributeDef ActiveDefinition
		{
			get
			{
				if (this.treeDefinitions.SelectedNode != null && this.treeDefinitions.SelectedNode.Parent == null)
				{
					return (SlabtributeDef)this.treeDefinitions.SelectedNode.Tag;
				}
				return null;
			}
		}

		public ServiceContracts.GallevanDBDataContext Database
		{
			set
			{
				this.database = value;
			}
			get
			{
				return this.database;
			}
		}

		public GarteLio.GallevanDatabase.GallevanDBDataContext EFDatabase
		{
			get
			{
				return this.efDatabase;
			}
			set
			{
				this.efDatabase = value;
			}
		}

		private void FillWebColors()
		{
			// Fixed RGB pairs, a dark and a light shade for each of three groups.
			this.attributeDarkColor = Color.FromArgb(232, 216, 196);
			this.attributeLightColor = Color.FromArgb(249, 245, 240);
			this.data_DarkColor = Color.FromArgb(153, 185, 196);
			this.data_LightColor = Color.FromArgb(193, 218, 218);
			this.list_DarkColor = Color.FromArgb(152, 202, 156);
			this.list_LightColor = Color.FromArgb(214, 240, 217);
		}

		private void SetControlsEnabled()
		{
			// Duplicate, Edit and Add follow the same test that ActiveDefinition uses: a selected
			// root node.
			this.butDefinitionDuplicate.Enabled = (this.treeDefinitions.SelectedNode != null && this.treeDefinitions.SelectedNode.Parent == null);
			this.butDefinitionEdit.Enabled = (this.treeDefinitions.SelectedNode != null && this.treeDefinitions.SelectedNode.Parent == null);
			this.butAdd.Enabled = (this.treeDefinitions.SelectedNode != null && this.treeDefinitions.SelectedNode.Parent == null);
			// Remove takes the selected choice off the active definition.
			this.butRemove.Enabled = (this.ActiveDefinition != null && this.treeChoices.SelectedNode != null);
			// The list-item controls are hidden on every call, whatever is selected.
			this.lblListItemIndex.Visible = (this.comboListItems.Visible = (this.chkListItemDefault.Visible = (this.mtbListItemIndex.Visible = false)));
			// Filter options show only for a definition whose type value is 145, 104, 103 or 125;
			// the maximum length only for 103.
			this.grpFilterOptions.Visible = (this.ActiveDefinition != null && ((int)this.ActiveDefinition.Type == 145 || (int)this.ActiveDefinition.Type == 104 || (int)this.ActiveDefinition.Type == 103 || (int)this.ActiveDefinition.Type == 125));
			this.txtHelpText.Visible = (this.ActiveDefinition != null);
			this.udMaxLength.Visible = (this.ActiveDefinition != null && (int)this.ActiveDefinition.Type == 103);
		}

		private void DefinitionSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The tree is built again from the changed set.
			this.CancelChanges();
		}

		public SlabtributeDefinitionSet DefinitionSet
		{
			get
			{
				return this.definitionSet;
			}
			set
			{
				// The old set's handler is detached first, so a replaced set can no longer trigger
				// a rebuild of this control.
				if (this.definitionSet != null)
				{
					this.DefinitionSet.PropertyChanged -= this.DefinitionSet_PropertyChanged;
				}
				this.definitionSet = value;
				if (this.definitionSet != null)
				{
					this.rememberDefSetDefinitionEntries = this.definitionSet.definitions;
					this.DefinitionSet.PropertyChanged += this.DefinitionSet_PropertyChanged;
				}
			}
		}

		private List<SlabtributeDef> DefinitionEntries
		{
			get
			{
				return DefinitionSet.definitions;
			}
		}

		public void SaveSlabtributes()
		{
			NWSAInfo nwdatabaseInfo = NWDatabase.BaseInfo.NWDatabaseInfo;
			// A custom definition's name becomes a column of the database, so one that is not a
			// valid column name is named to the user and nothing is saved.
			string invalidNames = string.Empty;
			bool namesValid = true;
			// Only custom definitions with a name are checked; every name is tested (no early
			// exit), so the message lists all bad names at once.
			foreach (SlabtributeDef definition in this.DefinitionEntries.Where(definition => definition.Custom && definition.Name != null))
			{
				namesValid &= this.ValidateName(definition.Name, ref invalidNames);
			}
			if (!namesValid)
			{
				nwdatabaseInfo.MessageResults(new List<string> { "Names may hold only letters, digits, '_' and '-': " + invalidNames.TrimEnd(',', ' ') }, "Save Slabtribute Definition");
				return;
			}
			// The tree is rebuilt only when MessageResults returns true for the save results;
			// otherwise the unsaved edits stay on screen.
			if (nwdatabaseInfo.MessageResults(NWDatabase.SaveSlabtributeDefinitions(this.definitionSet), "Save Slabtribute Definition"))
			{
				this.CancelChanges();
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			this.SaveSlabtributes();
		}

		public bool isNumeric(string val, NumberStyles NumberStyle)
		{
			double result;
			// Parsing uses the current culture, so decimal and group separators follow the user's
			// regional settings.
			return double.TryParse(val, NumberStyle, CultureInfo.CurrentCulture, out result);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The set is read again from the database, so the edits not yet saved are dropped.
			this.DefinitionSet = new SlabtributeDefinitionSet(this.DefinitionSet.Database);
			this.CancelChanges();
		}

		private void dataGridViewOrderValues_GotFocus(object sender, EventArgs e)
		{
			this.hasFocus = true;
		}

		private string getName(SlabtributeChoice c, bool includePath = true)
		{
			// Falls back from Name to Code to DefaultHeading, the first that is not null.
			return (c.Name != null) ? c.Name : ((c.Code != null) ? c.Code : c.DefaultHeading);
		}

		private void attributeLabelDefault_PointClick(object sender, EventArgs e)
		{
			// Clicking the default label checks the selected definition node; a node already
			// checked is left alone.
			if (!this.treeDefinitions.SelectedNode.Checked)
			{
				this.treeDefinitions.SelectedNode.Checked = true;
			}
		}

		private bool ValidateName(string name, ref string invalidNames)
		{
			// The pattern matches any single character outside ASCII letters, digits, '_' and '-';
			// for example "Wall Height" fails on its space, while "Wall_Height-2" passes.
			Regex regex = new Regex("[^a-zA-Z0-9_-]");
			if (regex.IsMatch(name))
			{
				// Each failing name adds an entry followed by ", ", and the caller trims the last
				// separator before showing the list.
				invalidNames = invalidNames + '"' + regex.Replace(name, string.Empty) + "\", ";
				return false;
			}
			return true;
		}

		private void CancelEdit_Click(object sender, EventArgs e)
		{
			this.CancelChanges();
		}

		private TreeNode GetNodeAtPoint(TreeView treeView, Point point)
		{
			TreeNode result = null;
			// Callers pass screen coordinates (Cursor.Position, or the drag event's X and Y), so
			// the point is converted to tree coordinates first.
			Point clientPoint = treeView.PointToClient(point);
			TreeNode nodeAt = treeView.GetNodeAt(clientPoint);
			if (nodeAt == null)
			{
				int distanceFromRight = treeView.Bounds.Right - clientPoint.X;
				// With nothing under the point, the test holds for a client X above 20 up to the
				// tree's right edge; for example X = 150 in a tree whose right edge is at 300
				// gives 150, which is within 0 to 279, so the last root node is returned.
				if (distanceFromRight >= 0 && distanceFromRight < treeView.Bounds.Right - 20 && treeView.Nodes.Count > 0)
				{
					result = treeView.Nodes[treeView.Nodes.Count - 1];
				}
			}
			else
			{
				result = nodeAt;
			}
			return result;
		}

		public void Save()
		{
			// Runs the same path as the Save button.
			this.btnSave_Click("Save", new EventArgs());
		}

		private void droppedTextbox_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.AllowedEffect;
		}

		private void txtCode_TextChanged(object sender, EventArgs e)
		{
			this.UpdateTextBox((TextBox)sender);
		}

		private void AddChildChoice(SlabtributeChoice sourceChoice, SlabtributeChoice destinationChoice)
		{
			// The children collection is created on first use even when there is nothing to add,
			// so the destination never keeps a null collection after this call.
			if (destinationChoice.Children == null)
			{
				destinationChoice.Children = new GarteLio.Slabtributes.SlabtributeChoices();
			}
			if (sourceChoice != null)
			{
				destinationChoice.Children.Add(sourceChoice);
			}
		}

		private void treeChoices_ItemDrag(object sender, ItemDragEventArgs e)
		{
			this.treeChoices.DoDragDrop(e.Item, DragDropEffects.Move | DragDropEffects.Copy);
		}

		private void ChoiceSelection_Changed(object sender, EventArgs e)
		{
			if (this.treeChoices.SelectedNode != null)
			{
				SlabtributeChoice slabtributeChoice = (SlabtributeChoice)this.treeChoices.SelectedNode.Tag;
				// A choice with no definition is tied to the selected definition, and the first
				// definition node is selected when none is.
				if (slabtributeChoice.Def == null)
				{
					if (this.treeDefinitions.SelectedNode == null)
					{
						// Nodes[0] is read without a count check, so this line needs at least one
						// definition in the tree.
						this.treeDefinitions.SelectedNode = this.treeDefinitions.Nodes[0];
					}
					slabtributeChoice.Def = (SlabtributeDef)this.treeDefinitions.SelectedNode.Tag;
				}
				this.SelectChoice(false, null);
				return;
			}
			this.SelectChoice(true, null);
		}

		private void treeChoices_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A right-click selects the node under the cursor before any context menu opens,
				// using the last-node fallback of GetNodeAtPoint.
				this.treeChoices.SelectedNode = this.GetNodeAtPoint(this.treeChoices, Cursor.Position);
			}
		}

		private void treeChoices_NodeChanged(object sender, TreeViewEventArgs e)
		{
			TreeViewDrawMode drawMode = this.treeChoices.DrawMode;
			// Switching to normal drawing and back around Invalidate makes the tree repaint the
			// changed node in its current draw mode.
			this.treeChoices.DrawMode = TreeViewDrawMode.Normal;
			this.treeChoices.Invalidate();
			this.treeChoices.DrawMode = drawMode;
		}

		private void SelectNewChoice_Click(object sender, EventArgs e)
		{
			// A choice typed for the active definition is added to it last (not when it already
			// has one of that value) and shown in its tree; the editor is then cleared for the next.
			string typed = this.txtCode.Text.Trim();
			// The new ordinal is one past the largest design ordinal, and 0 when the definition
			// has no designs: designs with ordinals 0, 1 and 2 give 3.
			if (this.ActiveDefinition != null && typed.Length > 0 && this.DefinitionSet.BuildSlabtributeChoices(this.ActiveDefinition, new SlabtributeChoice(Guid.NewGuid(), typed, this.ActiveDefinition.Designs?.Select(design => design.Ordinal + 1).DefaultIfEmpty().Max() ?? 0, this.ActiveDefinition) { DefaultHeading = typed }))
			{
				this.treeChoices.Tag = null;
				this.UpdateDefinitionEditor();
				this.butCancel.Enabled = (this.butSave.Enabled = true);
			}
			// The choice editor is reset whether or not the choice was added.
			this.SelectChoice(true, null);
		}

		private void SelectExistingChoice_Click(object sender, EventArgs e)
		{
			this.SelectChoice(false, null);
		}

		private void treeDefinitions_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				this.treeDefinitions.SelectedNode = this.GetNodeAtPoint(this.treeDefinitions, Cursor.Position);
			}
		}

		private void dataGridViewOrderValues_LostFocus(object sender, EventArgs e)
		{
			this.hasFocus = false;
		}

		private bool CanEditChoiceNode(TreeNode node)
		{
			if (node.Parent != null)
			{
				// The choice collection is taken from the grandparent node's wrapper and the
				// parent choice from the parent node's wrapper, so this depends on that
				// three-level nesting.
				SlabtributeChoices slabtributeChoices = (SlabtributeChoices)((MWTreeNodeWrapper)node.Parent.Parent.Tag).CoreObject;
				if (slabtributeChoices.Any<SlabtributeChoice>())
				{
					SlabtributeChoice slabtributeChoice = (SlabtributeChoice)((MWTreeNodeWrapper)node.Parent.Tag).CoreObject;
					List<SlabtributeChoice> source = slabtributeChoices.FindByPath(slabtributeChoice.Path);
					if (source.Any<SlabtributeChoice>())
					{
						SlabtributeDef definition = source.First<SlabtributeChoice>().Def;
						// Editing is refused only for a definition of type 104 whose LimitRange is
						// null or false; any other type, or type 104 with LimitRange true, allows
						// it.
						return ((int)definition.Type != 104 || (definition.LimitRange != null && definition.LimitRange.Value));
					}
				}
			}
			return true;
		}

		private bool IsDefinitionExpandable(SlabtributeDef def, bool CheckChildren)
		{
			bool result;
			// A null Expandable flag means not expandable, whatever children exist.
			if (def.Expandable == null)
			{
				result = false;
			}
			else
			{
				bool value = def.Expandable.Value;
				if (!CheckChildren)
				{
					result = value;
				}
				else
				{
					switch ((int)def.Type)
					{
					default:
						result = value;
						break;
					case 145:
					{
						int designIndex = 0;
						if (def.ListProperties != null)
						{
							// For type 145 the design checked is the one at the item count stored
							// in ListProperties, and design 0 when there are none; two stored
							// items means Designs[2] is checked.
							designIndex = VaryingListPropertiesContainer.FromString(def.ListProperties).ItemsCount;
						}
						result = (value || (def.Designs != null && def.Designs[designIndex].Children != null && def.Designs[designIndex].Children.Count > 0));
						break;
					}
					case 125:
						result = (value || (def.Designs != null && def.Designs[0].Children != null && def.Designs[0].Children.Count > 0));
						break;
					}
				}
			}
			return result;
		}

		private bool IsDesignExpandable(SlabtributeDef def, int index, bool CheckChildren)
		{
			bool result;
			// Same rule as IsDefinitionExpandable, but for the design at index; for types 145 and
			// 125 its children can make it expandable.
			if (def.Designs[index].Expandable == null)
			{
				result = false;
			}
			else
			{
				bool value = def.Designs[index].Expandable.Value;
				if (!CheckChildren)
				{
					result = value;
				}
				else
				{
					switch ((int)def.Type)
					{
					default:
						result = value;
						break;
					case 145:
					case 125:
						result = (value || def.Designs[index].Children.Count > 0);
						break;
					}
				}
			}
			return result;
		}

		private void SelectExistingChoiceMenu_Click(object sender, EventArgs e)
		{
			this.SelectChoice(false, null);
		}

		private void SelectNewChoiceMenu_Click(object sender, EventArgs e)
		{
			this.SelectChoice(true, null);
		}

		/// <summary>
		/// Edits the selected definition in the creation form, which can pass its restrictions on
		/// to the definition's children.
		/// </summary>
		private void butDefinitionEdit_Click(object sender, EventArgs e)
		{
			using (SlabtributeCreationForm form = new SlabtributeCreationForm(this.DefinitionEntries, this.ActiveDefinition))
			{
				// The editor is refreshed only when the form closes with OK.
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					this.UpdateDefinitionEditor();
				}
			}
		}

		private void treeDefinitions_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.UpdateDefinitionEditor();
		}

		private void treeDefinitions_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			this.UpdateDefinitionEditor();
		}

		private void treeChoices_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.UpdateComboBoxForChoice(this.comboVarying, false);
			this.UpdateDefinitionEditor();
		}

		private void txtHeading_TextChanged(object sender, EventArgs e)
		{
			if (this.treeDefinitions.SelectedNode != null)
			{
				this.treeDefinitions.SelectedNode.Text = this.txtHeading.Text;
				// The definition takes the heading too, so the tree shows it when rebuilt.
				if (this.ActiveDefinition != null && this.ActiveDefinition.Heading != this.txtHeading.Text)
				{
					this.ActiveDefinition.Heading = this.txtHeading.Text;
					this.UpdateTextBox(this.txtHeading);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void PopulateDefinitionTree()
		{
			// The tree is kept while its first node still holds, by reference, the first
			// definition of the list; a set with other definition objects rebuilds it in Ordinal
			// order.
			if (this.treeDefinitions.Nodes.Count == 0 || this.treeDefinitions.Nodes[0].Tag != this.DefinitionEntries.First<SlabtributeDef>())
			{
				this.treeDefinitions.Nodes.Clear();
				foreach (SlabtributeDef definition in this.DefinitionEntries.OrderBy(entry => entry.Ordinal))
				{
					this.treeDefinitions.Nodes.Add(new TreeNode(definition.Heading)
					{
						Tag = definition
					});
				}
			}
			// The current selection survives a kept tree; otherwise the first node is selected,
			// which needs at least one definition.
			this.treeDefinitions.SelectedNode = (this.treeDefinitions.SelectedNode ?? this.treeDefinitions.Nodes[0]);
		}

		private void UpdateChoiceNodeText(TreeNode node)
		{
			node.Text = ((SlabtributeChoice)node.Tag).Heading;
		}

		private bool IsFloatChoice(SlabtributeChoice choice)
		{
			// True only for a definition whose type value is 100.
			return (int)choice.Def.Type == 100;
		}

		private void MoveNodeUp(TreeNode node)
		{
			TreeNode parent = node.Parent;
			// Root nodes live in the TreeView's own collection, children in their parent's.
			TreeNodeCollection treeNodeCollection = (parent == null) ? node.TreeView.Nodes : parent.Nodes;
			int index = treeNodeCollection.IndexOf(node);
			treeNodeCollection.RemoveAt(index);
			// The node is taken out and put back one place earlier; index must be above 0, which
			// MoveSelectedNode checks before calling.
			treeNodeCollection.Insert(index - 1, node);
			// Reselecting keeps the moved node selected after it was taken out and put back.
			node.TreeView.SelectedNode = node;
		}

		private void MoveNodeUpAndReorder(TreeNode node)
		{
			// The tree node moves first and the ordinals of it and its siblings follow their places.
			this.MoveNodeUp(node);
			this.ReorderSiblings(node);
		}

		private void ReorderSiblings(TreeNode node)
		{
			// Ordinals are set to the nodes' positions, 0 upward; moving the third of three nodes
			// up gives it 1 and the node it passed 2.
			foreach (TreeNode sibling in (node.Parent == null) ? node.TreeView.Nodes : node.Parent.Nodes)
			{
				if (sibling.Tag is SlabtributeDef)
				{
					((SlabtributeDef)sibling.Tag).Ordinal = sibling.Index;
					continue;
				}
				((SlabtributeChoice)sibling.Tag).Ordinal = sibling.Index;
			}
		}

		private void MoveNodeDown(TreeNode node)
		{
			TreeNode parent = node.Parent;
			TreeNodeCollection treeNodeCollection = (parent == null) ? node.TreeView.Nodes : parent.Nodes;
			int index = treeNodeCollection.IndexOf(node);
			treeNodeCollection.RemoveAt(index);
			// Index + 1 must not pass the last position; MoveSelectedNode checks this before
			// calling.
			treeNodeCollection.Insert(index + 1, node);
			node.TreeView.SelectedNode = node;
		}

		private void MoveNodeDownAndReorder(TreeNode node)
		{
			this.MoveNodeDown(node);
			this.ReorderSiblings(node);
		}

		/// <summary>
		/// Moves the selected node one place up (-1) or down (1) among its siblings, with its
		/// ordinal; at the end of its list it stays.
		/// </summary>
		private void MoveSelectedNode(TreeView tree, int step)
		{
			TreeNode node = tree.SelectedNode;
			if (node == null)
			{
				return;
			}
			// Siblings are counted in the node's own collection, so a child moves only among its
			// parent's children.
			int siblings = (node.Parent == null) ? tree.Nodes.Count : node.Parent.Nodes.Count;
			if (step < 0 && node.Index > 0)
			{
				this.MoveNodeUpAndReorder(node);
			}
			else if (step > 0 && node.Index < siblings - 1)
			{
				this.MoveNodeDownAndReorder(node);
			}
			else
			{
				// A node already at the end of its list, or a step of 0, changes nothing and
				// leaves Save and Cancel as they were.
				return;
			}
			this.butCancel.Enabled = (this.butSave.Enabled = true);
		}

		/// <summary>
		/// A choice dropped on another choice becomes its last child; one dropped on a choice under
		/// it stays where it was.
		/// </summary>
		private void treeChoices_DragDrop(object sender, DragEventArgs e)
		{
			TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
			TreeNode target = this.GetNodeAtPoint(this.treeChoices, new Point(e.X, e.Y));
			if (dragged == null || target == null || target == dragged)
			{
				return;
			}
			// Walking up from the target stops a choice from being dropped under its own
			// descendant, which would make the choices a cycle.
			for (TreeNode above = target.Parent; above != null; above = above.Parent)
			{
				if (above == dragged)
				{
					return;
				}
			}
			SlabtributeChoice choice = (SlabtributeChoice)dragged.Tag;
			SlabtributeChoice parent = (SlabtributeChoice)target.Tag;
			// The choice is taken off the definition's top-level designs and off its old parent
			// before being added under the target, so it is listed in one place only.
			this.ActiveDefinition?.Designs?.Remove(choice);
			choice.ParentChoice?.Children?.Remove(choice);
			this.AddChildChoice(choice, parent);
			choice.ParentChoice = parent;
			dragged.Remove();
			target.Nodes.Add(dragged);
			// Only the new siblings are renumbered; the ordinals left at the old place are not
			// changed.
			this.ReorderSiblings(dragged);
			this.butCancel.Enabled = (this.butSave.Enabled = true);
		}

		/// <summary>
		/// A copy of the active definition, with its choices, follows it as a custom definition.
		/// </summary>
		private void butDefinitionDuplicate_Click(object sender, EventArgs e)
		{
			SlabtributeDef source = this.ActiveDefinition;
			if (source == null)
			{
				return;
			}
			// The copy takes the source's name with "_copy" and its heading with " copy", and goes
			// right after the source in ordinal.
			SlabtributeDef copy = new SlabtributeDef(source.Name + "_copy", source.OimUse, source.ReadOnly, true) { Heading = source.Heading + " copy", Type = source.Type, TypeString = source.TypeString, Ordinal = source.Ordinal + 1, NumericUnit = source.NumericUnit, NumericType = source.NumericType, NumericUnitString = source.NumericUnitString, MetricsUnitString = source.MetricsUnitString, ComputedDef = source.ComputedDef };
			copy.Data = SlabtributeDefinitionSet.ConvertToData(copy);
			// Each original choice maps to a new one with a fresh id, so parent links can be
			// rebuilt from the map.
			Dictionary<SlabtributeChoice, SlabtributeChoice> copies = (source.Choices ?? new List<SlabtributeChoice>()).ToDictionary(choice => choice, choice => new SlabtributeChoice(Guid.NewGuid(), choice.Choice, choice.Ordinal, copy) { DefaultHeading = choice.Heading });
			// A copied child hangs under its parent's copy.
			foreach (SlabtributeChoice choice in copies.Keys.Where(choice => choice.ParentChoice != null))
			{
				copies[choice].ParentChoice = copies[choice.ParentChoice];
				this.AddChildChoice(copies[choice], copies[choice.ParentChoice]);
			}
			copy.Choices = copies.Values.ToList();
			this.DefinitionSet.BuildSlabtributeChoices(copy, null);
			int index = this.DefinitionEntries.IndexOf(source) + 1;
			this.DefinitionEntries.Insert(index, copy);
			TreeNode node = new TreeNode(copy.Heading) { Tag = copy };
			// The selected node is the source, so the copy's node goes straight below it, matching
			// its place in DefinitionEntries.
			this.treeDefinitions.Nodes.Insert(this.treeDefinitions.SelectedNode.Index + 1, node);
			// All root nodes are renumbered to their positions, so the definitions after the copy
			// move one ordinal down.
			this.ReorderSiblings(node);
			this.treeDefinitions.SelectedNode = node;
			this.butCancel.Enabled = (this.butSave.Enabled = true);
		}

		/// <summary>
		/// Takes the selected choice, with the choices under it, off the active definition.
		/// </summary>
		private void butRemove_Click(object sender, EventArgs e)
		{
			TreeNode node = this.treeChoices.SelectedNode;
			SlabtributeDef definition = this.ActiveDefinition;
			if (node == null || definition == null)
			{
				return;
			}
			this.RemoveChoice(definition, (SlabtributeChoice)node.Tag);
			node.Remove();
			// The selection can change when the node goes, so the buttons are checked again.
			this.SetControlsEnabled();
			this.butCancel.Enabled = (this.butSave.Enabled = true);
		}

		private void RemoveChoice(SlabtributeDef definition, SlabtributeChoice choice)
		{
			// The children are copied to a list first because each removal changes the collection
			// being walked; the deepest choices go first.
			foreach (SlabtributeChoice child in (choice.Children ?? new SlabtributeChoices()).ToList())
			{
				this.RemoveChoice(definition, child);
			}
			definition.RemoveChoice(choice);
			definition.Designs?.Remove(choice);
			choice.ParentChoice?.Children?.Remove(choice);
		}

		private void UpdateDefinitionNodeText(TreeNode node)
		{
			// The node text is read again from the definition's heading.
			node.Text = ((SlabtributeDef)node.Tag).Heading;
		}
	}
}
