/*
 * A small borderless, always-on-top tool palette for picking a tracing tool: Fill (the bucket
 * button), Pencil, Eraser or Trace. Each tool button runs the same steps. It stores the tool,
 * highlights its button, copies the tool to CurrentTraceTool, raises TraceToolChanged with
 * changeCursor false, and then updates the trace-mode flag. The form has no title bar, so the
 * palette is moved by dragging pnlDragBar. The drop location is stored on mouse-up and restored
 * each time the form is shown. The Settings button opens SlabMakerWorkDialog as a modal dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SlabMaker.Properties;

namespace SlabMaker
{
    public partial class TraceToolsDialog : Form
    {
        /// <summary>
        /// Null means no tool is chosen, and ChangeToolButtonColors then clears every highlight.
        /// </summary>
        public enum SelectedTool
        {
            Null,
            Fill,
            Pencil,
            Eraser,
            Trace
        }

        /// <summary>
        /// Backing delegate for TraceToolChanged. It stays null until a handler subscribes, which
        /// is why raises use ?.Invoke.
        /// </summary>
        private OnToolSelectedChangedHandler OnToolChanged;

        /// <summary>
        /// Backs IsVisible, and PnlDragBar_MouseDown also sets it to true.
        /// </summary>
        private bool IsFormVisible;

        private SelectedTool _selectedTool;

        /// <summary>
        /// True only while Trace is the selected tool. btnClose_Click clears it.
        /// </summary>
        private bool _isTraceMode;

        /// <summary>
        /// Mouse position inside the drag bar at the moment of the press, used as the grab offset
        /// while dragging.
        /// </summary>
        private Point _selectedAreaPoint;

        /// <summary>
        /// Stays Point.Empty until the first drag ends, so Shown leaves the starting location alone
        /// until then.
        /// </summary>
        private Point _lastFormLocation;

        private IContainer components;

        private ToolStrip tlsTdOptions;

        private ToolStripButton btnReload;

        private ToolStripButton btnPencil;

        private ToolStripButton btnEraser;

        private ToolStripButton btnTrace;

        private Panel pnlDragBar;

        private ToolStripSeparator toolStripSeparator2;

        private ToolStripButton btnTraceConfig;

        public bool IsVisible
        {
            get { return IsFormVisible; }
            set
            {
                // Show or Hide runs only when the value changes, so assigning the current value
                // again does nothing.
                if (IsFormVisible != value)
                {
                    IsFormVisible = value;
                    if (value)
                    {
                        Show();
                    }
                    else
                    {
                        Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Holds the same value as _selectedTool once a tool button is clicked, so TraceToolChanged
        /// handlers can read the new tool from here.
        /// </summary>
        public SelectedTool CurrentTraceTool { get; set; }

        public event OnToolSelectedChangedHandler TraceToolChanged
        {
            add { OnToolChanged += value; }
            remove { OnToolChanged -= value; }
        }

        public TraceToolsDialog()
        {
            InitializeComponent();
            base.TopMost = true;
        }

        /// <summary>
        /// The selected tool's button gets the system highlight background with white text, and the
        /// other three tool buttons get white with black text. The Settings button is never
        /// recoloured.
        /// </summary>
        private void ChangeToolButtonColors()
        {
            switch (_selectedTool)
            {
                case SelectedTool.Null:
                    btnReload.BackColor = Color.White;
                    btnReload.ForeColor = Color.Black;
                    btnTrace.BackColor = Color.White;
                    btnTrace.ForeColor = Color.Black;
                    btnEraser.BackColor = Color.White;
                    btnEraser.ForeColor = Color.Black;
                    btnPencil.BackColor = Color.White;
                    btnPencil.ForeColor = Color.Black;
                    break;
                case SelectedTool.Fill:
                    btnReload.BackColor = SystemColors.Highlight;
                    btnReload.ForeColor = Color.White;
                    btnTrace.BackColor = Color.White;
                    btnTrace.ForeColor = Color.Black;
                    btnEraser.BackColor = Color.White;
                    btnEraser.ForeColor = Color.Black;
                    btnPencil.BackColor = Color.White;
                    btnPencil.ForeColor = Color.Black;
                    break;
                case SelectedTool.Pencil:
                    btnReload.BackColor = Color.White;
                    btnReload.ForeColor = Color.Black;
                    btnTrace.BackColor = Color.White;
                    btnTrace.ForeColor = Color.Black;
                    btnEraser.BackColor = Color.White;
                    btnEraser.ForeColor = Color.Black;
                    btnPencil.BackColor = SystemColors.Highlight;
                    btnPencil.ForeColor = Color.White;
                    break;
                case SelectedTool.Eraser:
                    btnReload.BackColor = Color.White;
                    btnReload.ForeColor = Color.Black;
                    btnTrace.BackColor = Color.White;
                    btnTrace.ForeColor = Color.Black;
                    btnEraser.BackColor = SystemColors.Highlight;
                    btnEraser.ForeColor = Color.White;
                    btnPencil.BackColor = Color.White;
                    btnPencil.ForeColor = Color.Black;
                    break;
                case SelectedTool.Trace:
                    btnReload.BackColor = Color.White;
                    btnReload.ForeColor = Color.Black;
                    btnTrace.BackColor = SystemColors.Highlight;
                    btnTrace.ForeColor = Color.White;
                    btnEraser.BackColor = Color.White;
                    btnEraser.ForeColor = Color.Black;
                    btnPencil.BackColor = Color.White;
                    btnPencil.ForeColor = Color.Black;
                    break;
            }
        }

        private void SetTraceMode()
        {
            if (_selectedTool == SelectedTool.Trace)
            {
                _isTraceMode = true;
            }
            else
            {
                _isTraceMode = false;
            }
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            // Each tool handler keeps this order: the highlight and CurrentTraceTool are updated
            // before the event fires, and _isTraceMode only after the event has fired.
            _selectedTool = SelectedTool.Fill;
            ChangeToolButtonColors();
            CurrentTraceTool = _selectedTool;
            this.OnToolChanged?.Invoke(changeCursor: false);
            SetTraceMode();
        }

        private void btnPencil_Click(object sender, EventArgs e)
        {
            _selectedTool = SelectedTool.Pencil;
            ChangeToolButtonColors();
            CurrentTraceTool = _selectedTool;
            this.OnToolChanged?.Invoke(changeCursor: false);
            SetTraceMode();
        }

        private void btnEraser_Click(object sender, EventArgs e)
        {
            _selectedTool = SelectedTool.Eraser;
            ChangeToolButtonColors();
            CurrentTraceTool = _selectedTool;
            this.OnToolChanged?.Invoke(changeCursor: false);
            SetTraceMode();
        }

        private void btnTrace_Click(object sender, EventArgs e)
        {
            _selectedTool = SelectedTool.Trace;
            ChangeToolButtonColors();
            CurrentTraceTool = _selectedTool;
            this.OnToolChanged?.Invoke(changeCursor: false);
            SetTraceMode();
        }

        private void PnlDragBar_MouseDown(object sender, MouseEventArgs e)
        {
            IsFormVisible = true;
            _selectedAreaPoint = new Point(e.X, e.Y);
        }

        private void PnlDragBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (_selectedAreaPoint != null && e.Button == MouseButtons.Left)
            {
                // Moves the form by how far the cursor has moved from the grab point. For example,
                // a press at (10, 5) followed by a move to (14, 3) shifts the form 4 pixels right
                // and 2 pixels up.
                base.Location = new Point(base.Left - _selectedAreaPoint.X + e.X, base.Top - _selectedAreaPoint.Y + e.Y);
            }
        }

        /// <summary>
        /// Remembers where the palette was dropped, so that it shows there again.
        /// </summary>
        private void PnlDragBar_MouseUp(object sender, MouseEventArgs e)
        {
            _lastFormLocation = base.Location;
        }

        private void FrmTraceToolBox_Shown(object sender, EventArgs e)
        {
            // A location of exactly (0, 0) equals Point.Empty, so a palette dropped there is not
            // restored.
            if (_lastFormLocation != Point.Empty)
            {
                base.Location = _lastFormLocation;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Hides the form through Visible directly, so IsFormVisible keeps its value.
            _isTraceMode = false;
            base.Visible = false;
        }

        private void btnTraceConfig_Click(object sender, EventArgs e)
        {
            SlabMakerWorkDialog slabMakerWorkDialog = new SlabMakerWorkDialog();
            // ShowDialog blocks until the settings dialog closes, and the dialog is then disposed.
            // The selected tool is left unchanged.
            slabMakerWorkDialog.ShowDialog();
            slabMakerWorkDialog.Dispose();
            slabMakerWorkDialog = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tool strip is 170 pixels wide and the drag bar fills the remaining 110 pixels of the
        /// 280 by 25 client area. StartPosition is Manual, so the location set in code is used as
        /// given.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlsTdOptions = new ToolStrip();
            this.btnReload = new ToolStripButton();
            this.btnPencil = new ToolStripButton();
            this.btnEraser = new ToolStripButton();
            this.btnTrace = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnTraceConfig = new ToolStripButton();
            this.pnlDragBar = new Panel();
            this.tlsTdOptions.SuspendLayout();
            base.SuspendLayout();
            this.tlsTdOptions.Dock = DockStyle.None;
            this.tlsTdOptions.Items.AddRange(new ToolStripItem[6]
            {
                this.btnReload,
                this.btnPencil,
                this.btnEraser,
                this.btnTrace,
                this.toolStripSeparator2,
                this.btnTraceConfig
            });
            this.tlsTdOptions.Location = new Point(0, 0);
            this.tlsTdOptions.Name = "tlsTdOptions";
            this.tlsTdOptions.Size = new Size(170, 25);
            this.tlsTdOptions.TabIndex = 3;
            this.btnReload.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnReload.Image = Resources.bucket_icon;
            this.btnReload.ImageTransparentColor = Color.Magenta;
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new Size(23, 22);
            this.btnReload.Text = "Paint Bucket";
            this.btnReload.Click += new EventHandler(btnReload_Click);
            this.btnPencil.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnPencil.Image = Resources.pencil_icon;
            this.btnPencil.ImageTransparentColor = Color.Magenta;
            this.btnPencil.Name = "btnPencil";
            this.btnPencil.Size = new Size(23, 22);
            this.btnPencil.Text = "Area Select";
            this.btnPencil.Click += new EventHandler(btnPencil_Click);
            this.btnEraser.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.btnEraser.Image = Resources.eraser_icon;
            this.btnEraser.ImageTransparentColor = Color.Magenta;
            this.btnEraser.Name = "btnEraser";
            this.btnEraser.Size = new Size(23, 22);
            this.btnEraser.Text = "Eraser";
            this.btnEraser.Click += new EventHandler(btnEraser_Click);
            this.btnTrace.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnTrace.Name = "btnTrace";
            this.btnTrace.Size = new Size(39, 22);
            this.btnTrace.Text = "Trace";
            this.btnTrace.Click += new EventHandler(btnTrace_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 25);
            this.btnTraceConfig.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnTraceConfig.Name = "btnTraceConfig";
            this.btnTraceConfig.Size = new Size(53, 22);
            this.btnTraceConfig.Text = "Settings";
            this.btnTraceConfig.Click += new EventHandler(btnTraceConfig_Click);
            this.pnlDragBar.Cursor = Cursors.SizeAll;
            this.pnlDragBar.Location = new Point(170, 0);
            this.pnlDragBar.Name = "pnlDragBar";
            this.pnlDragBar.Size = new Size(110, 25);
            this.pnlDragBar.MouseDown += new MouseEventHandler(PnlDragBar_MouseDown);
            this.pnlDragBar.MouseMove += new MouseEventHandler(PnlDragBar_MouseMove);
            this.pnlDragBar.MouseUp += new MouseEventHandler(PnlDragBar_MouseUp);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(280, 25);
            base.ControlBox = false;
            base.Controls.Add(this.pnlDragBar);
            base.Controls.Add(this.tlsTdOptions);
            base.Cursor = Cursors.Default;
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "TraceToolsDialog";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.Manual;
            base.TopMost = true;
            base.Shown += new EventHandler(FrmTraceToolBox_Shown);
            this.tlsTdOptions.ResumeLayout(false);
            this.tlsTdOptions.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
