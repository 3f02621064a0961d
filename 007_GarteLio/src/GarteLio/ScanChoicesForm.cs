/*
 * Shows every scanned tribute choice and definition in a tree and, when OK is pressed, rearranges
 * each choice's owner through the context and commits to the database. The constructor loads the
 * items from the choice-management context, sorts them, stores the list on the tree's Tag and
 * starts a lowest-priority thread that runs Fill. Fill turns each item into one top-level node and
 * hands the array to the tree on the UI thread. OK calls CommitChanges, then scanDoneHandler, then
 * closes; Cancel only closes. The sorted deferFill list is shared by the constructor, the fill
 * thread and CommitChanges.
 */
namespace GarteLio
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class ScanChoicesForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TreeView GoodTreeView;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Label dummyFocusLabel;

        /// <summary>
        /// Sorted once in the constructor and not changed afterwards; the order of nodes in the
        /// tree follows it.
        /// </summary>
        private List<ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem> deferFill;

        private ServiceContracts.SlabtributeChoiceManagement context;

        public delegate void ScanDoneHandler();
        /// <summary>
        /// Called by the OK handler after the commit; it must be assigned before OK is clicked.
        /// </summary>
        public ScanDoneHandler scanDoneHandler;

        private System.Threading.Thread dummyThread;


        public ScanChoicesForm(ServiceContracts.GallevanDBDataContext database)
        {
            Text = "Select from available tributes";
            GallevanCommands.ScanFormFileSystemHelper scanFormFileSystemHelper = new GallevanCommands.ScanFormFileSystemHelper();
            
            context = new ServiceContracts.SlabtributeChoiceManagement(database, scanFormFileSystemHelper);
            
            InitializeComponent();

            #region Populate TreeView
            GoodTreeView.Nodes.Clear();

            deferFill = context.All();

            // Optimize
            deferFill.Sort(
                (i, j) =>
                {
                    // Type checks use exact GetType, so a DefListItem always sorts before a plain
                    // ChoiceListItem and two DefListItems compare equal.
                    if (j.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.DefListItem)
                    && i.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem))
                    {
                        return 1;
                    }
                    else if (i.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.DefListItem)
                    && j.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem))
                    {
                        return -1;
                    }
                    else if (j.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.DefListItem)
                    && i.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.DefListItem))
                    {
                        return 0;
                    }

                    ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem f = i;
                    int depthF = f.Depth;
                    ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem s = j;
                    int depthS = s.Depth;

                    // For two choice items the shallower one comes first, and equal depths fall
                    // back to the item's own CompareTo. Example: depths 2 and 1 give 2 - 1 = 1, so
                    // the depth-1 item sorts first.
                    if (depthF == depthS)
                    {
                        return f.CompareTo(s);
                    }
                    else
                    {
                        return depthF - depthS;
                    }

                }
            );

            // Store all scanned choices in a separate known object
            GoodTreeView.Tag = deferFill;
      
            // Lets pending window messages run before the fill thread starts.
            Application.DoEvents();

            dummyThread = new System.Threading.Thread(() =>
            {
                Fill();
            }
            );

            // Lowest priority keeps node building behind the UI thread; when running on this
            // thread, Fill changes the tree only inside its Invoke branch.
            dummyThread.Priority = System.Threading.ThreadPriority.Lowest;
            dummyThread.Start();

            #endregion

        }

        private void Fill()
        {
            try
            {
                #region Fill

                TreeNode[] treeNodes = new TreeNode[deferFill.Count];
                int index = 0;
                // Each item fills the slot at its own index, so the nodes keep the sorted order: a
                // DefListItem shows its definition's Title and carries the definition as Tag, a
                // ChoiceListItem shows the choice text and carries the choice.
                foreach (var entry in deferFill)
                {
                    if (entry.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.DefListItem))
                    {
                        ServiceContracts.SlabtributeChoiceManagement.DefListItem props = (entry as ServiceContracts.SlabtributeChoiceManagement.DefListItem);
                        treeNodes[index] = new TreeNode() { Text = props.Definition.Title, Tag = props.Definition };
                    }
                    else if (entry.GetType() == typeof(ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem))
                    {
                        ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem props = entry;
                        treeNodes[index] = new TreeNode() { Text = props.Choice.Choice, Tag = props.Choice };
                    }

                    index++;
                    
                    Application.DoEvents();
                }

                #endregion


                // On the fill thread this is true and the replace runs on the UI thread through
                // Invoke; the else branch covers a call made on the UI thread. BeginUpdate and
                // EndUpdate hold off redrawing while all nodes are swapped in at once.
                if (GoodTreeView.InvokeRequired == true)
                {
                    GoodTreeView.Invoke
                        (new MethodInvoker(delegate ()
                        {

                            // Populate tree by rebuilding map
                            GoodTreeView.BeginUpdate();

                            GoodTreeView.Nodes.Clear();
                            GoodTreeView.Nodes.AddRange(treeNodes);
                        
                            GoodTreeView.EndUpdate();
                        }
                        ));

                }
                else
                {
                    GoodTreeView.BeginUpdate();

                    GoodTreeView.Nodes.Clear();
                    GoodTreeView.Nodes.AddRange(treeNodes);
                    
                    GoodTreeView.EndUpdate();
                }
                
            }
            catch
            {
                // Cancel quickly if form is dead
            }
        }

        /// <summary>
        /// The commit runs before the handler, so the handler is called only after the rearranged
        /// choices have been committed.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            CommitChanges();
            scanDoneHandler.Invoke();
            Close();
            return;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
            return;
        }
        

        private void GoodTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        public void CommitChanges()
        {
            // Rearranges the owner of each scanned choice (definitions' items hold none) before the
            // single database commit. The same owner may be rearranged more than once.
            foreach (ServiceContracts.SlabtributeChoiceManagement.ChoiceListItem item in deferFill.FindAll(entry => entry.Choice != null))
            {
                context.RearrangeChoices(item.Choice.Owner);
            }

            // Write to database
            context.CommitChanges();            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the tree to fill the form and anchors OK and Cancel bottom-right; AcceptButton
        /// and CancelButton tie Enter and Escape to them, and Cancel's DialogResult also closes the
        /// form when it is shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            this.GoodTreeView = new System.Windows.Forms.TreeView();
            this.buttonOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dummyFocusLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // GoodTreeView
            // 
            this.GoodTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GoodTreeView.HideSelection = false;
            this.GoodTreeView.Location = new System.Drawing.Point(12, 12);
            this.GoodTreeView.Name = "GoodTreeView";
            this.GoodTreeView.Size = new System.Drawing.Size(460, 380);
            this.GoodTreeView.TabIndex = 0;
            this.GoodTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.GoodTreeView_AfterSelect);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(311, 402);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // dummyFocusLabel
            // 
            this.dummyFocusLabel.AutoSize = true;
            this.dummyFocusLabel.Location = new System.Drawing.Point(12, 407);
            this.dummyFocusLabel.Name = "dummyFocusLabel";
            this.dummyFocusLabel.Size = new System.Drawing.Size(0, 13);
            this.dummyFocusLabel.TabIndex = 3;
            // 
            // ScanChoicesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 437);
            this.Controls.Add(this.dummyFocusLabel);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.GoodTreeView);
            this.Name = "ScanChoicesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select from available tributes";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
