/*
 * Dialog that shows an enhancement panel beside a preview area and lets the caller read or push
 * brightness, contrast, sharpness and presence values. The constructor stores the two bitmaps,
 * builds the controls, then seeds the panel. The public setters send values through the panel's
 * Update methods on the panel's own thread. OK sets DialogResult.OK and closes; Cancel closes with
 * the Cancel result that is set on its button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Imaging;

namespace GarteLio
{
    public class ImageEnhancementWithPreviewForm : Form
    {
        private EditableBitmap originalBitmap;
        private EditableBitmap workingBitmap;
        private Filter enhancementFilter;
        private bool okPressed;

        private System.ComponentModel.IContainer components;
        private RenveNex.ImageEnhancementPanel enhancementPanel;
        private ValtaVel.BitmapManipulatorControl bitmapManipulator;
        private GroupBox previewGroupBox;
        private Button okButton;
        private Button btnCancel;

        /// <summary>
        /// Getters read the panel directly. Setters go through Control.Invoke, which runs the
        /// update on the thread that owns the panel's handle and waits for it, so they can be
        /// called from a worker thread once that handle exists.
        /// </summary>
        public int Brightness
        {
            get => enhancementPanel.Brightness;
            set
            {
                enhancementPanel.Invoke((MethodInvoker)delegate { enhancementPanel.UpdateBrightnessValue(value); });
            }
        }

        public int Contrast
        {
            get => enhancementPanel.Contrast;
            set
            {
                enhancementPanel.Invoke((MethodInvoker)delegate { enhancementPanel.UpdateContrastValue(value); });
            }
        }

        public int Sharpness
        {
            get => enhancementPanel.Sharpness;
            set
            {
                enhancementPanel.Invoke((MethodInvoker)delegate { enhancementPanel.UpdateSharpnessValue(value); });
            }
        }

        public int Presence
        {
            get => enhancementPanel.Presence;
            set
            {
                enhancementPanel.Invoke((MethodInvoker)delegate { enhancementPanel.UpdatePresenceValue(value); });
            }
        }

        public ImageEnhancementWithPreviewForm(EditableBitmap source, int sharpness, int contrast, int brightness,
            int presence, bool presenceAvailable, EditableBitmap enhanced)
        {
            this.originalBitmap = source;
            this.workingBitmap = enhanced;

            // This must run before the lines below because it creates enhancementPanel; touching
            // the panel earlier throws a NullReferenceException.
            InitializeComponent();

            // Initial values are assigned to the panel's properties directly rather than through
            // the Update methods that the public setters use.
            enhancementPanel.presenceComplete = presenceAvailable;
            enhancementPanel.Brightness = brightness;
            enhancementPanel.Contrast   = contrast;
            enhancementPanel.Sharpness  = sharpness;
            enhancementPanel.Presence   = presence;
        }

        /// <summary>
        /// Each handler forwards a new value to the matching Update method on the panel.
        /// </summary>
        private void Contrast_ValueChanged(int value) => enhancementPanel.UpdateContrastValue(value);

        private void Brightness_ValueChanged(int value) => enhancementPanel.UpdateBrightnessValue(value);

        private void sharpness_ValueChanged(int value) => enhancementPanel.UpdateSharpnessValue(value);

        private void presence_ValueChanged(int value) => enhancementPanel.UpdatePresenceValue(value);

        private void Okb_Click(object sender, EventArgs e)
        {
            // Accepting closes the dialog with DialogResult.OK, which ShowDialog returns.
            okPressed = true;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The result stays Cancel because btnCancel.DialogResult is set in InitializeComponent,
        /// and Escape also reaches this button through CancelButton.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            okPressed = false;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.enhancementPanel  = new RenveNex.ImageEnhancementPanel();
            this.bitmapManipulator = new ValtaVel.BitmapManipulatorControl();
            this.previewGroupBox   = new GroupBox();
            this.okButton          = new Button();
            this.btnCancel         = new Button();
            this.previewGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // enhancementPanel
            //
            this.enhancementPanel.Location = new Point(12, 12);
            this.enhancementPanel.Name = "enhancementPanel";
            this.enhancementPanel.Size = new Size(260, 300);
            this.enhancementPanel.TabIndex = 0;
            //
            // bitmapManipulator
            //
            this.bitmapManipulator.Dock = DockStyle.Fill;
            this.bitmapManipulator.Name = "bitmapManipulator";
            this.bitmapManipulator.TabIndex = 0;
            //
            // previewGroupBox
            //
            this.previewGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.previewGroupBox.Controls.Add(this.bitmapManipulator);
            this.previewGroupBox.Location = new Point(278, 12);
            this.previewGroupBox.Name = "previewGroupBox";
            this.previewGroupBox.Size = new Size(494, 408);
            this.previewGroupBox.TabIndex = 1;
            this.previewGroupBox.TabStop = false;
            this.previewGroupBox.Text = "Preview";
            //
            // okButton
            //
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.okButton.Location = new Point(12, 397);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.Okb_Click);
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(93, 397);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // ImageEnhancementWithPreviewForm
            //
            this.AcceptButton = this.okButton;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(784, 432);
            this.Controls.Add(this.enhancementPanel);
            this.Controls.Add(this.previewGroupBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.btnCancel);
            this.Name = "ImageEnhancementWithPreviewForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Image Enhancement";
            this.previewGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
