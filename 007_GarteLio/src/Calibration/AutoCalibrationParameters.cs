using GarviZo;
using GarviZo.Unit;
using RenveNex;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Calibration
{
    /// <summary>
    /// Form that asks the operator for the dot pitch used in automatic calibration. The pitch is
    /// entered through a unit-aware text box.
    /// </summary>
    public class AutoCalibrationParameters : Form
    {
        private IContainer components;
        private Label labelDotPitch;
        private TextBoxUnits textBoxDotPitch;

        /// <summary>
        /// The pitch is exposed as a Millimeter, so callers get a unit-typed value rather than a
        /// raw number.
        /// </summary>
        public Millimeter DotPitch
        {
            get
            {
                return null;
            }
        }

        public AutoCalibrationParameters()
        {
        }

        protected override void Dispose(bool disposing)
        {
        }

        private void InitializeComponent()
        {
        }
    }
}
