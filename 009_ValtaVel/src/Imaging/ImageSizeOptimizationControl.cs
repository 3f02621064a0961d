/*
 * Windows Forms user control that edits an assigned ImageOptimizer through a quality slider, a
 * max-size slider in 1024-byte steps with a read-only byte count, a checkbox choosing
 * ResolutionDependency, and width/height boxes. User input flows from the slider and checkbox
 * handlers into the optimizer, and the optimizer's PropertyChanged flows back through UpdateUI
 * into the controls. Both directions run inside VerifyFlag, whose _updateFlag lets one guarded
 * update run at a time, so a control set from code does not write its value back. Releasing the
 * mouse on a slider passes SourceImage to Optimizer.SetImage. Without an optimizer, Quality and
 * MaxDiskSize report -1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Imaging
{
    /// <summary>
    /// A user-control to optimize the image size and quality
    /// </summary>
    public class ImageSizeOptimizationControl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when there are subscribers. SetProperty calls it only after
        /// the stored value has actually changed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
            PropertyChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Checks if the property already matches the desired value. Sets the property and
        /// notifies listeners only when necessary.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="storage">Reference to a property with both getter and setter.</param>
        /// <param name="value">Desired value for the property.</param>
        /// <param name="propertyName">Name of the property used to notify listeners. This
        /// value is optional and can be provided automatically when invoked from compilers that
        /// support CallerMemberName.</param>
        /// <returns>True if the value was changed, false if the existing value matched the
        /// desired value.</returns>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }
            storage = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] String propertyName = "")
        {
            var raise = this.PropertyChanged;
            if (raise != null)
            {
                raise(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageSizeOptimizationControl"/> class.
        /// </summary>
        public ImageSizeOptimizationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the source image.
        /// </summary>
        /// <value>An EditableBitmap that contains the image.</value>
        public EditableBitmap SourceImage
        {
            get; set;
        }

        /// <summary>
        /// Called after the field has been replaced. A null optimizer leaves the control
        /// unsubscribed. Otherwise it subscribes, announces MaxDiskSize as changed (its getter now
        /// reads the new optimizer) and copies the optimizer's values into the controls.
        /// </summary>
        private void NotifyOptimizerChanged()
        {
            if(_optimizer == null)
            {
                // can't do anything without an optimizer
                return;
            }
            _optimizer.PropertyChanged += Optimizer_PropertyChanged;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MaxDiskSize)));
            InitializeControl();
        }

        private ImageOptimizer _optimizer;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageOptimizer Optimizer
        {
            get { return _optimizer; }
            set
            {
                // The old optimizer is unsubscribed first, so reassigning the same instance does
                // not leave two subscriptions, and a replaced optimizer stops driving this
                // control.
                if (_optimizer != null)
                {
                    _optimizer.PropertyChanged -= Optimizer_PropertyChanged;
                }
                _optimizer = value;
                NotifyOptimizerChanged();
            }
        }

        private void Optimizer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Gets or sets the quality of the image as a number from [0..100].
        /// </summary>
        /// <value>An int between 0 and 100 inclusive.</value>
        public int Quality
        {
            get
            {
                // -1 signals that no optimizer is attached, and the setter then ignores the value.
                return (_optimizer != null) ? _optimizer.Quality : -1;
            }
            set
            {
                if (_optimizer != null)
                {
                    _optimizer.Quality = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long MaxDiskSize
        {
            get { return (_optimizer != null) ? _optimizer.MaxDiskSize : -1L; }
            set
            {
                if (_optimizer != null)
                {
                    _optimizer.MaxDiskSize = value;
                }
            }
        }

        /// <summary>
        /// Width and height live only in the text boxes, not in the optimizer.
        /// </summary>
        public int ImageWidth
        {
            get { return ImageOptimizerImageWidth.IntegerValue; }
            set { ImageOptimizerImageWidth.IntegerValue = value; }
        }

        public int ImageHeight
        {
            get { return ImageOptimizerImageHeight.IntegerValue; }
            set { ImageOptimizerImageHeight.IntegerValue = value; }
        }
        
        private void Slider_ValueChanged(object sender, int e)
        {
            if (Optimizer == null)
            {
                return;
            }
            // Both sliders share this handler; which optimizer property receives the value depends
            // on which slider raised the event.
            VerifyFlag(() =>
            {
                // Any sender other than the max-size slider is treated as the quality slider. The
                // max-size slider counts in 1024-byte units, so a value of 300 sets MaxDiskSize to
                // 307200.
                switch (sender == ImageOptimizerMaxSizeSlider ? ImageOptimizer.Dependency.MaxDiskSize : ImageOptimizer.Dependency.Quality)
                {
                    case ImageOptimizer.Dependency.MaxDiskSize:
                        Optimizer.MaxDiskSize = (long)e * 1024L;
                        InitializeControl();
                        break;
                    case ImageOptimizer.Dependency.Quality:
                        Optimizer.Quality = e;
                        break;
                }
            });
        }

        /// <summary>
        /// Runs action only when no other guarded action is in progress. A nested call, such as the
        /// optimizer's PropertyChanged reaching UpdateUI while a slider handler is still writing,
        /// is dropped rather than queued.
        /// </summary>
        private void VerifyFlag(Action action)
        {
            if(!_updateFlag)
            {
                _updateFlag = true;
                action();
                _updateFlag = false;
            }
        }

        public event EventHandler<int> QualityChanged;

        public event EventHandler<Tuple<int, int>> PixelDimensionsChanged;

        /// <summary>
        /// Shared by both dimension boxes, so a change to either reports the current pair as
        /// (width, height).
        /// </summary>
        private void Scaling_Changed(object sender, EventArgs e)
        {
            PixelDimensionsChanged?.Invoke(this, new Tuple<int, int>(ImageWidth, ImageHeight));
        }

        /// <summary>
        /// InitDependency decides which controls are refreshed. For MaxDiskSize it updates the
        /// quality slider, the byte text box and the max-size slider; for Quality only the max-size
        /// slider. Any other value updates nothing.
        /// </summary>
        private void UpdateUI()
        {
            VerifyFlag(() =>
            {
                switch (Optimizer.InitDependency)
                {
                    case ImageOptimizer.Dependency.MaxDiskSize:
                        UpdateQualitySlider();
                        UpdateQualityTextBox();
                        break;
                    case ImageOptimizer.Dependency.Quality:
                        // Integer division truncates, so 307500 bytes shows as 300 on the slider.
                        ImageOptimizerMaxSizeSlider.Value = (int)(Optimizer.MaxDiskSize / 1024L);
                        break;
                }
            });
        }

        /// <summary>
        /// Identifies when the change initiated to the control by the user is complete.
        ///  Causes the image size estimation to update.
        /// </summary>
        private void OnChangingComplete(object sender, EventArgs e)
        {
            if (Optimizer == null)
            {
                return;
            }
            // Both dependency cases pass SourceImage, which may still be null, to SetImage; any
            // other InitDependency value does nothing.
            switch (Optimizer.InitDependency)
            {
                case ImageOptimizer.Dependency.MaxDiskSize:
                    Optimizer.SetImage(SourceImage);
                    break;
                case ImageOptimizer.Dependency.Quality:
                    Optimizer.SetImage(SourceImage);
                    break;
            }
        }

        private bool _updateFlag = false;

        private void ResolutionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if(Optimizer == null)
            {
                return;
            }
            // Guarded so the Checked change made from code in UpdateResolutionCheckBox is not
            // written back to the optimizer.
            VerifyFlag(() =>
            {
                // Checked maps to MaxDiskSize and unchecked to Quality, mirroring
                // UpdateResolutionCheckBox.
                Optimizer.ResolutionDependency = ResolutionCheckBox.Checked ?
                    ImageOptimizer.Dependency.MaxDiskSize :
                    ImageOptimizer.Dependency.Quality;
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region UI Initialization Helpers

        /// <summary>
        /// UpdateUI runs before the checkbox sync. Each takes the guard separately, so both are
        /// skipped if a guarded action is already running.
        /// </summary>
        private void InitializeControl()
        {
            UpdateUI();
            UpdateResolutionCheckBox();
        }

        private void UpdateQualitySlider()
        {
            ImageOptimizerQualitySlider.Value = Optimizer.Quality;
        }
        
        private void UpdateQualityTextBox()
        {
            // Shows the exact byte count in the text box and the same value in 1024-byte units on
            // the slider.
            ImageOptimizerMaxSizeTextBox.Text = Optimizer.MaxDiskSize.ToString();
            ImageOptimizerMaxSizeSlider.Value = (int)(Optimizer.MaxDiskSize / 1024L);
        }

        private void UpdateResolutionCheckBox()
        {
            VerifyFlag(() =>
            {
                ResolutionCheckBox.Checked = (Optimizer.ResolutionDependency == ImageOptimizer.Dependency.MaxDiskSize);
            });
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Stays null here because InitializeComponent creates no components; Dispose checks for
        /// that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel MainTableLayoutPanel;
        private RenveNex.Slider ImageOptimizerQualitySlider;
        private RenveNex.Slider ImageOptimizerMaxSizeSlider;
        private TableLayoutPanel DimensionsTableLayoutPanel;
        private Label ImageWidthLabel;
        private RenveNex.TextBoxUnits ImageOptimizerImageWidth;
        private Label ImageHeightLabel;
        private RenveNex.TextBoxUnits ImageOptimizerImageHeight;
        private TableLayoutPanel MaxSizeTableLayoutPanel;
        private TextBox ImageOptimizerMaxSizeTextBox;
        private Label MaxSizeUnitLabel;
        private TableLayoutPanel QualityTableLayoutPanel;
        private TableLayoutPanel ResolutionTableLayoutPanel;
        private CheckBox ResolutionCheckBox;
        private Label QualityLabel;
        private Label MaxSizeLabel;
        private TableLayoutPanel SizeTableLayoutPanel;

        /// <summary>
        /// Stacks four auto-sized rows in one column: quality, max size, resolution checkbox and
        /// dimensions. Both sliders share Slider_ValueChanged and OnChangingComplete (on MouseUp),
        /// and both dimension boxes share Scaling_Changed. That sharing is why Slider_ValueChanged
        /// tells the senders apart and Scaling_Changed reports both values.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainTableLayoutPanel = new TableLayoutPanel();
            this.ImageOptimizerQualitySlider = new RenveNex.Slider();
            this.ImageOptimizerMaxSizeSlider = new RenveNex.Slider();
            this.DimensionsTableLayoutPanel = new TableLayoutPanel();
            this.ImageWidthLabel = new Label();
            this.ImageOptimizerImageWidth = new RenveNex.TextBoxUnits();
            this.ImageHeightLabel = new Label();
            this.ImageOptimizerImageHeight = new RenveNex.TextBoxUnits();
            this.MaxSizeTableLayoutPanel = new TableLayoutPanel();
            this.ImageOptimizerMaxSizeTextBox = new TextBox();
            this.MaxSizeUnitLabel = new Label();
            this.QualityTableLayoutPanel = new TableLayoutPanel();
            this.ResolutionTableLayoutPanel = new TableLayoutPanel();
            this.ResolutionCheckBox = new CheckBox();
            this.QualityLabel = new Label();
            this.MaxSizeLabel = new Label();
            this.SizeTableLayoutPanel = new TableLayoutPanel();
            this.MainTableLayoutPanel.SuspendLayout();
            this.DimensionsTableLayoutPanel.SuspendLayout();
            this.MaxSizeTableLayoutPanel.SuspendLayout();
            this.QualityTableLayoutPanel.SuspendLayout();
            this.ResolutionTableLayoutPanel.SuspendLayout();
            this.SizeTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTableLayoutPanel
            // 
            this.MainTableLayoutPanel.ColumnCount = 1;
            this.MainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.MainTableLayoutPanel.Controls.Add(this.QualityTableLayoutPanel, 0, 0);
            this.MainTableLayoutPanel.Controls.Add(this.SizeTableLayoutPanel, 0, 1);
            this.MainTableLayoutPanel.Controls.Add(this.ResolutionTableLayoutPanel, 0, 2);
            this.MainTableLayoutPanel.Controls.Add(this.DimensionsTableLayoutPanel, 0, 3);
            this.MainTableLayoutPanel.Dock = DockStyle.Fill;
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            this.MainTableLayoutPanel.RowCount = 4;
            this.MainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // 
            // QualityTableLayoutPanel
            // 
            this.QualityTableLayoutPanel.AutoSize = true;
            this.QualityTableLayoutPanel.ColumnCount = 2;
            this.QualityTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.QualityTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.QualityTableLayoutPanel.Controls.Add(this.QualityLabel, 0, 0);
            this.QualityTableLayoutPanel.Controls.Add(this.ImageOptimizerQualitySlider, 1, 0);
            this.QualityTableLayoutPanel.Dock = DockStyle.Fill;
            this.QualityTableLayoutPanel.Name = "QualityTableLayoutPanel";
            this.QualityTableLayoutPanel.RowCount = 1;
            this.QualityTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // 
            // QualityLabel
            // 
            this.QualityLabel.Anchor = AnchorStyles.Left;
            this.QualityLabel.AutoSize = true;
            this.QualityLabel.Name = "QualityLabel";
            this.QualityLabel.Text = "Quality";
            // 
            // ImageOptimizerQualitySlider
            // 
            this.ImageOptimizerQualitySlider.Dock = DockStyle.Fill;
            this.ImageOptimizerQualitySlider.Name = "ImageOptimizerQualitySlider";
            this.ImageOptimizerQualitySlider.ValueChanged += new EventHandler<int>(this.Slider_ValueChanged);
            this.ImageOptimizerQualitySlider.MouseUp += new MouseEventHandler(this.OnChangingComplete);
            // 
            // SizeTableLayoutPanel
            // 
            this.SizeTableLayoutPanel.AutoSize = true;
            this.SizeTableLayoutPanel.ColumnCount = 3;
            this.SizeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.SizeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.SizeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.SizeTableLayoutPanel.Controls.Add(this.MaxSizeLabel, 0, 0);
            this.SizeTableLayoutPanel.Controls.Add(this.ImageOptimizerMaxSizeSlider, 1, 0);
            this.SizeTableLayoutPanel.Controls.Add(this.MaxSizeTableLayoutPanel, 2, 0);
            this.SizeTableLayoutPanel.Dock = DockStyle.Fill;
            this.SizeTableLayoutPanel.Name = "SizeTableLayoutPanel";
            this.SizeTableLayoutPanel.RowCount = 1;
            this.SizeTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // 
            // MaxSizeLabel
            // 
            this.MaxSizeLabel.Anchor = AnchorStyles.Left;
            this.MaxSizeLabel.AutoSize = true;
            this.MaxSizeLabel.Name = "MaxSizeLabel";
            this.MaxSizeLabel.Text = "Max. size";
            // 
            // ImageOptimizerMaxSizeSlider
            // 
            this.ImageOptimizerMaxSizeSlider.Dock = DockStyle.Fill;
            this.ImageOptimizerMaxSizeSlider.Name = "ImageOptimizerMaxSizeSlider";
            this.ImageOptimizerMaxSizeSlider.ValueChanged += new EventHandler<int>(this.Slider_ValueChanged);
            this.ImageOptimizerMaxSizeSlider.MouseUp += new MouseEventHandler(this.OnChangingComplete);
            // 
            // MaxSizeTableLayoutPanel
            // 
            this.MaxSizeTableLayoutPanel.AutoSize = true;
            this.MaxSizeTableLayoutPanel.ColumnCount = 2;
            this.MaxSizeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.MaxSizeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.MaxSizeTableLayoutPanel.Controls.Add(this.ImageOptimizerMaxSizeTextBox, 0, 0);
            this.MaxSizeTableLayoutPanel.Controls.Add(this.MaxSizeUnitLabel, 1, 0);
            this.MaxSizeTableLayoutPanel.Name = "MaxSizeTableLayoutPanel";
            this.MaxSizeTableLayoutPanel.RowCount = 1;
            this.MaxSizeTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // 
            // ImageOptimizerMaxSizeTextBox
            // 
            this.ImageOptimizerMaxSizeTextBox.Name = "ImageOptimizerMaxSizeTextBox";
            this.ImageOptimizerMaxSizeTextBox.ReadOnly = true;
            this.ImageOptimizerMaxSizeTextBox.Size = new Size(80, 20);
            this.ImageOptimizerMaxSizeTextBox.TextAlign = HorizontalAlignment.Right;
            // 
            // MaxSizeUnitLabel
            // 
            this.MaxSizeUnitLabel.Anchor = AnchorStyles.Left;
            this.MaxSizeUnitLabel.AutoSize = true;
            this.MaxSizeUnitLabel.Name = "MaxSizeUnitLabel";
            this.MaxSizeUnitLabel.Text = "bytes";
            // 
            // ResolutionTableLayoutPanel
            // 
            this.ResolutionTableLayoutPanel.AutoSize = true;
            this.ResolutionTableLayoutPanel.ColumnCount = 1;
            this.ResolutionTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.ResolutionTableLayoutPanel.Controls.Add(this.ResolutionCheckBox, 0, 0);
            this.ResolutionTableLayoutPanel.Dock = DockStyle.Fill;
            this.ResolutionTableLayoutPanel.Name = "ResolutionTableLayoutPanel";
            this.ResolutionTableLayoutPanel.RowCount = 1;
            this.ResolutionTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // 
            // ResolutionCheckBox
            // 
            this.ResolutionCheckBox.AutoSize = true;
            this.ResolutionCheckBox.Name = "ResolutionCheckBox";
            this.ResolutionCheckBox.Text = "Adjust resolution to the maximum size";
            this.ResolutionCheckBox.UseVisualStyleBackColor = true;
            this.ResolutionCheckBox.CheckedChanged += new EventHandler(this.ResolutionCheckBox_CheckedChanged);
            // 
            // DimensionsTableLayoutPanel
            // 
            this.DimensionsTableLayoutPanel.AutoSize = true;
            this.DimensionsTableLayoutPanel.ColumnCount = 4;
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.DimensionsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.DimensionsTableLayoutPanel.Controls.Add(this.ImageWidthLabel, 0, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.ImageOptimizerImageWidth, 1, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.ImageHeightLabel, 2, 0);
            this.DimensionsTableLayoutPanel.Controls.Add(this.ImageOptimizerImageHeight, 3, 0);
            this.DimensionsTableLayoutPanel.Dock = DockStyle.Fill;
            this.DimensionsTableLayoutPanel.Name = "DimensionsTableLayoutPanel";
            this.DimensionsTableLayoutPanel.RowCount = 1;
            this.DimensionsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // 
            // ImageWidthLabel
            // 
            this.ImageWidthLabel.Anchor = AnchorStyles.Left;
            this.ImageWidthLabel.AutoSize = true;
            this.ImageWidthLabel.Name = "ImageWidthLabel";
            this.ImageWidthLabel.Text = "Width";
            // 
            // ImageOptimizerImageWidth
            // 
            this.ImageOptimizerImageWidth.Dock = DockStyle.Fill;
            this.ImageOptimizerImageWidth.Name = "ImageOptimizerImageWidth";
            this.ImageOptimizerImageWidth.TextChanged += new EventHandler(this.Scaling_Changed);
            // 
            // ImageHeightLabel
            // 
            this.ImageHeightLabel.Anchor = AnchorStyles.Left;
            this.ImageHeightLabel.AutoSize = true;
            this.ImageHeightLabel.Name = "ImageHeightLabel";
            this.ImageHeightLabel.Text = "Height";
            // 
            // ImageOptimizerImageHeight
            // 
            this.ImageOptimizerImageHeight.Dock = DockStyle.Fill;
            this.ImageOptimizerImageHeight.Name = "ImageOptimizerImageHeight";
            this.ImageOptimizerImageHeight.TextChanged += new EventHandler(this.Scaling_Changed);
            // 
            // ImageSizeOptimizationControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.MainTableLayoutPanel);
            this.Name = "ImageSizeOptimizationControl";
            this.Size = new Size(400, 160);
            this.QualityTableLayoutPanel.ResumeLayout(false);
            this.QualityTableLayoutPanel.PerformLayout();
            this.SizeTableLayoutPanel.ResumeLayout(false);
            this.SizeTableLayoutPanel.PerformLayout();
            this.MaxSizeTableLayoutPanel.ResumeLayout(false);
            this.MaxSizeTableLayoutPanel.PerformLayout();
            this.ResolutionTableLayoutPanel.ResumeLayout(false);
            this.ResolutionTableLayoutPanel.PerformLayout();
            this.DimensionsTableLayoutPanel.ResumeLayout(false);
            this.DimensionsTableLayoutPanel.PerformLayout();
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.MainTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
