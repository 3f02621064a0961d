/*
 * Forwards mouse-down events from the reserved-area panel's controls to the host TelneVexForm,
 * which does the work; the panel keeps no state beyond that form reference. Form must be assigned
 * before any control is pressed, since every handler dereferences it.
 */
using FENDETO;
using GarviZo;
using GarteLio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TelneVex
{
    /// <summary>
    /// Interaction logic for ReservedAreaProperties.xaml
    /// </summary>
    public partial class ReservedAreaProperties : UserControl
    {
        TelneVexForm form;

        public TelneVexForm Form { get { return form; } set { form = value; } }
        public ReservedAreaProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each snap option sends its own number (1 to 5) to SelectSnapToGridBtn, which the form
        /// uses to pick the mode.
        /// </summary>
        private void rbNoSnap_MouseDown(object sender, MouseEventArgs e)
        {
            Form.SelectSnapToGridBtn(1);
        }

        private void rbSpecifiedSize_MouseDown(object sender, MouseEventArgs e)
        {
            Form.SelectSnapToGridBtn(3);
        }

        private void btnGenerateAreas_MouseDown(object sender, MouseEventArgs e)
        {
            Form.ExecuteGenerateReservedAreas();
        }
        private void cancelGeneration_MouseDown(object sender, MouseEventArgs e)
        {
            Form.CancelGenerateReservedAreas();
        }

        private void rbUseLengths_MouseDown(object sender, MouseEventArgs e)
        {
            Form.SelectSnapToGridBtn(4);
        }

        private void AddLength_MouseDown(object sender, MouseEventArgs e)
        {
            Form.AddReservedLength();
        }

        private void RemoveLength_MouseDown(object sender, MouseEventArgs e)
        {
            Form.RemoveReservedLength();
        }

        private void UseSnapGrid_MouseDown(object sender, MouseEventArgs e)
        {
            Form.SelectSnapToGridBtn(2);
        }

        private void rbUseRectangles_MouseDown(object sender, MouseEventArgs e)
        {
            Form.SelectSnapToGridBtn(5);
        }

        /// <summary>
        /// The size lists are created on first use so the duplicate check below can run on empty
        /// lists.
        /// </summary>
        private void AddRectangle_MouseDown(object sender, MouseEventArgs e)
        {
            if (Form.cy_sizes == null)
                Form.cy_sizes = new List<double>();

            if (Form.cx_sizes == null)
                Form.cx_sizes = new List<double>();

            foreach (var pat in Form.resAreaPatterns)
            {
                // A pattern counts as a duplicate when its X appears anywhere in cx_sizes and its
                // Y anywhere in cy_sizes; for example, with cx_sizes {10} and cy_sizes {20}, an
                // existing pattern (10, 20) blocks the add.
                if (Form.cx_sizes.Contains(pat.X) && Form.cy_sizes.Contains(pat.Y))
                {
                    Form.SetGeneralStatusText("We don't allow duplicates in the Pattern List.");
                    return;
                }
            }

            // Reached only when no pattern matched; the form then adds the area itself.
            Form.AddReservedArea(this, e);
        }

        private void RemoveRectangle_MouseDown(object sender, MouseEventArgs e)
        {
            Form.RemovePatternSelected();
        }
    }
}
