/*
 * A small fixed-size dialog asks for the calibration dot pitch in one unit-aware text box, with OK
 * and Cancel as its accept and cancel buttons. The box starts at the dot distance setting. When
 * the box holds no value, reading the pitch falls back to that same setting.
 */
using GarviZo;
using GarviZo.Unit;
using RenveNex;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Calibration
{
    public class AutoCalibrationParameters : Form
    {
        private IContainer components;
        private Label labelDotPitch;
        private TextBoxUnits textBoxDotPitch;

        /// <summary>
        /// The pitch is exposed as a Millimeter, so callers get a unit-typed value rather than a
        /// raw number. An entry that is no length keeps the dot distance setting.
        /// </summary>
        public Millimeter DotPitch
        {
            get
            {
                // The setting string is parsed in European unit style, the same parse the
                // constructor uses, so the fallback always matches the starting value.
                return (Millimeter)(textBoxDotPitch.Value ?? new Measurement(Properties.Settings.Default.CalibDotDistance, ParseStyle.EuropeanUnits));
            }
        }

        /// <summary>
        /// The pitch starts at the calibration's dot distance setting.
        /// </summary>
        public AutoCalibrationParameters()
        {
            InitializeComponent();
            textBoxDotPitch.Value = new Measurement(Properties.Settings.Default.CalibDotDistance, ParseStyle.EuropeanUnits);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelDotPitch = new Label();
            this.textBoxDotPitch = new TextBoxUnits();
            var ok = new Button();
            var cancel = new Button();
            this.SuspendLayout();
            this.labelDotPitch.AutoSize = true;
            this.labelDotPitch.Location = new System.Drawing.Point(12, 15);
            this.labelDotPitch.Name = "labelDotPitch";
            this.labelDotPitch.Text = "Dot pitch";
            this.textBoxDotPitch.Location = new System.Drawing.Point(90, 12);
            this.textBoxDotPitch.Name = "textBoxDotPitch";
            this.textBoxDotPitch.Size = new System.Drawing.Size(120, 20);
            ok.DialogResult = DialogResult.OK;
            ok.Location = new System.Drawing.Point(54, 45);
            ok.Name = "buttonOK";
            ok.Text = "OK";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Location = new System.Drawing.Point(135, 45);
            cancel.Name = "buttonCancel";
            cancel.Text = "Cancel";
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.ClientSize = new System.Drawing.Size(224, 80);
            this.Controls.Add(this.labelDotPitch);
            this.Controls.Add(this.textBoxDotPitch);
            this.Controls.Add(ok);
            this.Controls.Add(cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoCalibrationParameters";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Auto Calibration";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
