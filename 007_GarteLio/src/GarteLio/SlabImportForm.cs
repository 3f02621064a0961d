/*
 * Lists the supplied slab-tribute definitions as unchecked entries in a checked list, leaving out
 * any whose UniqueID also appears in the built-in default definitions from
 * SlabtributeDefinitionSet. Its single button reads OK and closes the dialog with DialogResult.OK.
 */
namespace GarteLio
{
    using GarteLio.Slabtributes;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class SlabImportForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button Cancel;

        private System.Windows.Forms.CheckedListBox checkedListBoxDefinitions;

        private System.Windows.Forms.Label DefinitionsLabel;

        private List<SlabtributeDef> selectedDefinitions;

        /// <summary>
        /// The list keeps the input order of the definitions that remain; selectedDefinitions
        /// starts empty.
        /// </summary>
        public SlabImportForm(List<SlabtributeDef> definitions)
        {
            selectedDefinitions = new List<SlabtributeDef>();

            // Initialise
            InitializeComponent();

            // Populate list
            foreach (SlabtributeDef def in definitions)
            {
                // The two default sets are built again for each definition passed in; a match on
                // UniqueID skips that definition.
                bool stop = false;
                // Definitions whose UniqueID matches an implicit (built-in default) tribute are not offered.
                foreach (SlabtributeDef def2 in SlabtributeDefinitionSet.BuildDefaultSlabtributesTo57().Concat(SlabtributeDefinitionSet.BuildDefaultSlabtributesPost57()))
                {
                    if (def2.UniqueID == def.UniqueID)
                    {
                        stop = true;
                        break;
                    }
                }
                if (stop != false)
                {
                    continue;
                }

                checkedListBoxDefinitions.Items.Add(def);
                CheckState checkstate = CheckState.Unchecked;

                // Count - 1 is the index of the item just added, so each entry's state is set
                // right after it is inserted.
                checkedListBoxDefinitions.SetItemCheckState(checkedListBoxDefinitions.Items.Count - 1, checkstate);
            }

            // Fix checked status
            Update();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Cancel = new System.Windows.Forms.Button();
            this.checkedListBoxDefinitions = new System.Windows.Forms.CheckedListBox();
            this.DefinitionsLabel = new System.Windows.Forms.Label();
            this.Cancel.SuspendLayout();
            this.checkedListBoxDefinitions.SuspendLayout();
            this.DefinitionsLabel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Cancel.Location = new System.Drawing.Point(595, 290);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(80, 23);
            this.Cancel.TabIndex = 1;
            this.Cancel.Text = "OK";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // checkedListBoxDefinitions
            // 
            this.checkedListBoxDefinitions.CheckOnClick = true;
            this.checkedListBoxDefinitions.HorizontalScrollbar = true;
            this.checkedListBoxDefinitions.IntegralHeight = false;
            this.checkedListBoxDefinitions.Location = new System.Drawing.Point(13, 28);
            this.checkedListBoxDefinitions.Name = "checkedListBoxDefinitions";
            this.checkedListBoxDefinitions.Size = new System.Drawing.Size(662, 254);
            this.checkedListBoxDefinitions.TabIndex = 2;
            // 
            // DefinitionsLabel
            // 
            this.DefinitionsLabel.AutoSize = true;
            this.DefinitionsLabel.Location = new System.Drawing.Point(13, 12);
            this.DefinitionsLabel.Name = "DefinitionsLabel";
            this.DefinitionsLabel.Size = new System.Drawing.Size(149, 13);
            this.DefinitionsLabel.TabIndex = 4;
            this.DefinitionsLabel.Text = "There are definitions available";
            // 
            // SlabImportForm
            // 
            this.AcceptButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(687, 325);
            this.Controls.Add(this.DefinitionsLabel);
            this.Controls.Add(this.checkedListBoxDefinitions);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SlabImportForm";
            this.Text = "Specify an import definition";
            this.Cancel.ResumeLayout(false);
            this.checkedListBoxDefinitions.ResumeLayout(false);
            this.DefinitionsLabel.ResumeLayout(false);
            this.DefinitionsLabel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
