using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GarteLio;
using GarteLio.Slabtributes;

namespace SSAdmin
{
	public partial class SlabPropertiesTab
	{
		private System.ComponentModel.IContainer components = null;

		private Color attributeDarkColor;
		private Color attributeLightColor;
		private Color data_DarkColor;
		private Color data_LightColor;
		private Color list_DarkColor;
		private Color list_LightColor;

		private TreeView treeDefinitions;
		private TreeView treeChoices;
		private Button butDefinitionDuplicate;
		private Button butDefinitionEdit;
		private Button butAdd;
		private Button butRemove;
		private Button butSave;
		private Button butCancel;
		private Label lblHeading;
		private TextBox txtHeading;
		private Label lblCode;
		private TextBox txtCode;
		private TextBox txtHelpText;
		private ComboBox comboVarying;
		private Label lblListItemIndex;
		private ComboBox comboListItems;
		private CheckBox chkListItemDefault;
		private MaskedTextBox mtbListItemIndex;
		private GroupBox grpFilterOptions;
		private NumericUpDown udMaxLength;
		private Panel panelEditor;
		private ContextMenuStrip menuChoices;
		private ContextMenuStrip menuDefinitions;

		/// <summary>
		/// Shows the set afresh: the definition tree is built again from it and Save and Cancel
		/// are disabled.
		/// </summary>
		private void CancelChanges()
		{
			this.treeDefinitions.Nodes.Clear();
			this.treeChoices.Nodes.Clear();
			if (this.DefinitionSet != null && this.DefinitionEntries.Any<SlabtributeDef>())
			{
				this.PopulateDefinitionTree();
			}
			this.SetControlsEnabled();
			this.butCancel.Enabled = (this.butSave.Enabled = false);
		}

		/// <summary>
		/// Shows a choice in the editor: a new (empty) one, or the given or selected one.
		/// </summary>
		private void SelectChoice(bool newChoice, SlabtributeChoice choice)
		{
			if (!newChoice && choice == null && this.treeChoices.SelectedNode != null)
			{
				choice = (SlabtributeChoice)this.treeChoices.SelectedNode.Tag;
			}
			this.txtCode.Text = (newChoice || choice == null) ? string.Empty : this.getName(choice, true);
			this.chkListItemDefault.Checked = false;
		}

		/// <summary>
		/// An edit in a text box leaves something to save or to cancel.
		/// </summary>
		private void UpdateTextBox(TextBox textBox)
		{
			this.butCancel.Enabled = (this.butSave.Enabled = true);
		}

		/// <summary>
		/// Lists the children of the selected choice in the combo box.
		/// </summary>
		private void UpdateComboBoxForChoice(ComboBox comboBox, bool keepSelection)
		{
			object selected = comboBox.SelectedItem;
			comboBox.Items.Clear();
			SlabtributeChoice choice = (this.treeChoices.SelectedNode != null) ? (SlabtributeChoice)this.treeChoices.SelectedNode.Tag : null;
			if (choice != null && choice.Children != null)
			{
				foreach (SlabtributeChoice child in choice.Children)
				{
					comboBox.Items.Add(this.getName(child, true));
				}
			}
			if (keepSelection && selected != null && comboBox.Items.Contains(selected))
			{
				comboBox.SelectedItem = selected;
			}
		}

		/// <summary>
		/// Shows the active definition, its heading and its choices, in the editor.
		/// </summary>
		private void UpdateDefinitionEditor()
		{
			SlabtributeDef definition = this.ActiveDefinition;
			this.txtHeading.Text = (definition != null) ? definition.Heading : string.Empty;
			if (definition != null && (this.treeChoices.Tag != definition))
			{
				this.treeChoices.Tag = definition;
				this.treeChoices.Nodes.Clear();
				if (definition.Designs != null)
				{
					foreach (SlabtributeChoice choice in definition.Designs.OrderBy(design => design.Ordinal))
					{
						this.treeChoices.Nodes.Add(this.ChoiceNode(choice));
					}
				}
			}
			this.panelEditor.BackColor = (definition == null) ? this.attributeLightColor : (definition.ListProperties != null ? this.list_LightColor : this.data_LightColor);
			this.SetControlsEnabled();
		}

		/// <summary>
		/// A choice's node, with its children's nodes under it.
		/// </summary>
		private TreeNode ChoiceNode(SlabtributeChoice choice)
		{
			TreeNode node = new TreeNode(choice.Heading) { Tag = choice };
			foreach (SlabtributeChoice child in (choice.Children ?? new SlabtributeChoices()).OrderBy(design => design.Ordinal))
			{
				node.Nodes.Add(this.ChoiceNode(child));
			}
			return node;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.treeDefinitions = new TreeView();
			this.treeChoices = new TreeView();
			this.butDefinitionDuplicate = new Button();
			this.butDefinitionEdit = new Button();
			this.butAdd = new Button();
			this.butRemove = new Button();
			this.butSave = new Button();
			this.butCancel = new Button();
			this.lblHeading = new Label();
			this.txtHeading = new TextBox();
			this.lblCode = new Label();
			this.txtCode = new TextBox();
			this.txtHelpText = new TextBox();
			this.comboVarying = new ComboBox();
			this.lblListItemIndex = new Label();
			this.comboListItems = new ComboBox();
			this.chkListItemDefault = new CheckBox();
			this.mtbListItemIndex = new MaskedTextBox();
			this.grpFilterOptions = new GroupBox();
			this.udMaxLength = new NumericUpDown();
			this.panelEditor = new Panel();
			((System.ComponentModel.ISupportInitialize)this.udMaxLength).BeginInit();
			this.panelEditor.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeDefinitions
			// 
			this.treeDefinitions.HideSelection = false;
			this.treeDefinitions.Location = new Point(8, 8);
			this.treeDefinitions.Name = "treeDefinitions";
			this.treeDefinitions.Size = new Size(220, 420);
			this.treeDefinitions.TabIndex = 0;
			this.treeDefinitions.BeforeSelect += new TreeViewCancelEventHandler(this.treeDefinitions_BeforeSelect);
			this.treeDefinitions.AfterSelect += new TreeViewEventHandler(this.treeDefinitions_AfterSelect);
			this.treeDefinitions.MouseDown += new MouseEventHandler(this.treeDefinitions_MouseDown);
			// 
			// treeChoices
			// 
			this.treeChoices.AllowDrop = true;
			this.treeChoices.HideSelection = false;
			this.treeChoices.Location = new Point(236, 8);
			this.treeChoices.Name = "treeChoices";
			this.treeChoices.Size = new Size(220, 420);
			this.treeChoices.TabIndex = 1;
			this.treeChoices.AfterSelect += new TreeViewEventHandler(this.treeChoices_AfterSelect);
			this.treeChoices.ItemDrag += new ItemDragEventHandler(this.treeChoices_ItemDrag);
			this.treeChoices.MouseDown += new MouseEventHandler(this.treeChoices_MouseDown);
			this.treeChoices.DragEnter += new DragEventHandler(this.droppedTextbox_DragEnter);
			this.treeChoices.DragDrop += new DragEventHandler(this.treeChoices_DragDrop);
			// 
			// menuChoices: a new or the existing choice in the editor, and the choice's place
			// 
			this.menuChoices = new ContextMenuStrip(this.components);
			this.menuChoices.Items.Add("New choice", null, new System.EventHandler(this.SelectNewChoiceMenu_Click));
			this.menuChoices.Items.Add("Edit choice", null, new System.EventHandler(this.SelectExistingChoiceMenu_Click));
			this.menuChoices.Items.Add("Move up", null, (sender, e) => this.MoveSelectedNode(this.treeChoices, -1));
			this.menuChoices.Items.Add("Move down", null, (sender, e) => this.MoveSelectedNode(this.treeChoices, 1));
			this.treeChoices.ContextMenuStrip = this.menuChoices;
			// 
			// menuDefinitions: the definition's place
			// 
			this.menuDefinitions = new ContextMenuStrip(this.components);
			this.menuDefinitions.Items.Add("Move up", null, (sender, e) => this.MoveSelectedNode(this.treeDefinitions, -1));
			this.menuDefinitions.Items.Add("Move down", null, (sender, e) => this.MoveSelectedNode(this.treeDefinitions, 1));
			this.treeDefinitions.ContextMenuStrip = this.menuDefinitions;
			// 
			// butDefinitionDuplicate
			// 
			this.butDefinitionDuplicate.Location = new Point(8, 436);
			this.butDefinitionDuplicate.Name = "butDefinitionDuplicate";
			this.butDefinitionDuplicate.Size = new Size(106, 23);
			this.butDefinitionDuplicate.TabIndex = 2;
			this.butDefinitionDuplicate.Text = "Duplicate";
			this.butDefinitionDuplicate.Click += new System.EventHandler(this.butDefinitionDuplicate_Click);
			// 
			// butDefinitionEdit
			// 
			this.butDefinitionEdit.Location = new Point(122, 436);
			this.butDefinitionEdit.Name = "butDefinitionEdit";
			this.butDefinitionEdit.Size = new Size(106, 23);
			this.butDefinitionEdit.TabIndex = 3;
			this.butDefinitionEdit.Text = "Edit";
			this.butDefinitionEdit.Click += new System.EventHandler(this.butDefinitionEdit_Click);
			// 
			// butAdd
			// 
			this.butAdd.Location = new Point(236, 436);
			this.butAdd.Name = "butAdd";
			this.butAdd.Size = new Size(106, 23);
			this.butAdd.TabIndex = 4;
			this.butAdd.Text = "Add";
			this.butAdd.Click += new System.EventHandler(this.SelectNewChoice_Click);
			// 
			// butRemove
			// 
			this.butRemove.Location = new Point(350, 436);
			this.butRemove.Name = "butRemove";
			this.butRemove.Size = new Size(106, 23);
			this.butRemove.TabIndex = 5;
			this.butRemove.Text = "Remove";
			this.butRemove.Click += new System.EventHandler(this.butRemove_Click);
			// 
			// lblHeading
			// 
			this.lblHeading.Location = new Point(8, 8);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new Size(80, 20);
			this.lblHeading.Text = "Heading";
			// 
			// txtHeading
			// 
			this.txtHeading.Location = new Point(96, 8);
			this.txtHeading.Name = "txtHeading";
			this.txtHeading.Size = new Size(200, 20);
			this.txtHeading.TabIndex = 0;
			this.txtHeading.TextChanged += new System.EventHandler(this.txtHeading_TextChanged);
			// 
			// lblCode
			// 
			this.lblCode.Location = new Point(8, 36);
			this.lblCode.Name = "lblCode";
			this.lblCode.Size = new Size(80, 20);
			this.lblCode.Text = "Choice";
			// 
			// txtCode
			// 
			this.txtCode.AllowDrop = true;
			this.txtCode.Location = new Point(96, 36);
			this.txtCode.Name = "txtCode";
			this.txtCode.Size = new Size(200, 20);
			this.txtCode.TabIndex = 1;
			this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
			this.txtCode.DragEnter += new DragEventHandler(this.droppedTextbox_DragEnter);
			// 
			// comboVarying
			// 
			this.comboVarying.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboVarying.Location = new Point(96, 64);
			this.comboVarying.Name = "comboVarying";
			this.comboVarying.Size = new Size(200, 21);
			this.comboVarying.TabIndex = 2;
			// 
			// lblListItemIndex
			// 
			this.lblListItemIndex.Location = new Point(8, 92);
			this.lblListItemIndex.Name = "lblListItemIndex";
			this.lblListItemIndex.Size = new Size(80, 20);
			this.lblListItemIndex.Text = "List item";
			// 
			// comboListItems
			// 
			this.comboListItems.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboListItems.Location = new Point(96, 92);
			this.comboListItems.Name = "comboListItems";
			this.comboListItems.Size = new Size(120, 21);
			this.comboListItems.TabIndex = 3;
			// 
			// mtbListItemIndex
			// 
			this.mtbListItemIndex.Location = new Point(224, 92);
			this.mtbListItemIndex.Mask = "000";
			this.mtbListItemIndex.Name = "mtbListItemIndex";
			this.mtbListItemIndex.Size = new Size(40, 20);
			this.mtbListItemIndex.TabIndex = 4;
			// 
			// chkListItemDefault
			// 
			this.chkListItemDefault.Location = new Point(96, 120);
			this.chkListItemDefault.Name = "chkListItemDefault";
			this.chkListItemDefault.Size = new Size(200, 20);
			this.chkListItemDefault.TabIndex = 5;
			this.chkListItemDefault.Text = "Default";
			// 
			// txtHelpText
			// 
			this.txtHelpText.Location = new Point(8, 148);
			this.txtHelpText.Multiline = true;
			this.txtHelpText.Name = "txtHelpText";
			this.txtHelpText.Size = new Size(288, 80);
			this.txtHelpText.TabIndex = 6;
			// 
			// grpFilterOptions
			// 
			this.grpFilterOptions.Controls.Add(this.udMaxLength);
			this.grpFilterOptions.Location = new Point(8, 236);
			this.grpFilterOptions.Name = "grpFilterOptions";
			this.grpFilterOptions.Size = new Size(288, 56);
			this.grpFilterOptions.TabIndex = 7;
			this.grpFilterOptions.TabStop = false;
			this.grpFilterOptions.Text = "Filter Options";
			// 
			// udMaxLength
			// 
			this.udMaxLength.Location = new Point(8, 22);
			this.udMaxLength.Maximum = 4000;
			this.udMaxLength.Name = "udMaxLength";
			this.udMaxLength.Size = new Size(80, 20);
			this.udMaxLength.TabIndex = 0;
			// 
			// panelEditor
			// 
			this.panelEditor.Controls.Add(this.lblHeading);
			this.panelEditor.Controls.Add(this.txtHeading);
			this.panelEditor.Controls.Add(this.lblCode);
			this.panelEditor.Controls.Add(this.txtCode);
			this.panelEditor.Controls.Add(this.comboVarying);
			this.panelEditor.Controls.Add(this.lblListItemIndex);
			this.panelEditor.Controls.Add(this.comboListItems);
			this.panelEditor.Controls.Add(this.mtbListItemIndex);
			this.panelEditor.Controls.Add(this.chkListItemDefault);
			this.panelEditor.Controls.Add(this.txtHelpText);
			this.panelEditor.Controls.Add(this.grpFilterOptions);
			this.panelEditor.Location = new Point(464, 8);
			this.panelEditor.Name = "panelEditor";
			this.panelEditor.Size = new Size(304, 420);
			this.panelEditor.TabIndex = 6;
			// 
			// butSave
			// 
			this.butSave.Location = new Point(464, 436);
			this.butSave.Name = "butSave";
			this.butSave.Size = new Size(148, 23);
			this.butSave.TabIndex = 7;
			this.butSave.Text = "Save";
			this.butSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// butCancel
			// 
			this.butCancel.Location = new Point(620, 436);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new Size(148, 23);
			this.butCancel.TabIndex = 8;
			this.butCancel.Text = "Cancel";
			this.butCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SlabPropertiesTab
			// 
			this.Controls.Add(this.treeDefinitions);
			this.Controls.Add(this.treeChoices);
			this.Controls.Add(this.butDefinitionDuplicate);
			this.Controls.Add(this.butDefinitionEdit);
			this.Controls.Add(this.butAdd);
			this.Controls.Add(this.butRemove);
			this.Controls.Add(this.panelEditor);
			this.Controls.Add(this.butSave);
			this.Controls.Add(this.butCancel);
			this.Name = "SlabPropertiesTab";
			this.Size = new Size(776, 468);
			// The definition tree is first built from the set when the tab is shown.
			this.Load += (sender, e) => this.CancelChanges();
			((System.ComponentModel.ISupportInitialize)this.udMaxLength).EndInit();
			this.panelEditor.ResumeLayout(false);
			this.panelEditor.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
