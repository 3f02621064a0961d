/*
 * Extends a file dialog with a checkbox recording whether the first CSV row holds column names.
 * The CheckedChanged handler keeps readHeaders in step with the checkbox, and ReadHeaders exposes
 * the choice to callers.
 */
namespace TelbeRo.ZENTAREN;

using System;
using System.ComponentModel;
using System.Windows.Forms;

using FileDialogExtenders;

public class CSVOpenDialog : FileDialogControlBase
{
    #region Fields ----------------------------------------------------------------------
    private bool readHeaders;

    // Required designer variable.
    private IContainer components;
    private CheckBox headerCheckBox;
    #endregion

    #region Constructors ----------------------------------------------------------------
    /// <summary>
    /// InitializeComponent must run first because it creates the checkbox, which starts checked.
    /// The constructor then applies the parameter, and unchecking the box fires the handler, which
    /// writes the same value back.
    /// </summary>
    public CSVOpenDialog(bool readHeaders = false)
    {
        InitializeComponent();
        this.readHeaders = readHeaders;
        headerCheckBox.Checked = readHeaders;
    }
    #endregion

    #region Properties ------------------------------------------------------------------
    public bool ReadHeaders
    {
        get => readHeaders;
        private set => readHeaders = value;
    }

    public string FileName
    {
        get => "";
    }
    #endregion

    #region Event Handler ---------------------------------------------------------------
    private void headerCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        readHeaders = headerCheckBox.Checked;
    }
    #endregion

    #region Methods ---------------------------------------------------------------------
    /// <summary>
    /// Method for cleaning up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // The components container is disposed only on an explicit Dispose call, not during
        // finalization.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion

    #region Custom Scope ----------------------------------------------------------------
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.headerCheckBox = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        //
        // checkBox
        //
        this.headerCheckBox.AutoSize = true;
        this.headerCheckBox.Checked = true;
        this.headerCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.headerCheckBox.Location = new System.Drawing.Point(41, 52);
        this.headerCheckBox.Name = "headerCheckBox";
        this.headerCheckBox.Size = new System.Drawing.Size(158, 17);
        this.headerCheckBox.TabIndex = 2;
        this.headerCheckBox.Text = "First row contains column names";
        this.headerCheckBox.UseVisualStyleBackColor = true;
        this.headerCheckBox.CheckedChanged += new System.EventHandler(this.headerCheckBox_CheckedChanged);
        //
        // CSVOpenDialog
        //
        this.Controls.Add(this.headerCheckBox);
        this.Name = "CSVOpenDialog";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

}
