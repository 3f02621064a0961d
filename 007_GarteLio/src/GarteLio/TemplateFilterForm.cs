/*
 * Presents database templates in a grid so the user can pick one or more of them. The constructor
 * loads the slab-tribute definitions, asks a default DatabaseSlab for the templates, and keeps
 * those that pass a material and manufacturer check. It sorts them by name and adds one row per
 * template before sorting the grid by manufacturer. Selecting rows ticks their Selected box, and
 * SelectedTemplates reads the ticked rows back through the tag on each row's Template cell. A
 * click on a data-bound row builds a slab from that row's material, its template image and the
 * dimensions in the combo box, and keeps it as _selectedSlab. OK accepts the dialog only while a
 * row is selected.
 */
namespace GarteLio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class TemplateFilterForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button OK;

        private System.Windows.Forms.TextBox FilterText;

        private System.Windows.Forms.Label FilterLabel;

        private System.Windows.Forms.DataGridView dataGridView1;

        private System.Windows.Forms.ComboBox comboBoxSelecteds;

        private System.Windows.Forms.Label Selections;

        private System.Windows.Forms.TableLayoutPanel FilterTable2;

        private System.Windows.Forms.TableLayoutPanel FilterTable;

        private RenveNex.TextBoxUnits QuantityWithOffset;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.TableLayoutPanel table2;

        private RenveNex.TextBoxUnits QuantityToCut;

        private System.Windows.Forms.Label lblQuantity;

        private System.Windows.Forms.PictureBox picxPil;

        private System.Windows.Forms.PictureBox picYline;

        private System.Windows.Forms.PictureBox picSlabIcon;

        private System.Windows.Forms.Label lblPils;

        private System.Windows.Forms.ComboBox comboBoxAvailableSlabs;

        /// <summary>
        /// Loaded in the constructor; the cell click reads the Dimensions definitions and the
        /// formula values from it.
        /// </summary>
        private SlabtributeDefinitionSet definitions;

        private bool displayQuantity;

        private bool hideNoImageTemplates;

        private Panel pnlImage;

        private int selectedRowIndex;

        /// <summary>
        /// Starts as the default slab the constructor uses to query templates; a click on a
        /// data-bound row replaces it with the slab that click builds.
        /// </summary>
        private DatabaseSlab _selectedSlab;

        /// <summary>
        /// The templates of the ticked rows. A row with no Selected value or no Template tag (a
        /// template with no database id) is left out.
        /// </summary>
        public List<DatabaseSlab> SelectedTemplates
        {
            get
            {
                List<DatabaseSlab> templates = new List<DatabaseSlab>();
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    if (row.Cells["Selected"].Value is bool selected && selected && row.Cells["Template"].Tag is ServiceContracts.Template template)
                    {
                        templates.Add(template.Slab);
                    }
                }
                return templates;
            }
        }

        /// <summary>
        /// Pairs a ServiceContracts.Template with text values for its material, manufacturer,
        /// product, name, thickness and vendor.
        /// </summary>
        private class Template
        {
            private ServiceContracts.Template t;
            public ServiceContracts.Template SlabTemplate { get => t; set => t = value; }

            private string templateName;
            public string TemplateName { get => templateName; set => templateName = value; }
            
            private string material;
            public string Material { get => material; set => material = value; }

            private string manufacturer;
            public string Manufacturer { get => manufacturer; set => manufacturer = value; }

            private string product;            
            public string Product { get => product; set => product = value; }

            private string name;
            public string Name { get => name; set => name = value; }

            private string thickness;
            public string Thickness { get => thickness; set => thickness = value; }

            private string vendor;
            public string Vendor { get => vendor; set => vendor = value; }

        }

        /// <summary>
        /// displayQuantity shows or hides lblQuantity, QuantityToCut and QuantityWithOffset;
        /// nonInventory is passed to the definition set.
        /// </summary>
        public TemplateFilterForm(ServiceContracts.GallevanDBDataContext database, bool displayQuantity = false, bool hideNoImageTemplates = false, bool nonInventory = false)

        {
            this.Text = "Select an existing graphic template";
            // Initialise
            InitializeComponent();
            this.displayQuantity = displayQuantity;
            lblQuantity.Visible = displayQuantity;
            QuantityToCut.Visible = displayQuantity;
            QuantityWithOffset.Visible = displayQuantity;
            this.hideNoImageTemplates = hideNoImageTemplates;

            // Get definitions
            definitions = new SlabtributeDefinitionSet(database, nonInventory);
            // Definitions are loaded here because the cell click looks them up without loading
            // them.
            definitions.LoadFromDB();

            // Build rows of definition values
            _selectedSlab = new DatabaseSlab();
            // Defaults and formulas are populated before the slab is used to select templates.
            _selectedSlab.PopulateDefaultsAndFormulas();

            // Sort by display name
            List<DatabaseSlab> allTemplates = new System.Collections.Generic.List<DatabaseSlab>();
            foreach (DatabaseSlab template in _selectedSlab.SelectTemplates(database))
            {
                // Templates with a null or empty material are kept without checks. Others are
                // dropped when material and manufacturer are both "All", and otherwise kept only
                // when the material is in the valid-materials list and the manufacturer is in the
                // valid-manufacturers list. Example: Granite with manufacturer All forms
                // "Granite~All", so it is kept if both values are listed.
                if (template.Material != "" && template.Material != null)
                {
                    if (template.Material + "~" + template.Manufacturer != "All~All")
                    {
                        // Both lists are fetched again for each template that reaches this check.
                        List<string> materials = database.ValidMaterials();
                        List<string> manufacturers = database.ValidManufacturers();

                        if (materials.Contains(template.Material) == true && manufacturers.Contains(template.Manufacturer) == true)
                        {
                            allTemplates.Add(template);
                        }
                    }
                }
                else
                {
                    allTemplates.Add(template);
                }
            }
            // String.Compare orders a null TemplateName before any text.
            allTemplates.Sort((l, r) => String.Compare(l.TemplateName, r.TemplateName));
            DataGridViewRow[] rows = new DataGridViewRow[allTemplates.Count];

            for (int i = 0; i < allTemplates.Count; i++)
            {
               
                rows[i] = new DataGridViewRow();
                ServiceContracts.Template dbTemplate = new ServiceContracts.Template(allTemplates[i], database);
          
                // Cell order must match the grid columns: Selected, Template (headed Material),
                // Manufacturer, Product, SlabName, Thickness, Vendor and Kind (headed Template).
                DataGridViewCell[] cells = new DataGridViewCell[]
                {
                    new DataGridViewCheckBoxCell(),
                    new DataGridViewTextBoxCell(),
                    new DataGridViewTextBoxCell(),
                    new DataGridViewTextBoxCell(),
                    new DataGridViewTextBoxCell(),
                    new DataGridViewTextBoxCell(),
                    new DataGridViewTextBoxCell(),
                    new DataGridViewTextBoxCell()

                };             

                // If dbTemplate isn't saved to db then it has been saved since we got the slab
                if (dbTemplate.DatabaseID > 0)
                {
                    // Only a template with a database id gets values, tags, read-only cells and an
                    // inventory-based visibility. Any other row stays visible with empty editable
                    // cells and no tag, so SelectedTemplates skips it. Example: kind Main with
                    // order 2 shows as "Main 2".
                    cells[7].Value = allTemplates[i].TemplateKind + " " + allTemplates[i].TemplateOrder;
                    cells[6].Value = allTemplates[i].Vendor;
                    cells[5].Value = allTemplates[i].Thickness;
                    cells[4].Value = allTemplates[i].Name;
                    cells[3].Value = allTemplates[i].Product;
                    cells[2].Value = allTemplates[i].Manufacturer;                   
                    cells[1].Value = allTemplates[i].Material;
                    cells[0].Value = false;

                    // SelectedTemplates finds the template through this cell's Tag; the row Tag
                    // holds the same object.
                    cells[1].Tag = dbTemplate;
                    rows[i].Tag = dbTemplate;

                    foreach (DataGridViewCell cell in cells)
                    {
                        cell.ReadOnly = true;
                    }
                    // Only the Kind text and the Selected box stay editable.
                    cells[7].ReadOnly = false;
                    cells[0].ReadOnly = false;

                    #region Inventory Status

                    // First select those templates available in inventory
                    rows[i].Visible = dbTemplate.SlabID != Guid.Empty && (allTemplates[i].TemplateKind == "Main" || allTemplates[i].TemplateKind == "Alt");

                    #endregion

                }
           
                rows[i].Cells.AddRange(cells);
            }

            dataGridView1.Rows.AddRange(rows);
            // Sorting by the Manufacturer column replaces the TemplateName order as the displayed
            // order.
            dataGridView1.Sort(dataGridView1.Columns["Manufacturer"], ListSortDirection.Ascending);

            // Populate comboboxes
            filter();
        }
        




        private void filter()
        {
            List<string> filters = new List<string>();
            filters.Add(comboBoxSelecteds.GetItemText(comboBoxSelecteds.SelectedItem));
        }

        private void SelectedValueChanged(object sender, EventArgs e)
        {           
            filter();
        }

        private void Filter_Text_Changed(object sender, EventArgs e)
        {
             filter();
        }

        private void GfxTemplateSelectionForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Mirrors the grid selection into the Selected boxes: each selected row is ticked and
        /// every other row cleared, so a tick set by hand is overwritten at the next selection
        /// change.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (dataGridView1.SelectedRows.Contains(row))
                {
                    row.Cells["Selected"].Value = true;
                }
                else
                {
                    row.Cells["Selected"].Value = false;
                }
            }

        }

        /// <summary>
        /// Off the UI thread the call is re-sent through Invoke with the same bitmap.
        /// </summary>
        private void SafetyAssignPoints(Bitmap bit)
        {
            if (InvokeRequired == true)
            {
                Invoke(new Action<Bitmap>(SafetyAssignPoints), bit);
            }
        }

        private void OK_Click(object sender, EventArgs e)
        {
       
            // The dialog is accepted only when at least one template is selected. With None the
            // form stays open.
            if (dataGridView1.SelectedRows.Count > 0)
            {
                // Setting DialogResult to OK closes the form when it is shown modally.
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }
        

 
        private void GfxTemplateSelectionForm_FormClosing(object sender, CancelEventArgs e)
        {       
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            #region DataGridView Cell Click Event

            /* Replacing the GridView1_SelectionChanged event with the CellClick event allows the 
             * user to see the old values in the previous row and the new values on the slab without
             * updating the items in the db. This will clear up some performance issues that come from 
             * hammering the db as the user scrolls through templates and stores those values in the db.
             * In addition, this allows the slab image and dimensions to load on the form faster as the 
             * slab can be built from the code and that does not require any SQL Server activity
             */

            if (e.RowIndex < 0 || !(dataGridView1.Rows[e.RowIndex].DataBoundItem is System.Data.DataRowView))
            {
                // A click on the header row (index -1) or on a row not bound to a DataRowView
                // leaves _selectedSlab unchanged.
                return;
            }

            DataRow row;
            row = ((System.Data.DataRowView)dataGridView1.Rows[e.RowIndex].DataBoundItem).Row;

            // Get slab using gathered variables from the DataGridView cell values 
            DatabaseSlab modified_slab = new DatabaseSlab(("Manual"), row["Material"].ToString(), 0, 0);

            // Collect value for what user selected as the width and height from the comboBoxes
            double width = 0;
            // Width comes from the combo box's first item and height from its second; text that
            // does not parse leaves the value at 0. The combo box must hold at least two items or
            // the index throws.
            double.TryParse((comboBoxSelecteds.GetItemText(comboBoxSelecteds.Items[0])), out width);
            double height = 0;
            double.TryParse((comboBoxSelecteds.GetItemText(comboBoxSelecteds.Items[1])), out height);

            // Get file from templates folder
            string templates_path = GarteLio.PublicSettings.GetTemplatesDirectory();
            string file_name = "";
            // This blank bitmap is replaced by the loaded template image below.
            Bitmap img = new Bitmap(1024, 1024);
            // To avoid requriing a user to have the file name in the grid view we can use an int to 
            // collect the row index of the selected row and grab the cell's valeu to build the string for the 
            // file path.  This should give us 100% certainty when pulling the file and will error if the template doesn't exist
            if (e.RowIndex != -1)
            {
                // The file name is the row's TemplateType value plus ".tif", looked up in the
                // templates directory; a TemplateType of Main loads Main.tif.
                file_name = row["TemplateType"].ToString() + ".tif";
                img = Bitmap.FromFile(Path.Combine(templates_path, file_name)) as Bitmap;
                // The template image is applied to the slab before its dimensions are added.
                modified_slab.ReloadTemplateFromImage(img);

                // Set up the slabs dimension for the width, height, and thickness
                modified_slab.AddSlabTributeChoice(
                      definitions.GetDefinitionWithDBCategoryOrder("Dimensions", 1)
                    , definitions.GetDefinitionWithDBCategoryOrder("Dimensions", 1).Choices[0]
                    , width, width, null);
                // Width is added as given but height is halved first; for a height of 30, both
                // values passed are 15.
                double height_half = height / 2;
                modified_slab.AddSlabTributeChoice(
                      definitions.GetDefinitionWithDBCategoryOrder("Dimensions", 2)
                    , definitions.GetDefinitionWithDBCategoryOrder("Dimensions", 2).Choices[0]
                    , height_half, height_half, null);
            }

            // Formula values are indexed by set and then by dimension: set 0 gives the main width
            // and height, and set 1 gives the minor ones compared below.
            var major_width = definitions.GetFormulaValue(0, 0);
            var major_height = definitions.GetFormulaValue(0, 1);
            var minor_width = definitions.GetFormulaValue(1, 0);
            var minor_height = definitions.GetFormulaValue(1, 1);

            // Both dimensions must equal a set's values exactly, as doubles. Example: a width and
            // height equal to set 1's values but not set 0's pick GetMainSlab(1); any other pair
            // picks SlabEmpty.
            GarteLio.Slab slab_to_use;
            // Treat this slab as the other templates, and if at default size show grid, otherwise,
            // just stretch image to fill desired space
            if (width == major_width && height == major_height)
            {
                slab_to_use = GarteLio.SlabMannager.GetMainSlab(0);
            }

            else if (width == minor_width && height == minor_height)
            {
                slab_to_use = GarteLio.SlabMannager.GetMainSlab(1);
            }

            else
            {
                slab_to_use = GarteLio.SlabMannager.SlabEmpty();
            }
            // The constructor's default slab is replaced only when the click gets this far.
            _selectedSlab = modified_slab;
        }

        private void changeComboBoxValuesOfSelectedSlab()
        {
            foreach (DatabaseSlab.SlabtributeChoice choice in _selectedSlab.TributeChoices)
            {
                if (choice.UniqueID == definitions.ChoicesByName("Dimensions", "Width")[0].UniqueID)
                {
                }
            }
        }

        #endregion

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// components is created in InitializeComponent, so it is disposed here along with the
        /// form's controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an outer table: a 32-pixel filter row spanning both columns, then the grid at
        /// 70% beside the image panel at 30%, then the quantity row and OK. Code reads grid cells
        /// by column Name, not header text, and the two differ for Template and Kind.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.OK = new System.Windows.Forms.Button();
            this.FilterText = new System.Windows.Forms.TextBox();
            this.FilterLabel = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.comboBoxSelecteds = new System.Windows.Forms.ComboBox();
            this.Selections = new System.Windows.Forms.Label();
            this.FilterTable2 = new System.Windows.Forms.TableLayoutPanel();
            this.FilterTable = new System.Windows.Forms.TableLayoutPanel();
            this.QuantityWithOffset = new RenveNex.TextBoxUnits();
            this.label2 = new System.Windows.Forms.Label();
            this.table2 = new System.Windows.Forms.TableLayoutPanel();
            this.QuantityToCut = new RenveNex.TextBoxUnits();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.picxPil = new System.Windows.Forms.PictureBox();
            this.picYline = new System.Windows.Forms.PictureBox();
            this.picSlabIcon = new System.Windows.Forms.PictureBox();
            this.lblPils = new System.Windows.Forms.Label();
            this.comboBoxAvailableSlabs = new System.Windows.Forms.ComboBox();
            this.pnlImage = new System.Windows.Forms.Panel();
            System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn templateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn manufacturerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn productColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn thicknessColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn vendorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn kindColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FilterTable2.SuspendLayout();
            this.FilterTable.SuspendLayout();
            this.table2.SuspendLayout();
            this.pnlImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // FilterLabel
            // 
            this.FilterLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.FilterLabel.AutoSize = true;
            this.FilterLabel.Name = "FilterLabel";
            this.FilterLabel.TabIndex = 0;
            this.FilterLabel.Text = "Filter";
            // 
            // FilterText
            // 
            this.FilterText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilterText.Name = "FilterText";
            this.FilterText.TabIndex = 1;
            this.FilterText.TextChanged += new System.EventHandler(this.Filter_Text_Changed);
            // 
            // Selections
            // 
            this.Selections.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.Selections.AutoSize = true;
            this.Selections.Name = "Selections";
            this.Selections.TabIndex = 2;
            this.Selections.Text = "Selections";
            // 
            // comboBoxSelecteds
            // 
            this.comboBoxSelecteds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxSelecteds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelecteds.FormattingEnabled = true;
            this.comboBoxSelecteds.Name = "comboBoxSelecteds";
            this.comboBoxSelecteds.TabIndex = 3;
            this.comboBoxSelecteds.SelectedValueChanged += new System.EventHandler(this.SelectedValueChanged);
            // 
            // FilterTable
            // 
            this.FilterTable.ColumnCount = 4;
            this.FilterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.FilterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.FilterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.FilterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.FilterTable.RowCount = 1;
            this.FilterTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FilterTable.Controls.Add(this.FilterLabel, 0, 0);
            this.FilterTable.Controls.Add(this.FilterText, 1, 0);
            this.FilterTable.Controls.Add(this.Selections, 2, 0);
            this.FilterTable.Controls.Add(this.comboBoxSelecteds, 3, 0);
            this.FilterTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilterTable.Name = "FilterTable";
            this.FilterTable.TabIndex = 0;
            // 
            // selectedColumn
            // 
            selectedColumn.HeaderText = "Selected";
            selectedColumn.Name = "Selected";
            selectedColumn.Width = 60;
            // 
            // templateColumn
            // 
            templateColumn.HeaderText = "Material";
            templateColumn.Name = "Template";
            // 
            // manufacturerColumn
            // 
            manufacturerColumn.HeaderText = "Manufacturer";
            manufacturerColumn.Name = "Manufacturer";
            // 
            // productColumn
            // 
            productColumn.HeaderText = "Product";
            productColumn.Name = "Product";
            // 
            // nameColumn
            // 
            nameColumn.HeaderText = "Name";
            nameColumn.Name = "SlabName";
            // 
            // thicknessColumn
            // 
            thicknessColumn.HeaderText = "Thickness";
            thicknessColumn.Name = "Thickness";
            // 
            // vendorColumn
            // 
            vendorColumn.HeaderText = "Vendor";
            vendorColumn.Name = "Vendor";
            // 
            // kindColumn
            // 
            kindColumn.HeaderText = "Template";
            kindColumn.Name = "Kind";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                selectedColumn,
                templateColumn,
                manufacturerColumn,
                productColumn,
                nameColumn,
                thicknessColumn,
                vendorColumn,
                kindColumn});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.MultiSelect = true;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // picSlabIcon
            // 
            this.picSlabIcon.Location = new System.Drawing.Point(3, 3);
            this.picSlabIcon.Name = "picSlabIcon";
            this.picSlabIcon.Size = new System.Drawing.Size(200, 200);
            this.picSlabIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picSlabIcon.TabIndex = 0;
            this.picSlabIcon.TabStop = false;
            // 
            // picxPil
            // 
            this.picxPil.Location = new System.Drawing.Point(3, 206);
            this.picxPil.Name = "picxPil";
            this.picxPil.Size = new System.Drawing.Size(200, 10);
            this.picxPil.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picxPil.TabIndex = 1;
            this.picxPil.TabStop = false;
            // 
            // picYline
            // 
            this.picYline.Location = new System.Drawing.Point(206, 3);
            this.picYline.Name = "picYline";
            this.picYline.Size = new System.Drawing.Size(10, 200);
            this.picYline.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picYline.TabIndex = 2;
            this.picYline.TabStop = false;
            // 
            // lblPils
            // 
            this.lblPils.AutoSize = true;
            this.lblPils.Location = new System.Drawing.Point(3, 224);
            this.lblPils.Name = "lblPils";
            this.lblPils.TabIndex = 3;
            this.lblPils.Text = "Available slabs";
            // 
            // comboBoxAvailableSlabs
            // 
            this.comboBoxAvailableSlabs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAvailableSlabs.FormattingEnabled = true;
            this.comboBoxAvailableSlabs.Location = new System.Drawing.Point(3, 242);
            this.comboBoxAvailableSlabs.Name = "comboBoxAvailableSlabs";
            this.comboBoxAvailableSlabs.Size = new System.Drawing.Size(213, 21);
            this.comboBoxAvailableSlabs.TabIndex = 4;
            // 
            // pnlImage
            // 
            this.pnlImage.Controls.Add(this.picSlabIcon);
            this.pnlImage.Controls.Add(this.picxPil);
            this.pnlImage.Controls.Add(this.picYline);
            this.pnlImage.Controls.Add(this.lblPils);
            this.pnlImage.Controls.Add(this.comboBoxAvailableSlabs);
            this.pnlImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImage.Name = "pnlImage";
            this.pnlImage.TabIndex = 2;
            // 
            // lblQuantity
            // 
            this.lblQuantity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblQuantity.AutoSize = true;
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.TabIndex = 0;
            this.lblQuantity.Text = "Quantity";
            // 
            // QuantityToCut
            // 
            this.QuantityToCut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.QuantityToCut.Name = "QuantityToCut";
            this.QuantityToCut.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Quantity with offset";
            // 
            // QuantityWithOffset
            // 
            this.QuantityWithOffset.Dock = System.Windows.Forms.DockStyle.Fill;
            this.QuantityWithOffset.Name = "QuantityWithOffset";
            this.QuantityWithOffset.TabIndex = 3;
            // 
            // table2
            // 
            this.table2.ColumnCount = 4;
            this.table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.table2.RowCount = 1;
            this.table2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table2.Controls.Add(this.lblQuantity, 0, 0);
            this.table2.Controls.Add(this.QuantityToCut, 1, 0);
            this.table2.Controls.Add(this.label2, 2, 0);
            this.table2.Controls.Add(this.QuantityWithOffset, 3, 0);
            this.table2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table2.Name = "table2";
            this.table2.TabIndex = 3;
            // 
            // OK
            // 
            this.OK.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(80, 23);
            this.OK.TabIndex = 4;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // FilterTable2
            // 
            this.FilterTable2.ColumnCount = 2;
            this.FilterTable2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.FilterTable2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.FilterTable2.RowCount = 3;
            this.FilterTable2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.FilterTable2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.FilterTable2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.FilterTable2.Controls.Add(this.FilterTable, 0, 0);
            this.FilterTable2.SetColumnSpan(this.FilterTable, 2);
            this.FilterTable2.Controls.Add(this.dataGridView1, 0, 1);
            this.FilterTable2.Controls.Add(this.pnlImage, 1, 1);
            this.FilterTable2.Controls.Add(this.table2, 0, 2);
            this.FilterTable2.Controls.Add(this.OK, 1, 2);
            this.FilterTable2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FilterTable2.Name = "FilterTable2";
            this.FilterTable2.TabIndex = 0;
            // 
            // TemplateFilterForm
            // 
            this.AcceptButton = this.OK;
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.FilterTable2);
            this.Name = "TemplateFilterForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select an existing graphic template";
            this.Load += new System.EventHandler(this.GfxTemplateSelectionForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GfxTemplateSelectionForm_FormClosing);
            this.pnlImage.ResumeLayout(false);
            this.pnlImage.PerformLayout();
            this.table2.ResumeLayout(false);
            this.table2.PerformLayout();
            this.FilterTable.ResumeLayout(false);
            this.FilterTable.PerformLayout();
            this.FilterTable2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
